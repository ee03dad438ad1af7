// Stand-in for the Welririx framework's GroupArea control (not the product): a panel with a caption.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class GroupArea : Panel
	{
		#region Properties
		public string Caption
		{
			get { return (string)ViewState["Caption"] ?? string.Empty; }
			set { ViewState["Caption"] = value; }
		}
		#endregion

		#region Rendering
		protected override void RenderContents(HtmlTextWriter p_writer)
		{
			if (Caption.Length > 0)
				p_writer.Write("<div class=\"wxCaption\">" + HttpUtility.HtmlEncode(Caption) + "</div>");
			base.RenderContents(p_writer);
		}
		#endregion
	}
}
