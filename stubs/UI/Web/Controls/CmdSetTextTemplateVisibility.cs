// Stand-in for the Welririx framework's CmdSetTextTemplateVisibility (not the product): shows or hides a text template.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdSetTextTemplateVisibility : Command
	{
		#region Fields
		private readonly string m_id;
		private readonly bool m_visible;
		#endregion

		#region Constructors
		public CmdSetTextTemplateVisibility(string p_id, bool p_visible)
		{
			m_id = p_id;
			m_visible = p_visible;
		}
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			Control template = ControlFinder.Find(p_page, m_id);
			if (template != null)
				template.Visible = m_visible;
		}
		#endregion
	}
}
