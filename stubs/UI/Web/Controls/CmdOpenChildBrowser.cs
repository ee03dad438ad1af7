// Stand-in for the Welririx framework's CmdOpenChildBrowser (not the product): offers a link that opens a URL in a new window.
using System.Web;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdOpenChildBrowser : Command
	{
		#region Fields
		private readonly string m_url;
		private readonly int m_width;
		private readonly int m_height;
		#endregion

		#region Constructors
		public CmdOpenChildBrowser(string p_url, int p_width, int p_height)
		{
			m_url = p_url;
			m_width = p_width;
			m_height = p_height;
		}
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			string url = HttpUtility.HtmlAttributeEncode(m_url);
			(p_page.Form ?? (Control)p_page).Controls.Add(new LiteralControl("<div id=\"wxChildBrowser\"><a href=\"" + url + "\" target=\"_blank\" onclick=\"window.open(this.href,'_blank','width="
				+ m_width + ",height=" + m_height + "');return false;\">" + url + "</a></div>"));
		}
		#endregion
	}
}
