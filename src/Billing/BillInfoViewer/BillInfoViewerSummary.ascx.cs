/*
 * Code-behind for a bill summary view: group areas holding edit boxes for bill components
 * (principal, discount, penalty, adjustments, payments, deposit) and for balances such as current,
 * delinquent, overpayment, interest and arrangement, plus a printed-bill line label. The only
 * wiring beyond Load is ebBillAmount's TextChanged. That handler, like Page_Load, has an empty
 * body, so changing the amount triggers no work here.
 */
namespace Welririx.Billing
{
	using System;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Core.Data;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.Data;
	using Welririx.UI.Web.Events;
	using Welririx.Web;

	public class BillInfoViewerSummary : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.GroupArea GroupArea2;
		protected Welririx.UI.Web.Controls.GroupArea gaStatusInSummaryTab;
		protected Welririx.UI.Web.Controls.EditBox ebPrincipal;
		protected Welririx.UI.Web.Controls.EditBox ebDiscount;
		/// <summary>
		/// ebPanalty and ebDeliquentbalance keep these spellings because ASP.NET binds each field
		/// to the control with the identical ID.
		/// </summary>
		protected Welririx.UI.Web.Controls.EditBox ebPanalty;
		protected Welririx.UI.Web.Controls.EditBox ebAdjustments;
		protected Welririx.UI.Web.Controls.EditBox ebPayments;
		protected Welririx.UI.Web.Controls.EditBox ebDeposit;
		protected Welririx.UI.Web.Controls.GroupArea gaInformationInSummaryTab;
		protected Welririx.UI.Web.Controls.EditBox ebCurrentBalance;
		protected Welririx.UI.Web.Controls.EditBox ebDeliquentbalance;
		protected Welririx.UI.Web.Controls.EditBox ebPenaltyBalance;
		protected Welririx.UI.Web.Controls.EditBox ebAdjustmentBalance;
		protected Welririx.UI.Web.Controls.EditBox ebOverpaymentBalance;
		protected Welririx.UI.Web.Controls.EditBox ebBillAmount;
		protected Welririx.UI.Web.Controls.EditBox ebInterestBalance;
		protected Welririx.UI.Web.Controls.EditBox ebDepositBalance;
		protected Welririx.UI.Web.Controls.EditBox ebArrangementBalance;
		protected Welririx.UI.Web.Controls.GroupArea gaPrintedAmountInSummaryTab;
		
		
		protected Welririx.UI.Web.Controls.GroupArea gaBillCommon;
		protected Welririx.UI.Web.Controls.Label lblPrintedBillLine;
		protected Welririx.UI.Web.Controls.GroupArea gaSummaryMain;






		private void Page_Load(object sender, System.EventArgs e)
		{   
		}

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			// InitializeComponent reads ebBillAmount, so that field must already be assigned when
			// OnInit runs; otherwise subscribing its TextChanged throws NullReferenceException.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.ebBillAmount.TextChanged += new System.EventHandler(this.ebBillAmount_TextChanged);
			this.Load += new System.EventHandler(Page_Load);
		}
		#endregion

		private void ebUnpaidBalance_TextChanged(object sender, System.EventArgs e)
		{
		}

		private void ebBillAmount_TextChanged(object sender, System.EventArgs e)
		{
		}

		public BillInfoViewerSummary()
		{
		}
	}
}
