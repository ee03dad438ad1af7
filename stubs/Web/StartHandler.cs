// Stand-in for the Welririx framework (not the product): the start URL (Start.axd) that opens an applet's window.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;
using Welririx.Core;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;

namespace Welririx.Web
{
	/// <summary>
	/// ?applet=MONIKER[&amp;key=K][&amp;keys=K1,K2,...][&amp;nonextprevious=true]: creates the applet, calls its InitView and
	/// sends the browser to the window it opened; otherwise shows why there is none.
	/// </summary>
	public class StartHandler : IHttpHandler, IRequiresSessionState
	{
		#region Properties
		public bool IsReusable
		{
			get { return true; }
		}
		#endregion

		#region Methods
		public void ProcessRequest(HttpContext p_context)
		{
			HttpRequest request = p_context.Request;
			string moniker = request.QueryString["applet"];
			string key = request.QueryString["key"];
			string keys = request.QueryString["keys"];
			Type type = ServerApplication.FindType(moniker);
			object[] args = type == null || !typeof(InfoViewerApplet).IsAssignableFrom(type) ? new object[0]
				: key == null ? new object[] { null }
				: string.Equals(request.QueryString["nonextprevious"], "true", StringComparison.OrdinalIgnoreCase) ? new object[] { key, true }
				: new object[] { key };
			List<object> keyList = keys == null ? null : keys.Split(',').Select(p_key => p_key.Trim()).Where(p_key => p_key.Length > 0).Cast<object>().ToList();

			Applet applet;
			Result result = Applet.Open(moniker, keyList, args, out applet);
			if (result.IsSuccess && applet.WindowUrl != null)
			{
				p_context.Response.Redirect(applet.Register(), false);
				return;
			}
			string text = result.IsSuccess
				? string.Join(" ", applet.Page.Commands.OfType<CmdShowMessageBox>().Select(p_box => p_box.Text))
				: result.Message;
			p_context.Response.ContentType = "text/html";
			p_context.Response.Write("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>" + HttpUtility.HtmlEncode(moniker) + "</title></head><body><div id=\""
				+ (result.IsSuccess ? "wxDialog" : "wxError") + "\">" + HttpUtility.HtmlEncode(text.Length > 0 ? text : "The applet opened no window.") + "</div></body></html>");
		}
		#endregion
	}
}
