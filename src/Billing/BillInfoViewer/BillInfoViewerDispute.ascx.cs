/*
 * Declares the two labels of a bill dispute view and an empty Page_Load; no code here subscribes
 * Page_Load to any event.
 */
namespace Welririx.Billing
{
	using System;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Core.Data;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.Data;
	using Welririx.UI.Web.Events;
	using Welririx.Web;

	public class BillInfoviewerDispute : System.Web.UI.UserControl
	{

		protected Label lblDisputeBill;

		protected Label lblDisputeLineItems;
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

	}
}
