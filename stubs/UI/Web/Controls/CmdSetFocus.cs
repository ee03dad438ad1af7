// Stand-in for the Welririx framework's CmdSetFocus (not the product): puts the input focus on a control (a start-up script, which any runtime renders).
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdSetFocus : Command
	{
		#region Fields
		private readonly string m_id;
		#endregion

		#region Constructors
		public CmdSetFocus(string p_id)
		{
			m_id = p_id;
		}
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			Control control = ControlFinder.Find(p_page, m_id);
			if (control != null)
				p_page.ClientScript.RegisterStartupScript(typeof(CmdSetFocus), "focus", "document.getElementById('" + control.ClientID + "').focus();", true);
		}
		#endregion
	}
}
