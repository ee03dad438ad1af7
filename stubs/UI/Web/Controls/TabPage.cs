// Stand-in for the Welririx framework's TabPage control (not the product): one page of a TabPane.
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class TabPage : Panel
	{
		#region Properties
		public string Caption
		{
			get { return (string)ViewState["Caption"] ?? string.Empty; }
			set { ViewState["Caption"] = value; }
		}

		/// <summary>Applet method posted when the tab is clicked.</summary>
		public string ClickAction
		{
			get { return (string)ViewState["ClickAction"] ?? string.Empty; }
			set { ViewState["ClickAction"] = value; }
		}
		#endregion
	}
}
