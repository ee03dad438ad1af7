/*
 * Code-behind for an ASP.NET page that shows bill information, built on InfoViewerPage. Its
 * protected control fields are matched to controls in the page markup by ID, and ASP.NET fills
 * them in when it builds the control tree. During initialization, OnInit attaches Page_Load to the
 * Load event and then passes control to the base class.
 */
namespace Welririx.Billing 
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using Welririx.Security.Authorization;
	using Welririx.AccountInfo;
	using Welririx.UI;
	using Welririx.UI.Common;
	using Welririx.UI.Web.Dialog;
	using Welririx.UI.Web.Controls;
	using System.ComponentModel;
	using System.Web.UI;
	using System.Xml.Serialization;
	using System.Xml.Serialization.Advanced;

	public class BillInfoViewer : InfoViewerPage
	{
		/// <summary>
		/// Each protected control field is bound by name to the control with the same ID in the
		/// markup. If a field is renamed without changing its markup ID, the field stays null at
		/// run time.
		/// </summary>
		protected Welririx.UI.Web.Controls.TextTemplate ttAccountNumber;
		protected Welririx.UI.Web.Controls.TextTemplate ttBillNo;
		protected Welririx.UI.Web.Controls.TextTemplate ttAddressLine1;
		protected Welririx.UI.Web.Controls.Label lblAdjustBillto0;
		protected Welririx.UI.Web.Controls.Label lblReverseBill;
		protected Welririx.UI.Web.Controls.Label lblViewBillImages;
		protected Welririx.UI.Web.Controls.Label lblRePrintBill;
		protected Welririx.UI.Web.Controls.GroupArea gaAccountInformation;
		protected Welririx.UI.Web.Controls.Button button1;
		protected Welririx.UI.Web.Controls.Label lblspaceAccount;
		protected Welririx.UI.Web.Controls.Label lblSpacebill;
		protected Welririx.UI.Web.Controls.Button button2;
		protected Welririx.UI.Web.Controls.Label lblAccSpace;
		protected Welririx.UI.Web.Controls.Label lblBillSpace;
		protected Welririx.UI.Web.Controls.Label lblBillToSpace;
		protected Welririx.UI.Web.Controls.Label lblBillAddressSpace;
		protected Welririx.UI.Web.Controls.Button btnPrevious;
		protected Welririx.UI.Web.Controls.Button btnNext;
		
		protected Welririx.UI.Web.Controls.TabPane tabPaneBill;
		protected Welririx.UI.Web.Controls.TextTemplate ttBillTo;
		protected Welririx.UI.Web.Controls.NavigationBar navBarBill;
		protected Welririx.UI.Web.Controls.Label lblPenalizeBill;
		protected Welririx.UI.Web.Controls.Label lblProjectBillPenalty;
		protected Welririx.UI.Web.Controls.Label Label1;
		protected Welririx.UI.Web.Controls.Label lblReversePenalty;
		protected Welririx.UI.Web.Controls.Label lblCityStateZip;

		/// <summary>
		/// Because InitializeComponent attaches this handler, it runs on every request, postbacks
		/// included. Its body is empty, so loading the page adds nothing here.
		/// </summary>
		private void Page_Load(object sender, System.EventArgs e)
		{
			// Put user code to initialize the page here
		}

	

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			// The Load handler is attached here in the Init phase, so it is in place before the
			// later Load phase raises the event.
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
	}
}
