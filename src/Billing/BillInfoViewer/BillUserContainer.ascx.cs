/*
 * Code-behind for a user control whose only content is a UserControlContainer field; its Load
 * handler, wired in OnInit, does nothing.
 */
using System;
using System.Web.UI;
using Welririx.UI.Web;

namespace Welririx.Billing
{
	public class BillUserContainer : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.UserControlContainer UserControlContainer1;
		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);
		}
		#endregion
	}
}
