// Stand-in for the Welririx framework's Label control (not the product): text (HTML allowed), optionally a click link.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class Label : System.Web.UI.WebControls.Label, IBindableControl
	{
		#region Properties
		public string Bind
		{
			get { return (string)ViewState["Bind"] ?? string.Empty; }
			set { ViewState["Bind"] = value; }
		}

		/// <summary>Applet method posted when the label is clicked.</summary>
		public string ClickAction
		{
			get { return (string)ViewState["ClickAction"] ?? string.Empty; }
			set { ViewState["ClickAction"] = value; }
		}
		#endregion

		#region Rendering
		protected override void RenderContents(HtmlTextWriter p_writer)
		{
			if (ClickAction.Length == 0)
			{
				base.RenderContents(p_writer);
				return;
			}
			p_writer.AddAttribute(HtmlTextWriterAttribute.Href, "javascript:" + Page.ClientScript.GetPostBackEventReference(this, ClickAction), false);
			p_writer.RenderBeginTag(HtmlTextWriterTag.A);
			base.RenderContents(p_writer);
			p_writer.RenderEndTag();
		}
		#endregion
	}
}
