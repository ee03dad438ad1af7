// Stand-in for the Welririx framework's Button control (not the product): a button that posts its click action.
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class Button : WebControl
	{
		#region Properties
		public string Text
		{
			get { return (string)ViewState["Text"] ?? string.Empty; }
			set { ViewState["Text"] = value; }
		}

		public string ClickAction
		{
			get { return (string)ViewState["ClickAction"] ?? string.Empty; }
			set { ViewState["ClickAction"] = value; }
		}

		public bool ValidatesPageControls
		{
			get { return (bool)(ViewState["ValidatesPageControls"] ?? false); }
			set { ViewState["ValidatesPageControls"] = value; }
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter p_writer)
		{
			p_writer.Write("<input type=\"button\" id=\"" + ClientID + "\" value=\"" + HttpUtility.HtmlAttributeEncode(Text) + "\"");
			if (ClickAction.Length > 0)
				p_writer.Write(" onclick=\"" + Page.ClientScript.GetPostBackEventReference(this, ClickAction) + "\"");
			p_writer.Write(Enabled ? " />" : " disabled=\"disabled\" />");
		}
		#endregion
	}
}
