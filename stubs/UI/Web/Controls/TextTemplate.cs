// Stand-in for the Welririx framework's TextTemplate control (not the product): lays out its child controls by a format string.
using System.Collections.Generic;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false)]
	public class TextTemplate : WebControl
	{
		#region Constructors
		public TextTemplate() : base(HtmlTextWriterTag.Div)
		{
		}
		#endregion

		#region Properties
		/// <summary>"{0}{1}...": placeholder n is the n-th child control; empty shows the children in sequence.</summary>
		public string Format
		{
			get { return (string)ViewState["Format"] ?? string.Empty; }
			set { ViewState["Format"] = value; }
		}
		#endregion

		#region Rendering
		protected override void RenderContents(HtmlTextWriter p_writer)
		{
			List<object> parts = new List<object>();
			foreach (Control child in Controls)
			{
				LiteralControl literal = child as LiteralControl;
				if (literal != null && literal.Text.Trim().Length == 0)
					continue;
				StringWriter html = new StringWriter();
				child.RenderControl(new HtmlTextWriter(html));
				parts.Add(html.ToString());
			}
			if (Format.Length == 0)
			{
				parts.ForEach(p_part => p_writer.Write(p_part));
				return;
			}
			while (parts.Count < 20)
				parts.Add(string.Empty);
			p_writer.Write(string.Format(Format, parts.ToArray()));
		}
		#endregion
	}
}
