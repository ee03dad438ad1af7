// Stand-in for the Welririx framework's TabPane control (not the product): a tab strip showing the selected TabPage.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false)]
	public class TabPane : WebControl
	{
		#region Constructors
		public TabPane() : base(HtmlTextWriterTag.Div)
		{
		}
		#endregion

		#region Properties
		/// <summary>ID of the shown TabPage; the first one unless set.</summary>
		public string SelectedTab
		{
			get
			{
				string selected = (string)ViewState["SelectedTab"];
				if (selected == null)
					foreach (Control child in Controls)
						if (child is TabPage)
							return child.ID;
				return selected ?? string.Empty;
			}
			set { ViewState["SelectedTab"] = value; }
		}
		#endregion

		#region Rendering
		protected override void RenderContents(HtmlTextWriter p_writer)
		{
			TabPage selected = null;
			p_writer.Write("<div class=\"wxTabStrip\">");
			foreach (Control child in Controls)
			{
				TabPage page = child as TabPage;
				if (page == null)
					continue;
				bool isSelected = page.ID == SelectedTab;
				if (isSelected)
					selected = page;
				p_writer.Write("<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(page, page.ClickAction) + "\""
					+ (isSelected ? " class=\"wxSelected\">" : ">") + HttpUtility.HtmlEncode(page.Caption) + "</a> ");
			}
			p_writer.Write("</div>");
			if (selected != null)
				selected.RenderControl(p_writer);
		}
		#endregion
	}
}
