/*
 * Code-behind for the printed-bill view. It declares the bill-to and copied-to name and address
 * boxes, the message and insert templates, spacing labels and group areas, and does nothing else.
 * As in the other bill viewer controls, OnInit wires an empty Page_Load to Load, so the fields
 * only hold references to controls that other code fills.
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

	public class BillInfoViewerBillPrint : System.Web.UI.UserControl
	{
		/// <summary>
		/// Field names such as lblSpaceBIllto and lblCopedToSpace must stay spelled exactly as they
		/// are, because ASP.NET matches each protected field to a control by its ID.
		/// </summary>
		protected Welririx.UI.Web.Controls.Label label1;
		protected Welririx.UI.Web.Controls.Label lblSpaceBIllto;
		protected Welririx.UI.Web.Controls.Label lblCopedToSpace;
		protected Welririx.UI.Web.Controls.Label lblMessgaeSpace;
		protected Welririx.UI.Web.Controls.Label lblINsertpace;
		protected Welririx.UI.Web.Controls.TextTemplate ttBillToinPrintedBillTab;
		protected Welririx.UI.Web.Controls.EditBox ebBillToZip;
		protected Welririx.UI.Web.Controls.EditBox ebBillToState;
		protected Welririx.UI.Web.Controls.EditBox ebBillToCity;
		protected Welririx.UI.Web.Controls.EditBox ebAddressLine1;
		protected Welririx.UI.Web.Controls.EditBox ebBillTo;
		protected Welririx.UI.Web.Controls.Label lblInsertType;
		protected Welririx.UI.Web.Controls.TextTemplate ttInserts;
		protected Welririx.UI.Web.Controls.EditBox ebMessage;
		protected Welririx.UI.Web.Controls.TextTemplate ttMessage;
		protected Welririx.UI.Web.Controls.Label lblSendCopy;
		protected Welririx.UI.Web.Controls.GroupArea gaBillTo;
		protected Welririx.UI.Web.Controls.GroupArea gaMessage;
		protected Welririx.UI.Web.Controls.TextTemplate ttCopiedTo;
		protected Welririx.UI.Web.Controls.EditBox ebCopiedTo;
		protected Welririx.UI.Web.Controls.EditBox ebCopiedToAddressline1;
		protected Welririx.UI.Web.Controls.EditBox ebCopiedToCity;
		protected Welririx.UI.Web.Controls.EditBox ebCopiedToState;
		protected Welririx.UI.Web.Controls.EditBox ebCopiedToZip;
		protected Welririx.UI.Web.Controls.GroupArea gaCopiedto;
		protected Welririx.UI.Web.Controls.Label lboutputGeneratedOn;
		protected Welririx.UI.Web.Controls.GroupArea gaBillPrintMain;




		private void Page_Load(object sender, System.EventArgs e)		{
		}

		#region Web Form Designer generated code
		protected override void OnInit(System.EventArgs e)
		{
			// Calling InitializeComponent first means Page_Load is subscribed before the base
			// class finishes initialisation.
			InitializeComponent();
			base.OnInit(e);
		}
		
		private void InitializeComponent()
		{    
			this.Load += new System.EventHandler(Page_Load);

		}
		#endregion


		public BillInfoViewerBillPrint()
		{
		}
	}
}
