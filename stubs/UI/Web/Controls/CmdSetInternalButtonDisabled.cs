// Stand-in for the Welririx framework's CmdSetInternalButtonDisabled (not the product): enables or disables a button.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class CmdSetInternalButtonDisabled : Command
	{
		#region Fields
		private readonly string m_id;
		private readonly bool m_disabled;
		#endregion

		#region Constructors
		public CmdSetInternalButtonDisabled(string p_id, bool p_disabled)
		{
			m_id = p_id;
			m_disabled = p_disabled;
		}
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			WebControl button = ControlFinder.Find(p_page, m_id) as WebControl;
			if (button != null)
				button.Enabled = !m_disabled;
		}
		#endregion
	}
}
