// Stand-in for the Welririx framework's CmdSetValidationMsg (not the product): shows a validation message beside an edit box.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	public class CmdSetValidationMsg : Command
	{
		#region Fields
		private readonly string m_id;
		private readonly string m_message;
		#endregion

		#region Constructors
		public CmdSetValidationMsg(string p_clientId, string p_message)
		{
			m_id = p_clientId;
			m_message = p_message;
		}
		#endregion

		#region Methods
		public override void Execute(Page p_page)
		{
			EditBox box = ControlFinder.Find(p_page, m_id) as EditBox;
			if (box != null)
				box.ValidationMessage = m_message;
		}
		#endregion
	}
}
