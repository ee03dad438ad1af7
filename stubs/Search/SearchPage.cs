// Stand-in for the Welririx framework (not the product): the search page (handler Search.axd) around a search applet's control.
using System.Web.UI;
using System.Web.UI.HtmlControls;
using Welririx.Core;
using Welririx.UI.Common;
using Welririx.UI.Web.Controls;

namespace Welririx.Search
{
	/// <summary>A navigation bar (SearchSearchButton, SearchSelectButton), then the applet's search control as "SearchCombo".</summary>
	public class SearchPage : AppletPage
	{
		#region Methods
		protected override void BuildPage()
		{
			SearchApplet applet = CurrentApplet as SearchApplet;
			HtmlForm form = new HtmlForm { ID = "frmSearch" };
			NavigationBar bar = new NavigationBar { ID = "navBarSearch" };
			bar.Controls.Add(new Button { ID = "SearchSearchButton", Text = "Search", ClickAction = "PerformSearch" });
			bar.Controls.Add(new Button { ID = "SearchSelectButton", Text = "Select", ClickAction = "Select" });
			form.Controls.Add(bar);
			if (applet != null && applet.ControlUrl != null)
			{
				Control search = LoadControl(applet.ControlUrl);
				search.ID = "SearchCombo";
				form.Controls.Add(search);
			}
			Controls.Add(new LiteralControl("<!DOCTYPE html>\n<html><head><meta charset=\"utf-8\" /><title>Search</title></head><body>"));
			Controls.Add(form);
			Controls.Add(new LiteralControl("</body></html>"));
		}

		/// <summary>"Select" (a result row's link or the Select button) opens the viewer of the selected row.</summary>
		protected override Result RaiseEvent(string p_method)
		{
			SearchApplet applet = CurrentApplet as SearchApplet;
			string url;
			if (p_method != "Select" || applet == null)
				return base.RaiseEvent(p_method);
			Result result = applet.OpenSelected(out url);
			if (url != null)
				Response.Redirect(url, false);
			return result;
		}
		#endregion
	}
}
