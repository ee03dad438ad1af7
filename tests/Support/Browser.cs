/*
 * Plays a browser against the ASP.NET host. Open fetches a page; Click finds a control's
 * __doPostBack call in the HTML and hands it to Post; Post rebuilds the form from the page's
 * fields and submits it. Each response goes through Read, which replaces Html and Url, so Name,
 * Value, Enabled, Text and the next Click all look at the page last read. All parsing is done with
 * regular expressions that expect double-quoted attributes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>A user at the browser: opens URLs and posts the page's events with its form fields, keeping the session cookie.</summary>
	public class Browser
	{
		#region Fields
		private readonly HttpClient m_client;
		#endregion

		#region Properties
		public string Html { get; private set; }
		public Uri Url { get; private set; }
		public HttpResponseMessage Response { get; private set; }
		#endregion

		#region Constructors
		/// <summary>
		/// Each instance has its own cookie container, so two Browsers hold separate sessions.
		/// </summary>
		public Browser()
		{
			Host.Ensure();
			HttpClientHandler handler = new HttpClientHandler();
			handler.CookieContainer = new CookieContainer();
			m_client = new HttpClient(handler);
			m_client.Timeout = TimeSpan.FromMinutes(3);
		}
		#endregion

		#region Methods
		public Browser Open(string p_pathAndQuery)
		{
			return Read(m_client.GetAsync(Host.BaseUrl + p_pathAndQuery).Result);
		}

		/// <summary>Posts the form as the page would for __doPostBack(target, argument), with fields changed as given.</summary>
		public Browser Post(string p_target, string p_argument, params string[] p_fieldValuePairs)
		{
			Dictionary<string, string> fields = FormFields();
			fields["__EVENTTARGET"] = p_target;
			fields["__EVENTARGUMENT"] = p_argument;
			// A trailing name without a value is skipped. Each short name is turned into the
			// page's full field name by Name.
			for (int index = 0; index + 1 < p_fieldValuePairs.Length; index += 2)
				fields[Name(p_fieldValuePairs[index])] = p_fieldValuePairs[index + 1];
			Match action = Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"");
			// The action is HTML-decoded, so an &amp; in its query becomes &. It is then resolved
			// against the current Url, so relative actions work.
			Uri target = new Uri(Url, WebUtility.HtmlDecode(action.Groups[1].Value));
			return Read(m_client.PostAsync(target, new FormUrlEncodedContent(fields)).Result);
		}

		/// <summary>Clicks the control whose id ends with p_id: posts its own __doPostBack call.</summary>
		public Browser Click(string p_id, params string[] p_fieldValuePairs)
		{
			// The first alternative matches a tag whose id ends with p_id and that calls
			// __doPostBack itself (groups 1 and 2). The second matches any __doPostBack call whose
			// target ends with p_id (groups 3 and 4).
			Match click = Regex.Match(Html, "id=\"[^\"]*" + p_id + "\"[^>]*__doPostBack\\('([^']*)','([^']*)'\\)|__doPostBack\\('([^']*" + p_id + ")','([^']*)'\\)");
			Assert.True(click.Success, p_id + " is not a link on the page");
			if (click.Groups[1].Success)
				return Post(click.Groups[1].Value, WebUtility.HtmlDecode(click.Groups[2].Value), p_fieldValuePairs);
			return Post(click.Groups[3].Value, WebUtility.HtmlDecode(click.Groups[4].Value), p_fieldValuePairs);
		}

		/// <summary>The form field whose name ends with p_id.</summary>
		public string Name(string p_id)
		{
			Match match = Regex.Match(Html, "name=\"([^\"]*" + Regex.Escape(p_id) + ")\"");
			// When no field name matches, the id is returned as given, so Post then adds it as a
			// new field.
			return match.Success ? match.Groups[1].Value : p_id;
		}

		/// <summary>The value of the text box whose name ends with p_id, enabled or not.</summary>
		public string Value(string p_id)
		{
			Match input = Regex.Match(Html, "<input[^>]*name=\"[^\"]*" + Regex.Escape(p_id) + "\"[^>]*>");
			return input.Success ? WebUtility.HtmlDecode(Attribute(input.Value, "value") ?? "") : null;
		}

		/// <summary>Whether the text box whose name ends with p_id can be edited.</summary>
		public bool Enabled(string p_id)
		{
			Match input = Regex.Match(Html, "<input[^>]*name=\"[^\"]*" + Regex.Escape(p_id) + "\"[^>]*>");
			// Any occurrence of the word disabled inside the tag counts as disabled.
			return input.Success && !input.Value.Contains("disabled");
		}

		/// <summary>The page's text without tags.</summary>
		public string Text
		{
			// Script blocks and hidden inputs are removed first, then tags become spaces, and only
			// after that are entities decoded, so an encoded < in the text is not taken for a tag.
			// Non-breaking spaces and runs of whitespace end up as single spaces.
			get { return Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(Html, "<script.*?</script>|<input[^>]*type=\"hidden\"[^>]*>", "", RegexOptions.Singleline), "<[^>]+>", " ")).Replace('\u00a0', ' '), "\\s+", " "); }
		}

		private Dictionary<string, string> FormFields()
		{
			Dictionary<string, string> fields = new Dictionary<string, string>();
			foreach (Match input in Regex.Matches(Html, "<input([^>]*)>"))
			{
				string attributes = input.Groups[1].Value;
				string name = Attribute(attributes, "name");
				string type = Attribute(attributes, "type");
				// Disabled fields and buttons are left out, as a browser would do. Checkboxes are
				// never posted, so every box goes back unchecked.
				if (name == null || attributes.Contains("disabled") || type == "button" || type == "submit" || type == "checkbox")
					continue;
				fields[name] = WebUtility.HtmlDecode(Attribute(attributes, "value") ?? "");
			}
			foreach (Match area in Regex.Matches(Html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
			{
				string name = Attribute(area.Groups[1].Value, "name");
				if (name != null && !area.Groups[1].Value.Contains("disabled"))
					fields[name] = WebUtility.HtmlDecode(area.Groups[2].Value);
			}
			foreach (Match select in Regex.Matches(Html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
			{
				// The selected attribute may come before or after value. When no option is
				// selected, an empty value is posted.
				Match selected = Regex.Match(select.Groups[2].Value, "<option[^>]*selected[^>]*value=\"([^\"]*)\"|<option[^>]*value=\"([^\"]*)\"[^>]*selected");
				string value = selected.Groups[1].Success ? selected.Groups[1].Value : selected.Groups[2].Value;
				fields[Attribute(select.Groups[1].Value, "name")] = WebUtility.HtmlDecode(value);
			}
			return fields;
		}

		private static string Attribute(string p_attributes, string p_name)
		{
			// The \b stops a search for name from matching inside a longer attribute name such as
			// dataname.
			Match match = Regex.Match(p_attributes, "\\b" + p_name + "=\"([^\"]*)\"");
			return match.Success ? match.Groups[1].Value : null;
		}

		private Browser Read(HttpResponseMessage p_response)
		{
			Response = p_response;
			// RequestUri is that of the last request sent, so after a redirect Url is the page
			// actually reached.
			Url = p_response.RequestMessage.RequestUri;
			Html = p_response.Content.ReadAsStringAsync().Result;
			// Html is stored before the status check, and the body goes into the failure message.
			Assert.True(p_response.StatusCode == HttpStatusCode.OK, (int)p_response.StatusCode + " " + Html);
			return this;
		}
		#endregion
	}
}
