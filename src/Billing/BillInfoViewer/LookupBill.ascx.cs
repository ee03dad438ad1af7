/*
 * Code-behind for the bill search page that LookupBillApplet loads through its PageUrl. It
 * declares the search fields (bill, bill run, account number and bill type boxes; posted, paid
 * status and date drop-downs; date search ranges) and the results grid. It has no logic of its
 * own.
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

	public class LookupBill : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.EditBox ebBillNo;
		protected Welririx.UI.Web.Controls.EditBox ebBillRunNo;
		protected Welririx.UI.Web.Controls.EditBox ebAccountNo;
		protected Welririx.UI.Web.Controls.DropDownBox ddbPosted;
		protected Welririx.UI.Web.Controls.SearchRange SearchRange1;
		protected Welririx.UI.Web.Controls.DropDownBox ddbDate;
		protected Welririx.UI.Web.Controls.DropDownBox ddbPaidStatus;
		protected Welririx.UI.Web.Controls.GroupArea gaBillLookup;
		protected Welririx.UI.Web.Controls.GroupArea gaBillGrid;
		protected Welririx.UI.Web.Controls.SearchRange SearchRange_Date;
		protected Welririx.UI.Web.Controls.EditBox ebBillType;
		protected Welririx.UI.Web.Controls.GridColumn gcAccountKey;
		protected Welririx.UI.Web.Controls.Grid grdBillLookup;
		

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load subscription made in InitializeComponent is already in place when
			// base.OnInit runs, so the empty Page_Load below is called when the control loads.
			base.OnInit(e);
		}
		
		/// <summary>
		///		Required method for Designer support - do not modify
		///		the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(this.Page_Load);

		}
		#endregion

		private void Page_Load(object sender, EventArgs e)
		{
		}
	}
}
