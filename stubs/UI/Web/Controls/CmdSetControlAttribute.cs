// Stand-in for the Welririx framework's CmdSetControlAttribute (not the product): sets "Visible" of a control.
using System;
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdSetControlAttribute : Command
	{
		#region Fields
		private readonly string m_id;
		private readonly string m_attribute;
		private readonly bool m_value;
		#endregion

		#region Constructors
		public CmdSetControlAttribute(string p_id, string p_attribute, bool p_value)
		{
			m_id = p_id;
			m_attribute = p_attribute;
			m_value = p_value;
		}
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			Control control = ControlFinder.Find(p_page, m_id);
			if (control != null && string.Equals(m_attribute, "Visible", StringComparison.OrdinalIgnoreCase))
				control.Visible = m_value;
		}
		#endregion
	}
}
