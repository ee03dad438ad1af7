/*
 * Code-behind for a bill view user control that only declares its child controls: labels and edit
 * boxes for assessed, adjusted, paid and outstanding amounts split into principal, penalty,
 * deposit and total, plus payment and adjustment grids inside group areas. No value is read or set
 * here. OnInit attaches an empty Page_Load to Load, so the controls are filled outside this class.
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

	public class BillInfoViewerBill : System.Web.UI.UserControl
	{
		/// <summary>
		/// ASP.NET assigns each protected field to the declared control with the same ID when the
		/// control tree is built, so renaming a field breaks that link unless the control ID
		/// changes with it.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label lblOutstandingLine;
		protected Welririx.UI.Web.Controls.Label lblPaidLine;
		protected Welririx.UI.Web.Controls.Label lblAdjustmentLine;
		protected Welririx.UI.Web.Controls.Label lblAssessedLine;
		protected Welririx.UI.Web.Controls.EditBox ebTotalOutstanding;
		protected Welririx.UI.Web.Controls.EditBox ebDepositOutstanding;
		protected Welririx.UI.Web.Controls.EditBox ebPenaltyOutstanding;
		protected Welririx.UI.Web.Controls.EditBox ebPrincipalOutstanding;
		protected Welririx.UI.Web.Controls.EditBox ebTotalPaid;
		protected Welririx.UI.Web.Controls.EditBox ebDepositPaid;
		protected Welririx.UI.Web.Controls.EditBox ebPenaltyPaid;
		protected Welririx.UI.Web.Controls.EditBox ebPrincipalPaid;
		protected Welririx.UI.Web.Controls.EditBox ebTotalAdjustment;
		protected Welririx.UI.Web.Controls.EditBox ebDepositAdjustment;
		protected Welririx.UI.Web.Controls.EditBox ebPenaltyAdjustment;
		protected Welririx.UI.Web.Controls.EditBox ebPrincipalAdjustment;
		protected Welririx.UI.Web.Controls.Label lblOutstanding;
		protected Welririx.UI.Web.Controls.Label lblAdjustment;
		protected Welririx.UI.Web.Controls.Label lblPaid;
		protected Welririx.UI.Web.Controls.EditBox ebPenalty;
		protected Welririx.UI.Web.Controls.EditBox ebDeposit;
		protected Welririx.UI.Web.Controls.EditBox ebTotal;
		protected Welririx.UI.Web.Controls.Label lblAssessed;
		protected Welririx.UI.Web.Controls.EditBox ebPrincipalAssessed;
		
		protected Welririx.UI.Web.Controls.GroupArea gaBillInformationInTab;
		protected Welririx.UI.Web.Controls.GroupArea gaPaymentinBillTab;
		protected Welririx.UI.Web.Controls.Grid grdPayments;
		protected Welririx.UI.Web.Controls.Grid grdAdjustment;
		protected Welririx.UI.Web.Controls.GroupArea gaAdjustments;
		protected Welririx.UI.Web.Controls.GroupArea gaBillBalancesInTab;

	
		private void Page_Load(object sender, System.EventArgs e)		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			// InitializeComponent runs before base.OnInit so the Load handler is attached before
			// the Load event can fire.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(Page_Load);

		}
		#endregion


		public BillInfoViewerBill()
		{
		}
	}
}
