/*
 * Code-behind for the line-item view of a bill. It declares the line-item grid with its line item,
 * type, services, amount, paid and code columns, a second grid for deposit transactions, and the
 * group areas around them. No data is bound here; OnInit only wires an empty Page_Load.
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

	public class BillInfoViewerLineItem : System.Web.UI.UserControl
	{
		protected Welririx.UI.Web.Controls.GridColumn gcLineItem;
		protected Welririx.UI.Web.Controls.GridColumn gcType;
		protected Welririx.UI.Web.Controls.GridColumn gcServices;
		protected Welririx.UI.Web.Controls.GridColumn gcAmount;
		protected Welririx.UI.Web.Controls.GridColumn gcPaid;
		protected Welririx.UI.Web.Controls.GridColumn gcLineItemCode;
		protected Welririx.UI.Web.Controls.Grid grdLineItem;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountTransaction;
		protected Welririx.UI.Web.Controls.Grid grdDeptLineItem;
		protected Welririx.UI.Web.Controls.GroupArea gaDepositTransaction;
		protected Welririx.UI.Web.Controls.GroupArea gaLineItemMain;


		private void Page_Load(object sender, System.EventArgs e)
		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			// Subscribing before base.OnInit keeps the Load handler in place before the Load event
			// is raised.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(Page_Load);
		}
		#endregion


		public BillInfoViewerLineItem()
		{
		}
	}
}
