/*
 * Drives a bill viewer window: InitView checks the view right, stores the bill key in page state
 * and opens the page, and InitialLoad then renders the header and action links. SetDefaultValues
 * creates one bill, two line item collections, two account transaction collections, a deposit
 * transaction collection and a dispute, and stores them in CompList under fixed IDs; every tab,
 * link and popup handler fetches them from there. The selected tab name and the bill key live in
 * page state. LoadBill reloads the bill from that key and refreshes its transactions, and
 * LoadTabPage replays the matching tab click handler, so Next/Previous, saves and popup close
 * callbacks all rebuild the same view. Most methods add each step's Result into one running Result
 * and go on only while it is still a success.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

using Welririx.Core;
using Welririx.Core.AccessControl;
using Welririx.Core.Business;
using Welririx.Core.Correspondence;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;
using Welririx.Resources;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using Welririx.UI.Web.Events;
using Label = Welririx.UI.Web.Controls.Label;

namespace Welririx.Billing
{
	/// <summary>
	/// Summary description for BillInfoViewerApplet.
	/// </summary>
	public class BillInfoViewerApplet : InfoViewerApplet
	{
		#region Constants and Variables

		/// <summary>
		/// Codes attached to the error Results this class builds, so a caller reading Result.Code
		/// can tell a missing control, a null key, a component that could not be created, a failed
		/// load and a failed operation apart.
		/// </summary>
		public struct ResultCodesApplet
		{
			public const long NOTFOUNDControl = 0; // Some control is not not in the Controls collection.
			public const long NULLBillKey	  = 1; // Null key passed in
			public const long NULLComponent   = 2; // Null component created
			public const long FAILEDLoad	  = 3; // Load Failed
			public const long FAILEDOperation = 4; // Operation Failed
		}

		#region Class Variables
		/// <summary>
		/// IDs under which SetDefaultValues stores components in CompList and handlers fetch them
		/// back. The deposit line item collection and the second account transaction collection are
		/// separate instances created from the same monikers as their first counterparts, so they
		/// must keep distinct IDs.
		/// </summary>
		private const string _BILL = "Bill";
		private const string _LINEITEMS = "LineItemCollection";
		private const string _ACCOUNTTRANSACTIONS = "AccountTransactionCollection";
		/// <summary>
		/// Second account transaction collection: GetBillPayKeyAndAdjustmentKey loads it with the
		/// bill transactions that payment rows refer to, and GetAppliedAmountAgainstAdjustment
		/// reads it back to compute applied adjustment amounts.
		/// </summary>
		private const string _ACCOUNTTRANSACTIONS1 = "AccountTransactionCollection1";
		private const string _DISPUTE = "Dispute";
		private const string _DEPOSITTRANSACTIONS = "DepositTransactionCollection";
		private const string _DEPOSITTRANLINEITEMS = "DepositLineItemCollection";
		#endregion

		#region _Monikers
		/// <summary>
		/// Monikers passed to NewComponent to create business components, or to CallChildApplet to
		/// open another applet in a child window.
		/// </summary>
		private const string	_BILL_Moniker					= "Welririx.Billing.Bill";
		private const string	_PAYMENTS_Moniker				= "Welririx.Billing.PaymentCollection";
		private const string	_PAYMENT_Moniker				= "Welririx.Billing.Payment";
		private const string	_ADJUSTMENT_Moniker				= "Welririx.Billing.Adjustment";
		private const string	_ADJUSTMENTS_Moniker			= "Welririx.Billing.AdjustmentCollection";
		private const string	_LINEITEMS_Moniker				= "Welririx.Billing.LineItemCollection";
		private const string	_ACCOUNTTRANSACTIONS_Moniker	= "Welririx.Billing.AccountTransactionCollection";
		private const string	_BILLRUNACTIVITIES_Moniker		= "Welririx.Billing.BillRunActivityCollection";
		private const string	_WRITEOFF_Moniker				= "Welririx.Billing.WriteOffApplet";
		private const string	_BILLVIEW_Moniker				= "Welririx.Billing.BillView";
		/// <summary>
		/// Page and applet names for the bill output viewer, kept alongside the other view
		/// monikers.
		/// </summary>
		private const string	_BILLVIEW_BillOutputViewer_Page = "BillOutputViewer.aspx";
		private const string	_BILLVIEW_BillOutputViewer_Applet = "Welririx.Billing.BillOutputViewerApplet";
		private const string	_DEPOSITTRANSACTIONS_Moniker	= "Welririx.Billing.DepositTransactionCollection";
		private const string	_DEPOSITADJUSTMENTS_Moniker		= "Welririx.Billing.DepositAdjustmentCollection";
		private const string	_DISPUTESMoniker				= "Welririx.Billing.DisputeCollection";
		private const string 	_DISPUTEMoniker					= "Welririx.Billing.Dispute";

		#endregion

		#region _UserControls
		/// <summary>
		/// User control file names; each is joined to PagePath before FillTab or SwapView loads it
		/// into a tab or placeholder.
		/// </summary>
		private const string	_BILLINFOVIEWER_Page		= "BillInfoViewer.aspx";
		private const string	_BILLINFOVIEWER_Bill_ASCX	= "BillInfoViewerBill.ascx";
		private const string	_BILLINFOVIEWER_BillPrint_ASCX = "BillInfoViewerBillPrint.ascx";
		private const string	_BILLINFOVIEWER_LineItem_ASCX = "BillInfoViewerLineItem.ascx";
		/// <summary>
		/// Starts with a slash because FillSummary joins it to PagePath without adding a separator,
		/// unlike the other controls, which get "/" added at the call.
		/// </summary>
		private const string	_BILLINFOVIEWER_Summary_ASCX = "/BillInfoViewerSummary.ascx";

		private const string	_BILLUSERCONTAINER_Bill_ASCX = "BillUserContainer.ascx";

		/// <summary>
		/// Dispute link control swapped into the UCCDispute placeholder by
		/// DisplayDisputeBillAndLineItemLink; it holds the two dispute labels.
		/// </summary>
		private const string   _BILLINFOVIEWERDISPUTELINKUCC = "BillInfoviewerDispute.ascx";
		#endregion
        /// <summary>
        /// Public so other code can refer to the waive penalty applet moniker; OnClickWaivePenalty
        /// opens that applet with either the selected line item cells or the whole bill.
        /// </summary>
        public const string _PenaltyRunWaivePenaltyAppletMoniker = "Welririx.Billing.PenaltyRunWaivePenaltyApplet";
        #region _Applets
		/// <summary>
		/// Child applets opened from links on the rendered bill: bill type, bill run, account
		/// information, one-off penalty, line item viewer and dispute viewer.
		/// </summary>
		private const string	_BILLTYPEAPPLET					 = "Welririx.Billing.ManageBillTypeApplet";
		private const string	_BILLRUNAPPLET					 = "Welririx.Billing.BillRunInfoviewerApplet";
		private const string	_BILLACCOUNTINFORMATIONVIEWERAPPLET = "Welririx.Billing.AccountInformationViewerApplet";
        private const string	_ONEOFFPROJECTED_PENALTY		 = "Welririx.Billing.PenaltyRunOneOffApplet";
		private const string	_LINEITEMINFOVIEWERApplet		 = "Welririx.Billing.ManageLineItemInfoviewerApplet";
		private const string	_DISPUTEINFOVIEWERApplet		 = "Welririx.Billing.DisputeInfoViewerApplet";
		#endregion

		#region _TabControl
		/// <summary>
		/// Tab control ID and the tab names stored in state under _SELECTEDTAB. LoadTabPage
		/// switches on these four names, so a tab name stored elsewhere must match one of them for
		/// the tab to be rebuilt.
		/// </summary>
		private const string _TABCONTROL						= "tabPaneBill";
		private const string _TABSUMMARYPAGE					= "Summary";
		private const string _TABBILLPAGE						= "Bill";
		private const string _TABBILLPRINTAGE					= "BillPrint";
		private const string _TABLINEITEMPAGE					= "LineItem";
		#endregion

		#region _Controls

		/// <summary>
		/// Controls looked up on the page: the dispute placeholder, the two dispute link labels,
		/// the budget billing group area and the account line item grid.
		/// </summary>
		private const string _UCCDISPUTE						= "UCCDispute";
		private const string _DISPUTEBILLLabel					= "lblDisputeBill";
		private const string _DISPUTELINEITEMSLABEL				= "lblDisputeLineItems";
		private const string _groupArea_BudgetBilling			= "gaBudgetBilling";
		private const string _LINEITEMGRID = "grdLineItem";
		#endregion

		#region _TabPage
		/// <summary>
		/// Tab page that FillSummary fills with the summary user control.
		/// </summary>
		private const string _SUMMARYTABPage					= "tabPageSummary";
		#endregion

		#region _StateKeys
		/// <summary>
		/// State key for the selected tab. Its text equals the Summary tab name, and
		/// OnDisputeBillPopupClose reads state with the literal "Summary", which is this same key.
		/// </summary>
		private const string _SELECTEDTAB						= "Summary";

		/// <summary>
		/// Toolbar buttons enabled and disabled by queued commands: each tab sets them, and
		/// OnClickEdit and OnClickSave swap them while a tab is being edited.
		/// </summary>
		private const string _BUTTONEDIT						= "btnEdit";
		private const string _BUTTONSAVE						= "btnSave";

		/// <summary>
		/// State key holding the current bill key, which LoadBill reads; NoNextPrevious holds a
		/// bool read by InitialLoad.
		/// </summary>
		private const string _BILLKEY							= "BillKey";
		private const string _NoNextPrevious					= "NoNextPrevious";

		#endregion

		/// <summary>
		/// Size of the window that InitView opens.
		/// </summary>
		private const int	_WIDTH								= 900;
		private const int	_HEIGHT								= 800;
		/// <summary>
		/// Resource ID of the message shown when the selected payment row has the value 1 in its
		/// key cell.
		/// </summary>
		private const string _PAYMENTNOTDISPUTED				= "PaymentNotDisputed";


		/// <summary>
		/// Access right IDs passed to CurrentUser.HasAccess. The view right gates both InitView
		/// overloads; the others gate single action links in SetActionLinksVisibility.
		/// </summary>
		private const int accid_Bill_View = 8468;
		private const int accid_ReverseBill = 29083;
		private const int accid_AdjustToZero = 42602;
		private const int accid_PenaltyAssessment = 12262;
		private const int accid_ProjectPenalty = 35652;
		private const int accid_WriteOff = 34802;
		private const int accid_WaivePenalty = 40334;
		
		#endregion

		#region Properties
		/// <summary>
		/// Built on each read from PagePath; InitView passes it to OpenWindow.
		/// </summary>
		protected override string PageUrl
		{
			get { return PagePath + "/" + _BILLINFOVIEWER_Page; }
		}
		#endregion

		#region Methods

		/// <summary>
		/// Runs the base defaults and, only if they succeed, creates the shared component set. A
		/// component that cannot be created is not added, and handlers that later fetch it by ID
		/// report a NULLComponent error. It also stores false for NoNextPrevious so that
		/// InitialLoad, which unboxes the value, always finds a bool.
		/// </summary>
		protected override Result SetDefaultValues()
		{
			Result result = Result.Success;

			result += base.SetDefaultValues();

			if (result.IsSuccess == true)
			{
				// The bill component; LoadBill sets its BillKey from state and loads it, and every
				// handler reads it under the Bill ID.
				IBill bill = NewComponent(BillInfoViewerApplet._BILL_Moniker, CurrentUser) as IBill;
				if (bill != null)
					CompList.Add(bill, _BILL);
				// create other components as needed

				// NOTE: LineItemCollection will store only those line items that
				//		 are not for UWS accounts
				ILineItemCollection lineItemCol = NewComponent(BillInfoViewerApplet._LINEITEMS_Moniker, CurrentUser) as ILineItemCollection;
				if (lineItemCol != null)
					CompList.Add(lineItemCol, _LINEITEMS);

				// First account transaction collection: GetBillPaymentBalances loads it for the
				// account-side line item keys, and the Summary and Bill tabs read it.
				IAccountTransactionCollection accountTransCol = NewComponent(BillInfoViewerApplet._ACCOUNTTRANSACTIONS_Moniker, CurrentUser) as IAccountTransactionCollection;
				if (accountTransCol != null)
					CompList.Add(accountTransCol, _ACCOUNTTRANSACTIONS);

				// A second, independent instance from the same moniker, so loading bill
				// transactions for adjustments does not overwrite the bill's own account
				// transactions.
				IAccountTransactionCollection accountTransCol1 = NewComponent(BillInfoViewerApplet._ACCOUNTTRANSACTIONS_Moniker, CurrentUser) as IAccountTransactionCollection;
				if (accountTransCol1 != null)
					CompList.Add(accountTransCol1, _ACCOUNTTRANSACTIONS1);

				// NOTE:  Only UWS Account line items will be there
				//		  in the DepositLineItemCollection Object.
				ILineItemCollection depositlineItemCol = NewComponent(
					BillInfoViewerApplet._LINEITEMS_Moniker, CurrentUser) as ILineItemCollection;

				// Add the LineItemCollection for Deposit to the CompList
				if (depositlineItemCol != null)
					CompList.Add(
						depositlineItemCol,
						BillInfoViewerApplet._DEPOSITTRANLINEITEMS);

				// Deposit transaction collection, loaded by GetBillPaymentBalances for the
				// deposit-side line item keys and read for payments and deposit adjustments.
				IDepositTransactionCollection DepositTransactionCol = NewComponent(
					BillInfoViewerApplet._DEPOSITTRANSACTIONS_Moniker, CurrentUser) as
					IDepositTransactionCollection;

				if (DepositTransactionCol != null)
					CompList.Add(
						DepositTransactionCol,
						BillInfoViewerApplet._DEPOSITTRANSACTIONS);

				// Dispute component, filled by LoadDisputesByBillKey with the first dispute of the
				// bill and read by the dispute and employee link handlers.
				IDispute dispute = NewComponent(
					BillInfoViewerApplet._DISPUTEMoniker, CurrentUser) as IDispute;

				// Add the Dispute for Bill to the CompList
				if(dispute != null)
					CompList.Add(dispute,_DISPUTE);

			}

			// Set Next and Previous buttons as Enabled
			if (result.IsSuccess == true)
			{
				// Default that keeps Next/Previous enabled; InitView(key, flag) overwrites it
				// afterwards.
				this.SaveStateValue(_NoNextPrevious, false);
			}

			return result;
		}

		/// <summary>
		/// Clears the selected tab, bill key and navigation flag after the base cleanup, so no
		/// stale key or tab reaches the next use of this applet's state.
		/// </summary>
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
			ClearStateValue(_SELECTEDTAB);
			ClearStateValue(_BILLKEY);
			ClearStateValue(_NoNextPrevious);
		}

		/// <summary>
		/// Requires the bill view right; without it only the NoAccessRight message is shown. A null
		/// key adds a NULLBillKey error. Otherwise the base InitInfoViewer runs for the Bill
		/// component and, only if it succeeds, the key is saved for LoadBill and the window is
		/// opened at 900 by 800.
		/// </summary>
		public Result InitView(object p_BillKey)
		{
			Result result = Result.Success;
			if ( CurrentUser.HasAccess(accid_Bill_View) )
			{
				if (p_BillKey != null)
				{
					// InitInfoViewer is given the CompList ID of the bill so the base class can
					// work with that component.
					result += InitInfoViewer(p_BillKey, BillInfoViewerApplet._BILL);
					if (result.IsSuccess == true)
					{
						// Save the Bill Key and open the window
						SaveStateValue(_BILLKEY, p_BillKey);
						// The key must be in state before the page loads, because InitialLoad
						// reaches LoadBill, which reads it from there.
						result += OpenWindow(PageUrl, BillInfoViewerApplet._WIDTH, BillInfoViewerApplet._HEIGHT);
					}
				}
				else
				{
					// Error
					result += new Result( this, ResultCodesApplet.NULLBillKey , ResultSeverity.Error, "Invalid Bill key in InitView()");
				}
			}
			else
				result += this.DisplayMessage( "NoAccessRight", NullDefault.StringDefault );

			return result;
		}

		/// <summary>
		/// Same flow as InitView(object), but it also stores bNoNextPrevious, which makes
		/// InitialLoad disable Previous and Next. The flag is saved for any non-null key, even when
		/// InitInfoViewer or OpenWindow fails.
		/// </summary>
		public Result InitView(object p_BillKey, bool bNoNextPrevious)
		{
			Result result = Result.Success;
			if ( CurrentUser.HasAccess(accid_Bill_View) )
			{
				if (p_BillKey != null)
				{
					result += InitInfoViewer(p_BillKey, BillInfoViewerApplet._BILL );
					if (result.IsSuccess == true)
					{
						// Save the Bill Key and open the window
						SaveStateValue(_BILLKEY, p_BillKey);
						result += OpenWindow(PageUrl, BillInfoViewerApplet._WIDTH, BillInfoViewerApplet._HEIGHT);
					}
					this.SaveStateValue(_NoNextPrevious, bNoNextPrevious);
				}
				else
				{
					// Error
					result += new Result( this, ResultCodesApplet.NULLBillKey , ResultSeverity.Error, "Invalid Bill key in InitView()");
				}
			}
			else
				result += this.DisplayMessage( "NoAccessRight", NullDefault.StringDefault);

			return result;
		}

		/// <summary>
		/// Runs when the opened page first loads: base load, then RenderPage to load the bill from
		/// the saved key and set the header and action links, then the navigation flag decides
		/// whether Previous and Next are disabled.
		/// </summary>
		protected override Result InitialLoad()
		{
			Result result = Result.Success;

			result += base.InitialLoad();

			if (result.IsSuccess == true)
			{
				// Populate the HTML elements into the page
				result += RenderPage();
			}
			if (result.IsSuccess)
			{
				// Direct unboxing: the state must hold a bool here, which SetDefaultValues
				// guarantees by storing false.
				bool bNoNextPrevious = (bool) GetStateValue(_NoNextPrevious);
				if (bNoNextPrevious)
				{
					result += Page.AddCommand(new CmdSetInternalButtonDisabled( "btnPrevious", true ) );
					result += Page.AddCommand(new CmdSetInternalButtonDisabled( "btnNext", true ) );
				}
			}

			return result;
        }

		// Dummy Method to prevent firing onclick events of a
		// disabled tab
		public Result DummyTabFill(params object[] p_keys)
		{
			Result result = Result.Success;
			return result;
		}

		#region Events

		/// <summary>
		/// Also called by LoadTabPage with no keys; the keys are ignored and FillSummary does all
		/// the work, including storing Summary as the selected tab.
		/// </summary>
		public Result OnClickSummaryTab(params object[] p_Keys)
		{
			Result result= Result.Success;

			result += FillSummary();

			return result;
		}

		/// <summary>
		/// Moves the viewer to another bill. The new key is saved before the base handler runs
		/// because LoadBill reads the key from state. A new Bill component is loaded and added
		/// under the Bill ID. LoadBill then clears it and reloads it from state, the action links
		/// are recomputed for it, and the previously selected tab is rebuilt.
		/// </summary>
		public override Result InfoPreviousButtonClicked(object p_BillKey, bool p_bWindowClosed)
		{
			Result result = Result.Success;

			if (p_BillKey != null)
			{
				// Save the new key
				SaveStateValue(_BILLKEY, p_BillKey);

				result += base.InfoPreviousButtonClicked(p_BillKey, p_bWindowClosed);

				// Keys that convert to NullDefault.StringDefault are skipped, so no bill load
				// happens for them.
				if (result.IsSuccess == true && p_BillKey != null && Converter.CastToString(p_BillKey) != NullDefault.StringDefault)
				{
					// Populate the Bill component
					IBill bill = NewComponent(_BILL_Moniker, CurrentUser) as IBill;
					if (bill != null)
					{
						// The key in state may arrive as any object; Converter turns it into the
						// int BillKey before loading.
						bill.BillKey = Converter.CastToInt(p_BillKey);
						result += bill.LoadByKey();
						// Put the new Bill in the CompList
						CompList.Add(bill, _BILL);
					}
					// Load the new bill
					if (bill != null)
					{
						// Render the bill
						String strCurrentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
						// LoadBill also reloads the transaction collections, but only if the
						// stored tab is Summary or Bill.
						result += LoadBill(bill, strCurrentTab);
						if (result.IsSuccess)
						{
							result += SetActionLinksVisibility( bill );
						}
						if (result.IsSuccess)
						{
							// If the stored tab is empty or unknown, LoadTabPage's switch matches
							// no case and only the bill-to block is refreshed.
							result += LoadTabPage(strCurrentTab);
						}
						else
							result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
								"LoadBill() failed in InfoPreviousButtonClicked()");
					}
					else
						result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
							"Null Bill Object in CompList in InfoPreviousButtonClicked()" );
				}
			}

			// Set on every exit, including when the key is null, so the commands queued here go to
			// the viewer window.
			this.PerformToWindow = true;
			return result;
		}

		/// <summary>
		/// Mirrors InfoPreviousButtonClicked for the next bill; a change to one should be made to
		/// the other as well.
		/// </summary>
		public override Result InfoNextButtonClicked(object p_BillKey, bool p_bWindowClosed)
		{
			Result result = Result.Success;

			if (p_BillKey != null)
			{
				// Save the new key
				SaveStateValue(_BILLKEY, p_BillKey);

				// Perform the click handler first
				result += base.InfoNextButtonClicked(p_BillKey, p_bWindowClosed);

				if (result.IsSuccess == true && p_BillKey != null && Converter.CastToString(p_BillKey) != NullDefault.StringDefault)
				{
					// Populate the Bill component
					IBill bill = NewComponent(_BILL_Moniker, this.CurrentUser) as IBill;
					if (bill != null)
					{
						bill.BillKey = Converter.CastToInt(p_BillKey);
						result += bill.LoadByKey();
						// Put the new Bill in the CompList
						this.CompList.Add(bill, _BILL);
					}
					// Load the new bill
					if (bill != null)
					{
						// Render the bill
						String strCurrentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
						result += LoadBill(bill, strCurrentTab);
						if (result.IsSuccess)
						{
							result += SetActionLinksVisibility( bill );
						}
						if (result.IsSuccess)
						{
							result += LoadTabPage(strCurrentTab);
						}
						else
							result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
								"LoadBill() failed in InfoNextButtonClicked()");
					}
					else
						result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
							"Null Bill Object in CompList in InfoNextButtonClicked()" );
				}
			}

			this.PerformToWindow = true;
			return result;
		}

		/// <summary>
		/// Stores the tab first, fills the print pane, enables Edit and disables Save (OnClickEdit
		/// and OnClickSave act on this tab's address boxes), then lists bill messages and the
		/// output date through SetBillProperties.
		/// </summary>
		public Result OnClickBillPrintTab(params object[] p_Keys)
		{
			Result result = Result.Success;

			// Save the state
			SaveStateValue(_SELECTEDTAB, _TABBILLPRINTAGE);

			result += base.FillTab(_TABCONTROL, "tabPageBillPrint", PagePath + "/" + _BILLINFOVIEWER_BillPrint_ASCX);
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,false));
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,true));
				IBill objBill = CompList.GetByID( BillInfoViewerApplet._BILL ) as IBill;
				if (objBill != null)
				{
					result += SetBillProperties(objBill, _TABBILLPRINTAGE);
				}
				else
					result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Null Bill Object in CompList in OnClickBillPrintTab()" );
			}


			return result;
		}


		/// <summary>
		/// Builds the bill detail tab. It loads a container control and swaps the bill view into
		/// it, disables both buttons and records the tab. It then fills the payment and adjustment
		/// grids from the transaction collections that GetBillPaymentBalances left in CompList,
		/// reloads the bill, writes the amount boxes and renders the information and budget billing
		/// sections.
		/// </summary>
		public Result OnClickBillTab(params object[] p_Keys)
		{
			Result result = Result.Success;

			result += base.FillTab(_TABCONTROL, "tabPageBill", PagePath + "/" + _BILLUSERCONTAINER_Bill_ASCX);
			if (result.IsSuccess)
			{
				// FillTab must load the container first; SwapView then puts the bill user control
				// inside the container, so the two calls cannot be swapped.
				result += SwapView(GetDecoratedName("UserControlContainer1"), PagePath + "/" + _BILLINFOVIEWER_Bill_ASCX);
			}

			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,true));
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,true));
				// The literal equals the Bill tab name, so LoadTabPage will replay this handler.
				this.SaveStateValue(_SELECTEDTAB, "Bill");
				IAccountTransactionCollection objAccountTransactions = CompList.GetByID(
					BillInfoViewerApplet._ACCOUNTTRANSACTIONS) as IAccountTransactionCollection;

				IDepositTransactionCollection objDepositTransactions = CompList.GetByID(
					BillInfoViewerApplet._DEPOSITTRANSACTIONS) as IDepositTransactionCollection;
				// Verify that the Object is not null
				if (objAccountTransactions != null && objDepositTransactions != null)
				{
					// Make sure there is atleast on transaction
					if ( objAccountTransactions.Count > 0 || objDepositTransactions.Count > 0)
					{
						// Get the Bill pay key to populate the grid
						ArrayList arrPayKeys ;
						ArrayList arrAdjustmentKeys;
						ArrayList arrDepositAdjustmentKeys;

						// Gathers distinct payment keys, account adjustment keys and deposit
						// adjustment keys in one pass over both collections.
						result +=  GetBillPayKeyAndAdjustmentKey( objAccountTransactions,objDepositTransactions,
							out arrPayKeys,out arrAdjustmentKeys, out arrDepositAdjustmentKeys );
						if (result.IsSuccess)
						{
							// The payment grid is filled only when a payment key was found; the
							// adjustment step runs even with empty key lists.
							if (arrPayKeys.Count > 0)
							{
								result += PopulatePaymentGrid(objAccountTransactions,objDepositTransactions,arrPayKeys);
							}
							// Populate the Adjustments and
							if (result.IsSuccess)
							{
								result += PopulateAdjustmentGrid(arrAdjustmentKeys,
									arrDepositAdjustmentKeys);
							}
						}
					}

					if( result.IsSuccess )
					{
						// Load the components
						IBill objBill = CompList.GetByID( BillInfoViewerApplet._BILL ) as IBill;

						if (objBill != null)
						{
							// Refresh the components
							result += objBill.LoadByKey();
							// Passing "Bill" selects the totals and outstanding amounts branch of
							// SetBillProperties.
							result += SetBillProperties( objBill, "Bill" );

							// Render Billing Section
							if (result.IsSuccess)
							{
								// The budget billing section renders only after the information
								// section has succeeded.
								result += RenderBillInformationSection( objBill);
								if (result.IsSuccess)
								{
									result += RenderBudgetBillingSection ( objBill);
								}
							}
						}
						else
							result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
								"Null Bill Object in CompList in OnClickBillTab()" );	
					}
				}
				else
					result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Null AccountTransactionCollection or DepositTransactionCollection Object in " +
						"CompList in OnClickBillTab()" );
			}
			
			return result;
		}

		/// <summary>
		/// Pager handlers that OnClickLineItemTab subscribes to the line item collections; their
		/// bodies are empty, so paging changes nothing else on the page.
		/// </summary>
		private void accountTranLineItems_AfterPage(object sender, PagerEventArgs e)
		{
		}

		private void depositTranLineItems_AfterPage(object sender, PagerEventArgs e)
		{
		}

		/// <summary>
		/// Fills the line item tab. GetLineItems splits the bill's line items by setup type;
		/// account-side keys are loaded into the LineItems collection and deposit-side keys into
		/// the deposit collection. It then arranges the two grids and adds the nested transaction
		/// columns.
		/// </summary>
		public Result OnClickLineItemTab(params object[] p_Keys)
		{
			Result result = Result.Success;

			result += base.FillTab(_TABCONTROL, "tabPageLineItem", PagePath + "/" + _BILLINFOVIEWER_LineItem_ASCX);
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,true));
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,true));
				// Load the components
				IBill objBill = CompList.GetByID( BillInfoViewerApplet._BILL ) as IBill;

				// The tab is recorded only once the bill is known to be in CompList.
				if (objBill != null)
				{
					// Render the bill
					this.SaveStateValue(_SELECTEDTAB,_TABLINEITEMPAGE);

					// Get the LineItemCollection from CompList
					ILineItemCollection objLineItems = CompList.GetByID(BillInfoViewerApplet._LINEITEMS)
						as ILineItemCollection;

					ILineItemCollection objDepositLineItems = CompList.GetByID(BillInfoViewerApplet._DEPOSITTRANLINEITEMS)
						as ILineItemCollection;
					// Verify that the Object is not null
					if (objLineItems != null  && objDepositLineItems != null )
					{
						// Make sure that previous data is cleared
						objLineItems.Clear();
						objDepositLineItems.Clear();

						// Get the LineItemKeys from Bill that are needed to get load
						// different line items to Accountlineitems and deposit line items
						ArrayList arrDepositTranLineItemKey = new ArrayList();
						ArrayList arrAccountTranLineItemKey = new ArrayList();
						result += GetLineItems( objBill, out arrAccountTranLineItemKey,
							out arrDepositTranLineItemKey );
						if (result.IsSuccess)
						{
							result += objLineItems.LoadLineItems(arrAccountTranLineItemKey);
						}

						//Get the LineItems for the deposit Transaction
						if (result.IsSuccess)
						{
							result += objDepositLineItems.LoadLineItems(
								arrDepositTranLineItemKey);
						}
						else
							result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
								"Load of LineItemCollection failed in OnClickLineItemTab()");


						if (result.IsSuccess)
						{
							// The handler is attached on every load of the tab.
							objLineItems.AfterPage += new EventHandler<PagerEventArgs>(accountTranLineItems_AfterPage);

							Grid lineItemGrid = base.FindControl(_LINEITEMGRID) as Grid;

							// If there are deposit transactions, don't follow the bottom edge.
							// The deposit transactions grid will do so.
							if( objDepositLineItems.Count >  0 )
							{
								if( lineItemGrid != null )
									lineItemGrid.FollowsBottomEdge = false;

								objDepositLineItems.AfterPage += new EventHandler<PagerEventArgs>(depositTranLineItems_AfterPage);
							}
							else
							{
								// If there are no deposit transactions, the account transactions grid must
								// follow the bottom edge.
								if( lineItemGrid != null )
									lineItemGrid.FollowsBottomEdge = true;

								Grid depLineItemGrid = base.FindControl("grdDeptLineItem") as Grid;

								// Hide if no line item will be added
								if( depLineItemGrid != null )
									depLineItemGrid.Visible = false;
							}

							// Adds the sub-column binds that show each line item's transactions
							// under its row.
							result += DisplayLineItemChildGrid();
						}
						else
							result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
								"Load of LineItemCollection failed in OnClickLineItemTab()");
					}
					else
						result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
							"Null LineItemCollection Object in CompList in OnClickLineItemTab()" );
				}
				else
					result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Null Bill Object in CompList in OnClickLineItemTab()" );
			}
			
			return result;
		}

		/// <summary> 
		/// Action method for the Batch Trace Number after the page is rendered. Opens up
		/// the payment infoviewer for the payment associated with the payment and trace
		/// number.
		/// </summary>
		public Result OnClickBatchTraceNumber()
		{
			Result result = Result.Success;
            // Reads the text of a batch label rendered by RenderPaymentInformation, whose text is
            // the batch number, a hyphen and the trace number. The control is found by a name
            // contained in the numbered label IDs.
            object objBatchTraceNumber = GetControlValueContaining(GetDecoratedName("lblDirectDebitRunBatch"));
            string sBatchTraceNumber = Converter.CastToString(objBatchTraceNumber);
            if (sBatchTraceNumber != null && sBatchTraceNumber.Length > 1)
            {
				// The search starts at index 1 and requires an index above 0, so a hyphen in the
				// first position is never taken as the separator. For "1203-45" the index is 4,
				// giving batch "1203" and trace "45". Text of one character, or with no later
				// hyphen, does nothing.
				int intIndex = sBatchTraceNumber.IndexOf("-", 1);
				if (intIndex > 0)
				{
					string sPayBatchNumber = sBatchTraceNumber.Substring(0, intIndex);
					string sTraceNumber = sBatchTraceNumber.Substring(intIndex + 1);
					IPayment objPayment = NewComponent(
						_PAYMENT_Moniker, CurrentUser) as IPayment;
					if (objPayment != null)
					{
						// The payment is found by batch number and trace number through LoadByID;
						// its PaymentKey then opens the payment viewer.
						objPayment.PaymentBatch.Number = sPayBatchNumber;
						objPayment.TraceNumber = Converter.CastToInt(sTraceNumber) ;
						result += objPayment.LoadByID();
						if (result.IsSuccess)
						{
							result += CallChildApplet( "Welririx.Billing.PaymentInfoviewerApplet",
								null, objPayment.PaymentKey);
						}
						else
							result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
								"Payment Load Failed in OnClickBatchTraceNumber()");

					}
					else
						result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
							"Null Payment Object in OnClickBatchTraceNumber()" );
				}
			}
			return result;
		}


		/// <summary>
		/// Fix for defect fix #8880 - 
		/// Method to displayConfirm Adjust To Zero only when no payments have been made)
		/// </summary>
		/// <returns></returns>
		public Result OnClickAdjustBillZero()
		{
			Result result = Result.Success;

			// Only asks the question. ConfirmAdjustToZero registers OnConfirmAdjustBillZero as the
			// callback, with No as the default button.
			result += ConfirmAdjustToZero("ConfirmAdjustBillToZero");

			return result;
		}
		/// <summary>
		/// Method to confirm if the user needs to adjust the bill to zero
		/// (Only when no payments have been made)
		/// </summary>
		/// <param name="p_objResponse"></param>
		/// <returns></returns>
		public Result OnConfirmAdjustBillZero(params object[] p_objResponse)
		{
			Result result = Result.Success;

			// No answer, or any answer other than "Yes", leaves the bill unchanged.
			if (p_objResponse.Length > 0 && Converter.CastToString(p_objResponse[0]).Equals("Yes"))
			{
				result += AdjustBillZero ();
				// When the bill refuses with its EXCEEDSOneDollar code, the CannotAdjustBillToZero
				// message is shown; the page is refreshed only after a successful adjustment.
				if ( !result.IsSuccess  && result.Code == Bill.EXCEEDSOneDollar )
				{//if exceedes one dollar, message displayed
					result += this.DisplayMessage( "CannotAdjustBillToZero", NullDefault.StringDefault );
				}
				else if (result.IsSuccess)
				{
					result += RefreshAll();
				}
			}

			return result;
		}

		public Result OnClickReprintBill()
		{
			Result result = Result.Success;

			return result;
		}

		/// <summary>
		/// Opens a confirmation box; OnConfirmReverseBill receives the answer.
		/// </summary>
		public Result OnClickReverseBill()
		{
			return OpenQuestionBox("ConfirmReverseBill",new EventDelegate(OnConfirmReverseBill));
		}


		/// <summary>
		/// On "Yes", asks the bill in CompList to reverse itself and refreshes the whole page on
		/// success. If the bill answers with CANNOTReverse, the error Result is replaced by success
		/// and the CannotTransfer message is shown instead, so the caller sees no error.
		/// </summary>
		public Result OnConfirmReverseBill(params object[] p_objResponse)
		{
			Result result = Result.Success;

			if(p_objResponse.Length>0)
				if (Converter.CastToString(p_objResponse[0]).Equals("Yes"))
				{
					IBill objbill = CompList.GetByID(BillInfoViewerApplet._BILL) as IBill;
					result += objbill.ReverseBill();

					if (result.IsSuccess)
					{
						result += RefreshAll();
					}
					// The bill cannot be reversed, show the message only
					if ( result.Code == Bill.CANNOTReverse )
					{
						// Resetting the result drops the refusal, so only the message reaches the
						// user.
						result = Result.Success; //use only for message
						result += this.DisplayMessage( "CannotTransfer", NullDefault.StringDefault );
					}
				}

			return result;
		}

		public Result OnClickSendCopyLink()
		{
			Result result = Result.Success;
			return result;
		}

		/// <summary>
		/// Opens the bill image, either from the bill type's view image event or from the correspondence output.
		/// </summary>
		/// <returns></returns>
		public Result OnClickViewBillImageLink()
		{
			Result result = Result.Success;
            bool ViewBillImageByExecEvent = false;
			MemoryStream ms = new MemoryStream();
			string contentType = NullDefault.StringDefault;

			IBill bill = CompList.GetByID(_BILL) as IBill;
			if(bill != null)
			{
				// The bill type's view image event is used only when its handler key is above 1. A
				// non-blank event result is treated as the location to open.
				if(bill.BillType.ViewBillImageFormula.HandlerKey > 1) //No event key
				{
					object objResult = null;
                
                    // Assignment, not +=: from here the result is that of the event call.
                    result = ServerApplication.InvokeSpecificEvent(bill.BillType.ViewBillImageFormula.HandlerKey, this.CurrentUser, out objResult, bill);
                    if (result.IsSuccess && objResult != null && objResult.ToString().Trim().Length > 0)
					{
                        ViewBillImageByExecEvent = true;

                        // A result containing backslashes becomes a file: location with forward
                        // slashes; for example "C:\out\b.pdf" becomes "file:C:/out/b.pdf".
                        if (objResult.ToString().Contains(@"\"))
                        {
                            objResult = @"file:" + objResult.ToString().Replace(@"\", @"/");
                        }

                        // Opens the location in a 1024 by 768 child browser.
                        this.Page.AddCommand(new CmdOpenChildBrowser(objResult.ToString(), 1024, 768));
					}
				}

                // Falls back to the correspondence output only when the event showed nothing; the
                // same flag then marks that some output was shown.
                if (ViewBillImageByExecEvent == false && bill.BillRun.BillType.CorrespondenceProcessSetup != null)
				{
					// Fills the memory stream and content type with the correspondence image of
					// this bill.
					result += CorrespondenceUtility.ViewCorrespondenceImage(bill.BillRun.BillType.CorrespondenceProcessSetup, bill.BillKey, bill.CorrespondenceKey.CorrespondenceKey, ref ms, ref contentType);
					if (result.IsSuccess)
					{
                        ViewBillImageByExecEvent = true;
                        // Sends the bytes as an attachment named billoutput.html, with the MIME
                        // type derived from the returned content type and no open/save dialog.
                        Welririx.UI.Web.Controls.CmdDownloadAttachment cmd = new Welririx.UI.Web.Controls.CmdDownloadAttachment();
						cmd.FileName = "billoutput.html";
						cmd.ContentType = EMail.GetMimeType(contentType);
						cmd.ShowOpenSaveDialog = false;
						cmd.Data = ms.ToArray();
						cmd.Height = 1024;
						cmd.Width = 768;
						result += Page.AddCommand(cmd);
					}
				}
			}
			// When neither source produced output, an information box is shown and any earlier
			// failure Result is replaced by success.
			if (!ViewBillImageByExecEvent)
			{
				OpenMessageBox("There is no view image output data for this bill.", CmdShowMessageBox.MessageBoxType.MsgboxInformation);
				result = Result.Success;
			}
			return result;
		}

		/// <summary>
		/// Click action of the bill run number label added by RenderBillInformationSection; it
		/// opens the bill run viewer, and does nothing when no bill is in CompList.
		/// </summary>
		public Result OnClickBillRunNo()
		{
			Result result = Result.Success;
			IBill objbill = CompList.GetByID(BillInfoViewerApplet._BILL) as IBill;

			if (objbill != null)
			{
				result += CallChildApplet(_BILLRUNAPPLET,null,objbill.BillRun.BillRunKey);
			}
			return result;
		}
        
		/// <summary>
		/// Click action of the bill type label added by RenderBillInformationSection; it opens the
		/// bill type applet with the bill type key.
		/// </summary>
		public Result OnClickBillType()
		{
			Result result = Result.Success;
			IBill objbill = CompList.GetByID(BillInfoViewerApplet._BILL) as IBill;

			if (objbill != null)
			{
				result += CallChildApplet(_BILLTYPEAPPLET,null,objbill.BillType.BillTypeKey);
			}
			return result;
		}        

		public Result OnClickSave()
		{
			Result result = Result.Success;

			if ( ValidatePageControls() )
			{
				IBill bill = CompList.GetByID(BillInfoViewerApplet._BILL) as IBill;
				if (bill != null)
				{
					Object objState = GetStateValue(_SELECTEDTAB);
					// With no tab in state nothing is disabled, copied or saved.
					if (objState != null)
					{
						if (Converter.CastToString(objState).Equals(_TABSUMMARYPAGE))
						{
							result += SetControlAttribute( GetDecoratedName("ebDueDateStatus"),"enabled",false );	
							result += SetControlAttribute( GetDecoratedName("ebDelinquentDateStatus"),"enabled",false );	
						}

						if (Converter.CastToString(objState).Equals(_TABBILLPRINTAGE))
						{
							result += SetControlAttribute( GetDecoratedName("ebBillTo"),"enabled",false );
							result += SetControlAttribute( GetDecoratedName("ebAddressLine1"),"enabled",false );
							result += SetControlAttribute( GetDecoratedName("ebBillToCity"),"enabled",false );
							result += SetControlAttribute( GetDecoratedName("ebBillToState"),"enabled",false );
							result += SetControlAttribute( GetDecoratedName("ebBillToZip"),"enabled",false );
							result += SetControlAttribute( GetDecoratedName("ebMessage"),"enabled",false );

							// Only non-null control values overwrite the bill fields, so a box
							// that returns no value keeps the bill's current text.
							Object objBillTo = GetControlValueContaining( GetDecoratedName("ebBillTo"));
							if (objBillTo != null)
							{
								bill.BillTo = Converter.CastToString(objBillTo); 
							}
							Object objAddress = GetControlValueContaining( GetDecoratedName("ebAddressLine1"));
							if (objAddress != null)
							{
								bill.AddressLine1 = Converter.CastToString(objAddress);
							}
						}

						// Disable the save button and enable the edit button
						result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,true) );
						result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,false) );
						if (result.IsSuccess)
						{
							// Assignment rather than +=: from here the result is only that of the
							// date check and the update.
							result = VerifyBillDueDelinquentDates( bill );
							if (result.IsSuccess) 
								result += bill.Update();
						}
					}
				}
				else
					result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Null Bill Object in CompList in OnClickSave()" );
			}
			return result;
		}


		/// <summary>
		/// Opens the account information viewer for the bill's account; does nothing when no bill
		/// is in CompList.
		/// </summary>
		public Result OnClickAccountNoLink()
		{
			Result result = Result.Success;

			IBill objbill = CompList.GetByID(BillInfoViewerApplet._BILL) as IBill;
			if (objbill != null)
			{
				result += CallChildApplet(_BILLACCOUNTINFORMATIONVIEWERAPPLET,null,objbill.Account.AccountKey);
			}
			return result;
		}

		/// <summary>
		/// Enables editing for the current tab. Summary enables the two date boxes; the print tab
		/// enables the address boxes only for posted bills. On either of these tabs Save is enabled
		/// and Edit is disabled; on other tabs nothing changes.
		/// </summary>
		public Result OnClickEdit()
		{
			Result result = Result.Success;

			IBill bill = CompList.GetByID(BillInfoViewerApplet._BILL) as IBill;
			if (bill != null)
			{
				Object objState = GetStateValue(_SELECTEDTAB);
				if (objState != null)
				{
					// If the current Tab is Summary
					if (Converter.CastToString(objState).Equals(_TABSUMMARYPAGE))
					{
						// Make all the relevant guis editable, Set all Editable to True
						SetControlAttribute(GetDecoratedName("ebDueDateStatus"),"enabled",true);
						SetControlAttribute(GetDecoratedName("ebDelinquentDateStatus"),"enabled",true);
						// Set the edit button disabled
						result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,false) );
						result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,true) );
					}
					// If the Current tab is BillPrintAging TAB
					if (Converter.CastToString(objState).Equals(_TABBILLPRINTAGE))
					{
						// Display only the editable fields
						if (bill.IsPosted)
						{
							SetControlAttribute(GetDecoratedName("ebBillTo"),"enabled",true);
							SetControlAttribute( GetDecoratedName("ebAddressLine1"),"enabled",true);
							SetControlAttribute( GetDecoratedName("ebBillToCity"),"enabled",true);
							SetControlAttribute( GetDecoratedName("ebBillToState"),"enabled",true);
							SetControlAttribute( GetDecoratedName("ebBillToZip"),"enabled",true);
							result += this.Page.AddCommand(new CmdSetFocus("ebBillTo"));
						}
						// Set the edit button disabled
						result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,false) );
						result += this.Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,true) );
					}
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in OnClickEdit()" );

			return result;
		}

		public Result OnClickPenalizeBill()
        {
			// Show a questionbox asking the user if he wants to really penalize
            return this.OpenQuestionBox("PenalizeConfirmation", new EventDelegate(this.OnConfirmPenalize));
		}

		/// <summary>
		/// On "Yes", opens the one-off penalty applet with the bill, the Actual run type and the
		/// current server time; OnBillPenaltyPopupClose handles its close.
		/// </summary>
		public Result OnConfirmPenalize(params object[] args)
		{
			Result result = Result.Success;

			// If the User confirms penalizing this bill, the open the projected penalties dialog and fill values
			if (args.Length > 0 && Converter.CastToString(args[0]).Equals("Yes"))
			{
				IBill bill = CompList.GetByID("Bill") as IBill;
				result += CallChildApplet(_ONEOFFPROJECTED_PENALTY, new EventDelegate(OnBillPenaltyPopupClose), bill, PenaltyRunType.Actual, ServerApplication.GetDateNow());
			}
			return result;
		}

		/// <summary>
		/// Opens the same applet with the Projected run type and no confirmation; it does nothing
		/// when no bill is in CompList.
		/// </summary>
		public Result OnClickProjectBillPenalty()
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			if(bill != null)
				result += CallChildApplet(_ONEOFFPROJECTED_PENALTY, new EventDelegate(OnBillPenaltyPopupClose), bill, PenaltyRunType.Projected, ServerApplication.GetDateNow());
			return result;
		}

		/// <summary>
		/// When line item grid rows are selected, the waive applet gets the first cell of each
		/// selected row; otherwise it gets the whole bill. Both paths use the WaivePenalty run type
		/// and the same close callback.
		/// </summary>
		public Result OnClickWaivePenalty()
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			ArrayList itemList = new ArrayList();
			//Retain the set of values which are selected
			if (GetDecoratedName(BillInfoViewerApplet._LINEITEMGRID) != null)
            {
				// The grid's state is read from ControlValues under the decorated grid name and
				// cast to GridState.
				Welririx.UI.Web.Controls.GridState selection = (Welririx.UI.Web.Controls.GridState)ControlValues[GetDecoratedName(BillInfoViewerApplet._LINEITEMGRID)];
				// Cells[0] of each selected row is collected, in selection order, into the list
				// passed to the applet.
				foreach (Welririx.UI.Web.Controls.GridState.GridRow gridrow in selection.SelectedRows) { itemList.Add(gridrow.Cells[0]); }
			}
			if (itemList.Count > 0)
				result += CallChildApplet(BillInfoViewerApplet._PenaltyRunWaivePenaltyAppletMoniker, new EventDelegate(OnBillPenaltyPopupClose), itemList, PenaltyRunType.WaivePenalty, ServerApplication.GetDateNow());
			else if (bill != null)
				result += CallChildApplet(BillInfoViewerApplet._PenaltyRunWaivePenaltyAppletMoniker, new EventDelegate(OnBillPenaltyPopupClose), bill, PenaltyRunType.WaivePenalty, ServerApplication.GetDateNow());
			return result;
		}

		/// <summary>
		/// This method performs operations after the Project or Penlaize operations are completed on the penalty run from the
		/// Bill infoviewer, both operations are similar except that the penalizing operation also applies the penalties
		/// </summary>
		/// <param name="p_objParams"></param>
		/// <returns></returns>
		public Result OnBillPenaltyPopupClose(params object[] p_objParams)
		{
			Result result = Result.Success;
			// Fix for defect 7782
			// If the OnBillPenaltyPopupClose method is called in case of the success of a projected penalty run,
			// no need to refresh the webpage as p_objParams.Length in this case is 1 (PenaltyRunType).
			// But this method is also called in case the user clicks on any other line item for the projected penalty run, so
			// refresh only in that case.
			// Fix for defect 7642
			// Refresh the page in case it is projected penalty and there are originally no penalties for the bill first
			// time.
			if ( p_objParams.Length > 0 )
			{
				// The first parameter is parsed by name as a PenaltyRunType. Projected runs
				// refresh nothing; any other type, such as Actual or WaivePenalty, rebuilds the
				// whole page. A value that names no PenaltyRunType makes Enum.Parse throw, and no
				// parameters means no refresh.
				PenaltyRunType penaltyRunType = (PenaltyRunType) Enum.Parse(typeof(PenaltyRunType), p_objParams[0].ToString());
				if ( penaltyRunType != PenaltyRunType.Projected )
				{
					result += RefreshAll();
				}
			}
			return result;
		}

		/// <summary>
		/// Click action of the dispute code label on the Summary tab, wired by
		/// AddDisputeTextTemplate. It opens the dispute viewer for the bill key with a long 0 and
		/// an int 0 as the other arguments.
		/// </summary>
		public Result OnClickDisputeInfoviewer()
		{
			Result result = Result.Success;

			IBill bill = CompList.GetByID("Bill") as IBill;
			if (bill != null)
			{
				result += CallChildApplet(_DISPUTEINFOVIEWERApplet, new EventDelegate ( DisputeInfoViewerPopupClose ), bill.BillKey, (long) 0, 0);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in OnClickDisputeInfoviewer()" );
			return result;
		}

		/// <summary>
		/// Opens the employee viewer for the employee that the CompList dispute is assigned to;
		/// LoadDisputesByBillKey fills that dispute when the status text is rendered.
		/// </summary>
		public Result OnClickEmployeeInfoViewer()
		{
			Result result = Result.Success;
			IDispute dispute = CompList.GetByID( _DISPUTE ) as IDispute;

			if(dispute != null)
			{
				result += CallChildApplet("Welririx.Resources.EmployeeViewerApplet", new EventDelegate ( DisputeInfoViewerPopupClose ),
					dispute.AssignedTo.EmployeeID);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Dispute Object in CompList in OnClickEmployeeInfoViewer()" );

			return result;
		}

		/// <summary>
		/// Bill tab variant, wired when AddDisputeTextTemplate gets "BillTab"; it differs only in
		/// its close callback.
		/// </summary>
		public Result OnClickDisputeInfoviewer_BillTab()
		{
			Result result = Result.Success;

			IBill bill = CompList.GetByID("Bill") as IBill;
			if (bill != null)
			{
				result += CallChildApplet(_DISPUTEINFOVIEWERApplet, new EventDelegate ( DisputeInfoViewerPopupClose_BillTab ), bill.BillKey, (long) 0, 0);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in OnClickDisputeInfoviewer_BillTab()" );
			return result;
		}

		/// <summary>
		/// Bill tab variant of the employee link, closing through
		/// DisputeInfoViewerPopupClose_BillTab.
		/// </summary>
		public Result OnClickEmployeeInfoViewer_BillTab()
		{
			Result result = Result.Success;
			IDispute dispute = CompList.GetByID( _DISPUTE ) as IDispute;

			if(dispute != null)
			{
				result += CallChildApplet("Welririx.Resources.EmployeeViewerApplet", new EventDelegate ( DisputeInfoViewerPopupClose_BillTab ),
					dispute.AssignedTo.EmployeeID);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Dispute Object in CompList in OnClickDisputeInfoviewer_BillTab()" );

			return result;
		}

		/// <summary>
		/// Uses the first selected row of the payments grid. Cell 8 is passed to the dispute viewer
		/// when its value is not 1; a value of 1 shows the PaymentNotDisputed message instead.
		/// </summary>
		public Result OnClickDisputeInfoviewer_PaymentGrid()
		{
			Result result = Result.Success;
			GridState returnValue = GetControlValue(GetDecoratedName("grdPayments")) as GridState;
			int paymentKey = 1;
			if (returnValue != null)
			{
				paymentKey = Converter.CastToInt(returnValue.SelectedRows[0].Cells[8].Value);
				if(paymentKey != 1)
				{
					result += CallChildApplet(_DISPUTEINFOVIEWERApplet, new EventDelegate ( DisputeInfoViewerPopupClose_BillTab ), paymentKey );
				}
				else
					result += this.DisplayMessage( _PAYMENTNOTDISPUTED, NullDefault.StringDefault);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Grid Object in OnClickDisputeInfoviewer_PaymentGrid()" );
			return result;
		}

		/// <summary>
		/// Uses the first selected adjustment row: cell 0 is the key and cell 4 the type. "Deposit"
		/// opens the deposit adjustment viewer, and any other type opens the account adjustment
		/// viewer. Neither has a close callback.
		/// </summary>
		public Result OnClickInfoviewer_AdjustmentGrid()
		{
			Result result = Result.Success;
			GridState returnValue = GetControlValue(GetDecoratedName("grdAdjustment")) as GridState;
			String adjustType = String.Empty;
			int adjustmentKey = 1;
			if (returnValue != null)
			{
				
				adjustmentKey = Converter.CastToInt(returnValue.SelectedRows[0].Cells[0].Value);
				adjustType = Converter.CastToString(returnValue.SelectedRows[0].Cells[4].Value);
				if(adjustType == "Deposit")
				{
					result += CallChildApplet("Welririx.Billing.DepositAdjustmentInfoviewerApplet",
						null, adjustmentKey);
				}
				else
					result += CallChildApplet("Welririx.Billing.AdjustmentInfoviewerApplet",
						null, adjustmentKey);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Grid Object in OnClickInfoviewer_AdjustmentGrid()" );
			return result;
		}

		/// <summary>
		/// Reloads the bill, resets the dispute links and rebuilds the current tab so changes made
		/// in the popup show; it performs the same steps as DisputeInfoViewerPopupClose.
		/// </summary>
		public Result DisputeInfoViewerPopupClose_BillTab(params object[] p_objParams)
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			if(bill != null)
			{
				result += bill.LoadByKey();
				result += DisplayDisputeBillAndLineItemLink(bill);
				// Now that the dispute may have changed, refresh the grid
				if(result.IsSuccess == true)
				{
					String currentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
					result += LoadTabPage(currentTab);
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in DisputeInfoViewerPopupClose_BillTab()" );
			return result;
		}

		/// <summary>
		/// Summary-side close callback; it performs the same steps as the Bill tab variant.
		/// </summary>
		public Result DisputeInfoViewerPopupClose(params object[] p_objParams)
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			if(bill != null)
			{
				result += bill.LoadByKey();
				result += DisplayDisputeBillAndLineItemLink(bill);
				// Now that the dispute may have changed, refresh the grid
				if(result.IsSuccess == true)
				{
					String currentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
					result += LoadTabPage(currentTab);
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in DisputeInfoViewerPopupClose()" );
			return result;
		}

		/// <summary>
		/// For accounts on budget billing, asks the pending state rules what moving a line item to
		/// Disputed does. Disallow returns an Information result with the BBToDisputeDisallow text
		/// and opens nothing. Warning shows a Yes/No box whose Yes opens the dispute applet through
		/// OnConfirmBBtoDisputeBillWarning. Any other action opens the applet directly, as happens
		/// at once for accounts not on budget billing.
		/// </summary>
		public Result OnClickDisputeBill()
		{		
			Result result = Result.Success;

			IBill bill = CompList.GetByID("Bill") as IBill;
			if (bill != null)
			{
				//BB to Dispute logic (BR022068)
				if (bill.Account.OnBudgetBilling)
				{
					//must check the conversation preferences, might see a warning here
					ILineItemPendingStates pendingStateComp = ServerApplication.NewComponent<ILineItemPendingStates>();
					// Initial value only; the out parameter of the call replaces it.
					LineItemPendingStateAction newPendState = LineItemPendingStateAction.Allow;

					result += pendingStateComp.GetBudgetBillingPendingStateAction(LineItemPendingStatus.Disputed, out newPendState);
					if (result.IsSuccess)
					{
						//(BR022074) If the transition from BB to Dispute is disallowed, discontinue the operation
						if (newPendState == LineItemPendingStateAction.Disallow)
						{
							// Returns at once with an Information result; no dispute applet is
							// opened.
							return new Result(this, 0, ResultSeverity.Information, ServerApplication.Strings.LoadLocalString("BBToDisputeDisallow", this));
						}
						//(BR022073) If the transition from BB to Dispute is warned, add a warning message box
						else if (newPendState == LineItemPendingStateAction.Warning)
						{
							result += OpenMessageBox(ServerApplication.Strings.LoadLocalString("BBToDisputeWarning", this), CmdShowMessageBox.MessageBoxType.MsgboxYesNo, OnConfirmBBtoDisputeBillWarning, CmdShowMessageBox.MessageBoxButton.No);
						}
						else
						{
							result += CallChildApplet("Welririx.Billing.ManageDisputeApplet",
								new EventDelegate(OnDisputeBillPopupClose), bill.BillKey, (long)0, 0);
						}
					}
				}
				else
				{
					result += CallChildApplet("Welririx.Billing.ManageDisputeApplet",
						new EventDelegate(OnDisputeBillPopupClose), bill.BillKey, (long)0, 0);
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Null Bill Object in CompList in OnClickDisputeBill()");

			return result;
		}

		/// <summary>
		/// Opens the payment viewer for cell 0 of the first selected payment row; closing it
		/// refreshes through the Bill tab dispute callback.
		/// </summary>
		public Result OnClickTraceNumber()
		{
			Result result = Result.Success;
			GridState returnValue = GetControlValue(GetDecoratedName("grdPayments")) as GridState;
			if (returnValue != null)
			{
				int paymentKey = Converter.CastToInt(returnValue.SelectedRows[0].Cells[0].Value);
				result += CallChildApplet("Welririx.Billing.PaymentInfoviewerApplet",
					new EventDelegate ( DisputeInfoViewerPopupClose_BillTab ), paymentKey);
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Grid Object in OnClickDisputeInfoviewer_PaymentGrid()" );
			return result;
		}

		/// <summary>
		/// Same refresh as the dispute close callbacks, except that a failed bill reload stops
		/// there and adds FAILEDLoad.
		/// </summary>
		public Result OnLineItemInfoviewerClose(params object[] p_objParams)
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			if(bill != null)
			{
				result += bill.LoadByKey();
				if(result.IsSuccess)
				{
					result += DisplayDisputeBillAndLineItemLink(bill);
					// Now that the dispute may have changed, refresh the grid
					if(result.IsSuccess == true)
					{
						String currentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
						result += LoadTabPage(currentTab);
					}
				}
				else
					result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
						"Unable to load the Bill Object in OnLineItemInfoviewerClose()" );
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in OnLineItemInfoviewerClose()" );
			return result;
		}

		/// <summary>
		/// Refreshes only when the popup returns parameters; an empty or null array leaves the page
		/// as it is.
		/// </summary>
		public Result OnDisputeBillPopupClose(params object[] p_objParams)
		{
			Result result = Result.Success;

			// Fix for defects #8137 and #8138
			// Refresh only when the popup returns parameters
			if (p_objParams != null && p_objParams.Length > 0)
			{
				IBill bill = CompList.GetByID("Bill") as IBill;
				if (bill != null)
				{
					if (result.IsSuccess)
						result += bill.LoadByKey();

					if (result.IsSuccess)
						result += DisplayDisputeBillAndLineItemLink(bill);

					if(result.IsSuccess == true)
					{
						// The tab is rebuilt only when the account transaction collection is in
						// CompList. The literal "Summary" is the _SELECTEDTAB key, so this reads
						// the stored tab name.
						IAccountTransactionCollection accTrans = CompList.GetByID("AccountTransactionCollection") as IAccountTransactionCollection;
						if(accTrans != null)
						{
							String currenttab = Converter.CastToString(this.GetStateValue("Summary"));
							result += LoadTabPage(currenttab);
						}
					}
					else
						result += new Result(this, ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,
							"Unable to update the Bill Object in OnDisputeBillPopupClose()" );
				}
				else
					result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Null Bill Object in CompList in OnDisputeBillPopupClose()" );
			}
			return result;
		}

		/// <summary>
		/// Opens the line item viewer for the selected key of the line item grid. Without a
		/// selection nothing happens, and a missing grid state gives NOTFOUNDControl.
		/// </summary>
		public Result OnClickLineItemCode()
		{
			Result result = Result.Success;

			GridState lineItemValue = GetControlValueContaining(BillInfoViewerApplet._LINEITEMGRID) as GridState;

			if (lineItemValue != null)
			{
				if (lineItemValue.SelectedKey != null)
				{
					result += CallChildApplet(_LINEITEMINFOVIEWERApplet,
						new EventDelegate(OnLineItemCodePopupClosed), lineItemValue.SelectedKey);
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					"Unable to locate gridstate grdLineItem in OnClickLineItemCode()");
			return result;
		}
		
		/// <summary>
		/// Reloads the bill and refreshes the dispute links unless the account is Destroyed; unlike
		/// the other close callbacks it does not rebuild the current tab.
		/// </summary>
		public Result OnLineItemCodePopupClosed(params object[] Params)
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			if (bill != null)
			{
				result += bill.LoadByKey();
				if (result.IsSuccess)
				{
					if(bill.Account.Status != AccountStatus.Destroyed)
					{
						result += DisplayDisputeBillAndLineItemLink(bill);
					}
				}
				else
					result += new Result(this, ResultCodesApplet.FAILEDLoad,ResultSeverity.Error,
						"Unable to load bill in OnLineItemCodePopupClosed()" );
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null component bill in OnLineItemCodePopupClosed()" );
			return result;
		}

		/// <summary>
		/// Same budget billing rule as OnClickDisputeBill, but it opens the dispute line items
		/// applet and its warning box answers to OnConfirmBBtoDisputeWarning.
		/// </summary>
		public Result OnClickDisputeLineItems()
		{		
			Result result = Result.Success;

			IBill bill = CompList.GetByID("Bill") as IBill;
			if (bill != null)
			{
				//BB to Dispute logic (BR022068)
				if (bill.Account.OnBudgetBilling)
				{
					//must check the conversation preferences, might see a warning here
					ILineItemPendingStates pendingStateComp = ServerApplication.NewComponent<ILineItemPendingStates>();
					LineItemPendingStateAction newPendState = LineItemPendingStateAction.Allow;

					result += pendingStateComp.GetBudgetBillingPendingStateAction(LineItemPendingStatus.Disputed, out newPendState);
					if (result.IsSuccess)
					{
						//(BR022074) If the transition from BB to Dispute is disallowed, discontinue the operation
						if (newPendState == LineItemPendingStateAction.Disallow)
						{
							return new Result(this, 0, ResultSeverity.Information, ServerApplication.Strings.LoadLocalString("BBToDisputeDisallow", this));
						}
						//(BR022073) If the transition from BB to Dispute is warned, add a warning message box
						else if (newPendState == LineItemPendingStateAction.Warning)
						{
							result += OpenMessageBox(ServerApplication.Strings.LoadLocalString("BBToDisputeWarning", this), CmdShowMessageBox.MessageBoxType.MsgboxYesNo, OnConfirmBBtoDisputeWarning, CmdShowMessageBox.MessageBoxButton.No);
						}
						else
						{
							result += CallChildApplet("Welririx.Billing.DisputeLineItemsApplet",
								new EventDelegate(OnDisputeLineItemPopupClose), bill.BillKey, (long)0, 0);
						}
					}
				}
				else
				{
					result += CallChildApplet("Welririx.Billing.DisputeLineItemsApplet",
						new EventDelegate(OnDisputeLineItemPopupClose), bill.BillKey, (long)0, 0);
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in OnClickDisputeLineItems()" );
			return result;
		}

		/// <summary>
		/// "Yes" in the budget billing warning box opens the dispute applet that the warning held
		/// back; any other answer does nothing.
		/// </summary>
		public Result OnConfirmBBtoDisputeBillWarning(params object[] p_objInput)
		{
			Result result = Result.Success;
			if (p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				IBill bill = CompList.GetByID("Bill") as IBill;
				result += CallChildApplet("Welririx.Billing.ManageDisputeApplet",
					new EventDelegate(OnDisputeBillPopupClose), bill.BillKey, (long)0, 0);
			}
			return result;
		}

		/// <summary>
		/// "Yes" opens the dispute line items applet held back by the warning.
		/// </summary>
		public Result OnConfirmBBtoDisputeWarning(params object[] p_objInput)
		{
			Result result = Result.Success;
			if(p_objInput[0] != null && Converter.CastToString(p_objInput[0]).Equals("Yes"))
			{
				IBill bill = CompList.GetByID("Bill") as IBill;
				result += CallChildApplet("Welririx.Billing.DisputeLineItemsApplet", new EventDelegate(OnDisputeLineItemPopupClose), bill.BillKey,(long)0,0);
			}
			return result;
		}

		/// <summary>
		/// Reloads the bill, resets the dispute links and rebuilds the current tab after line items
		/// were disputed.
		/// </summary>
		public Result OnDisputeLineItemPopupClose(params object[] p_objParams)
		{
			Result result = Result.Success;
			IBill bill = CompList.GetByID("Bill") as IBill;
			if(bill != null)
			{
				result += bill.LoadByKey();
				result += DisplayDisputeBillAndLineItemLink(bill);
				// Now that the dispute may have changed, refresh the grid
				if(result.IsSuccess == true)
				{
					String currentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
					result += LoadTabPage(currentTab);
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null Bill Object in CompList in OnDisputeLineItemPopupClose()" );
			return result;
		}

		/// <summary>
		/// Passes the bill component itself, not its key, to the write-off applet.
		/// </summary>
		public Result OnClickWriteOff()
		{
			Result result = Result.Success;

			IBill bill = CompList.GetByID("Bill") as IBill;
			if (bill != null)
			{
				result += CallChildApplet(_WRITEOFF_Moniker,
					new EventDelegate ( OnWriteOffPopupClose ),
					bill);
			}
			return result;
		}

		public Result OnWriteOffPopupClose(params object[] p_objKeys)
		{
			Result result = Result.Success;

			// With params, a call with no arguments still passes an empty array, so only an
			// explicit null skips the refresh.
			if (p_objKeys != null)
				result += RefreshAll();

			return result;
		}
		#endregion
		#region Helper Methods

		/// <summary>
		/// Builds the Summary tab: fills the pane, disables Edit and Save, stores the tab, reloads
		/// the bill, writes the total into ebBillAmount and renders the status section from the
		/// account transactions.
		/// </summary>
		private Result FillSummary()
		{
			Result result = Result.Success;

			// No "/" is added here; the control constant supplies its own leading slash.
			result += base.FillTab(_TABCONTROL, _SUMMARYTABPage, PagePath + _BILLINFOVIEWER_Summary_ASCX);
			if (result.IsSuccess)
			{
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,true));
				result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONSAVE,true));
				this.SaveStateValue(_SELECTEDTAB,_TABSUMMARYPAGE);
				// Load the components
				IBill objBill = CompList.GetByID("Bill") as IBill;
				if (objBill != null)
				{
					result += objBill.LoadByKey();
					result += SetBillProperties( objBill, _TABSUMMARYPAGE );
					if (result.IsSuccess)
					{
						IAccountTransactionCollection accountTrans =  CompList.GetByID(
							BillInfoViewerApplet._ACCOUNTTRANSACTIONS) as IAccountTransactionCollection;

						if (accountTrans != null)
						{
							result += RenderStatusSection(objBill,accountTrans);
						}
						else
							result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
								"Null AccountTransactions Object in CompList in OnClickSummaryTab()" );
					}
				}
				else
					result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Null Bill Object in CompList in OnClickSummaryTab()" );
			}
			return result;
		}

		/// <summary>
		/// Rebuilds the header from a fresh load and then the stored tab; used after actions that
		/// change the bill, such as reversal, adjustment, penalties and write-off.
		/// </summary>
		private Result RefreshAll()
		{
			Result result = Result.Success;

			// RenderPage reloads the bill, so the tab rebuilt after it sees the new data.
			result += RenderPage();
			if (result.IsSuccess == true)
			{
				// Refresh the associated tabs
				String currentTab = Converter.CastToString(this.GetStateValue(_SELECTEDTAB));
				result += LoadTabPage(currentTab);
			}
			return result;
		}

		/// <summary>
		/// LoadBill with "Summary" reloads the bill from the state key and also reloads the
		/// transaction collections. The bill-to block and the action links follow, each only after
		/// the previous step succeeded.
		/// </summary>
		private Result RenderPage()
		{
			Result result					= Result.Success;
			IBill objBill = CompList.GetByID( BillInfoViewerApplet._BILL ) as IBill;
            if (objBill != null)
            {
                result += LoadBill(objBill, "Summary");
                if (result.IsSuccess)
                {
                    // Load account information
                    result += SetBillAccountInformation(objBill);
                    if (result.IsSuccess)
                    {
                        result += SetActionLinksVisibility(objBill);
                    }
                }
            }
			else
				result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Null Bill Object in CompList in RenderPage()" );

			return result;
		}

		/// <summary>
		/// Wraps the bill's Clear so LoadBill drops the previous bill's values before setting a new
		/// key.
		/// </summary>
		private Result ClearBill( IBill p_bill )
		{
			Result result = Result.Success;

			result += p_bill.Clear();

			return result;
		}

		/// <summary>
		/// Adds a sub-column bind to each line item grid so that every line item row shows its
		/// transactions. The account grid binds AccountTransactions and the deposit grid binds
		/// DepositTransactions, each with number, date, employee, designator, type and a
		/// two-decimal currency amount. New column objects are created on each call.
		/// </summary>
		private Result DisplayLineItemChildGrid()
		{
			Result result = Result.Success;
			
			// Populate the gridcolumnbind to display the lineitems associated with the transaction
			Welririx.UI.Web.Controls.Grid objUIgridLineItem = (Welririx.UI.Web.Controls.Grid) FindControl( BillInfoViewerApplet._LINEITEMGRID );
			if( objUIgridLineItem != null )
			{
				Welririx.UI.Web.Controls.GridSubColumnBind gridColLineItemBind = new Welririx.UI.Web.Controls.GridSubColumnBind();
				objUIgridLineItem.Columns.Add( gridColLineItemBind );
				gridColLineItemBind.Bind = "AccountTransactions";

				Welririx.UI.Web.Controls.GridColumn gridColTransNo = new Welririx.UI.Web.Controls.GridColumn("gcTransNo", "Transaction #", "TransactionNumber");
				gridColTransNo.ToolTip = "Transaction Number";
				gridColTransNo.Width = Unit.Parse( "80px" );
				gridColLineItemBind.Columns.Add( gridColTransNo );

				Welririx.UI.Web.Controls.GridColumn gridColTranDate = new Welririx.UI.Web.Controls.GridColumn("gcTranDate", "Date", "TransactionDateTime");
				gridColTranDate.ToolTip = "Transaction Date";
				gridColTranDate.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.Date;
				gridColTranDate.Width = Unit.Parse( "80px" );
				gridColLineItemBind.Columns.Add( gridColTranDate );
				
				// The field expression puts the transaction employee's first and last names side
				// by side in one column.
				Welririx.UI.Web.Controls.GridColumn gridColEmployee = new Welririx.UI.Web.Controls.GridColumn("gcEmployeeID", "Employee", "[TransactionBy.Contact.Identity.FirstName] [TransactionBy.Contact.Identity.LastName]");
				gridColEmployee.ToolTip = "Employee Name";
				gridColEmployee.Width = Unit.Parse("150px");
				gridColLineItemBind.Columns.Add(gridColEmployee);

				Welririx.UI.Web.Controls.GridColumn gridColTranDesignator = new Welririx.UI.Web.Controls.GridColumn(
					"gcDesignation","Designation","TransactionDesignatorInString");
				gridColTranDesignator.ToolTip = "Transaction Designator";
				gridColTranDesignator.Width = Unit.Parse("80px");
				gridColLineItemBind.Columns.Add(gridColTranDesignator);

				Welririx.UI.Web.Controls.GridColumn gridColTranType = new Welririx.UI.Web.Controls.GridColumn(
					"gcTranType","Type","TransactionTypeInString");
				gridColTranType.ToolTip = "Transaction Type";
				gridColTranType.Width = Unit.Parse("80px");
				gridColLineItemBind.Columns.Add(gridColTranType);

				Welririx.UI.Web.Controls.GridColumn gridCollLineItemAmount = new Welririx.UI.Web.Controls.GridColumn("gcAmount", "Amount", "Amount");
				gridCollLineItemAmount.ToolTip = "Transaction Amount";
				gridCollLineItemAmount.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.Currency;
				gridCollLineItemAmount.DecimalPlaces = 2;
				gridCollLineItemAmount.Width = Unit.Parse("100px");
				gridColLineItemBind.Columns.Add(gridCollLineItemAmount);
			}
			// Deposit LineItem Grid Population
			Grid objDepositUIGrid = FindControl("grdDeptLineItem") as Grid;
			if( objDepositUIGrid != null )
			{
				GridSubColumnBind gridColDeptLineItemBind = new GridSubColumnBind();
				objDepositUIGrid.Columns.Add( gridColDeptLineItemBind );
				gridColDeptLineItemBind.Bind = "DepositTransactions";

                // Fix for defect# 010791
				GridColumn gridColumnTranNo = new GridColumn("gcTransNo1", "Transaction #", "DepositTransactionNumber");
				gridColumnTranNo.Width = Unit.Parse( "80px" );
				gridColumnTranNo.ToolTip = "Transaction Number";
				gridColDeptLineItemBind.Columns.Add( gridColumnTranNo );

				GridColumn gridCollTranDate = new GridColumn(
					"gcTranDate","Date","TransactionDateTime");
				gridCollTranDate.ToolTip = "Transaction Date";
				gridCollTranDate.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.Date;
				gridCollTranDate.Width = Unit.Parse("80px");
				gridColDeptLineItemBind.Columns.Add(gridCollTranDate);
				
				GridColumn gridCollEmp = new GridColumn(
					"gcEmployeeID","Employee","[TransactionBy.Contact.Identity.FirstName] [TransactionBy.Contact.Identity.LastName]");
				gridCollEmp.ToolTip = "Employee Name";
				gridCollEmp.Width = Unit.Parse("80px");
				gridColDeptLineItemBind.Columns.Add(gridCollEmp);

				GridColumn gridCollTranDesig = new GridColumn(
					"gcTranDes","Designation","TransactionDesignatorInString");
				gridCollTranDesig.ToolTip = "Transaction Designator";
				gridCollTranDesig.Width = Unit.Parse("80px");
				gridColDeptLineItemBind.Columns.Add(gridCollTranDesig);

				GridColumn gridCollTransType = new GridColumn(
					"gcTranType","Type","TransactionTypeInString");
				gridCollTransType.ToolTip = "Transaction Type";
				gridCollTransType.Width = Unit.Parse("80px");
				gridColDeptLineItemBind.Columns.Add(gridCollTransType);
				GridColumn gridCollAmount = new GridColumn(
					"gcAmount","Amount","TransactionAmount");
				gridCollAmount.ToolTip = "Transaction Amount";
				gridCollAmount.Format = Welririx.UI.Web.Controls.EditBox.TextFormats.Currency;
				gridCollAmount.DecimalPlaces = 2;
				gridCollAmount.Width = Unit.Parse("100px");
				gridColDeptLineItemBind.Columns.Add(gridCollAmount);
			}
			

			return result;
		}


		/// <summary>
		/// Loads the bill by the key in the state and the account and deposit transactions of the bill
		/// </summary>
		/// <param name="p_objBill">The Bill object to be loaded</param>
		/// <param name="p_sCurrentTab">The currently selected tab</param>
		/// <returns>Result. object</returns>
		private Result LoadBill(IBill p_objBill,String p_sCurrentTab)
		{
			Result result = Result.Success;
			ArrayList arrLIKey = new ArrayList();
			ArrayList arrUWSLIKey = new ArrayList();

			// Clears the passed component before setting the key, so values of the previously
			// shown bill do not remain.
			result += ClearBill( p_objBill );
			if (result.IsSuccess)
			{
				// Get the Bill key from the State
				Object objKey = this.GetStateValue(_BILLKEY);
				// With no key in state the bill stays cleared and FAILEDLoad is added.
				if (objKey != null)
				{
					p_objBill.BillKey = Converter.CastToInt(objKey);
					// Finally Load the bill with the object by State Key
					result += p_objBill.LoadByKey();
					if (result.IsSuccess)
					{
						// Get the account and deposit line item keys
						result += GetLineItems(p_objBill,out arrLIKey,out arrUWSLIKey);
						if (result.IsSuccess)
						{
							// Get the Dispute associated with the bill, if any and associate the dispute with
							// bill component
							result += DisplayDisputeBillAndLineItemLink(p_objBill);
						}
					}
				}
				else
					result += new Result( this, BillInfoViewerApplet.ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
						"Unable to load Bill object in LoadBill().");
			}


			// Transactions are reloaded only for the Summary and Bill tabs, whose renderers read
			// them. This check runs whatever the load outcome, using whatever key lists were
			// filled.
			if (p_sCurrentTab.Equals(_TABSUMMARYPAGE) || p_sCurrentTab.Equals(_TABBILLPAGE) )
			{
				result += GetBillPaymentBalances(p_objBill,arrLIKey,arrUWSLIKey);
			}


			return result;
		}

		/// <summary>
		/// Replays the click handler of the named tab so the same view is rebuilt, then sets the
		/// bill-to block again. An empty or unknown name matches no case. If the tab handler
		/// failed, a further FAILEDLoad result is added.
		/// </summary>
		private Result LoadTabPage( String p_sCurrentTab)
		{
			Result result = Result.Success;

			switch(p_sCurrentTab)
			{
				case _TABSUMMARYPAGE:
				{
					result += OnClickSummaryTab();
					break;
				}
				case _TABBILLPAGE:
				{
					result += OnClickBillTab();
					break;
				}
				case _TABBILLPRINTAGE:
				{
					result += OnClickBillPrintTab();
					break;
				}
				case _TABLINEITEMPAGE:
				{
					result += OnClickLineItemTab();
					break;
				}
			}

            // Set the bill account information only if the result is a success
            if( result.IsSuccess )
            {
                IBill objBill = CompList.GetByID(_BILL) as IBill;

                if( objBill != null )
                {
                    result += SetBillAccountInformation(objBill);
                }
            }
            else
            {
                result += new Result( this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
                    "Null Bill Object in CompList in LoadTabPage()." );
            }
			return result;
		}

        /// <summary>
        /// Method fills the adjustment grid with adjustments from account transactions
        /// </summary>
        /// <param name="p_arrAdjustmentKey"></param>
        /// <param name="p_arrDepositAdjustmentKey"></param>
        /// <returns></returns>
        private Result PopulateAdjustmentGrid(ArrayList p_arrAdjustmentKey, ArrayList p_arrDepositAdjustmentKey)
        {
            Result result = Result.Success;
            IAdjustmentCollection accountAdjustments = NewComponent(_ADJUSTMENTS_Moniker, CurrentUser) as IAdjustmentCollection;
            System.Data.DataTable dTableAdjustment = new DataTable();

            if (accountAdjustments != null)
            {
                // Returns a new table of adjustment rows; when it has rows, the line item
                // transaction amounts are added to each row's gcAppliedAdjustmentAmount.
                result += accountAdjustments.LoadAdjustmentDetails(p_arrAdjustmentKey, out dTableAdjustment);
                if (result.IsSuccess)
                {
                    if (dTableAdjustment.Rows.Count > 0)
                    {
                        result += GetAppliedAmountAgainstAdjustment(dTableAdjustment);
                    }
                }
                else
                {
                    result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error, "LoadAdjustmentInformations method has failed in PopulateAdjustmentGrid()");
                }
            }
            else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null Adjustment Object in PopulateAdjustmentGrid()");

            if (result.IsSuccess)
            {
                // Deposit adjustment rows go into the same table, passed by ref, so one grid shows
                // both kinds.
                result += LoadDepositAdjustments(p_arrDepositAdjustmentKey, ref dTableAdjustment);
            }

            if (result.IsSuccess && dTableAdjustment.Rows.Count > 0)
            {
                Grid objUIgrdAdjustments = (Grid)this.FindControl("grdAdjustment");
                if (objUIgrdAdjustments != null)
                {
                    // Rows whose applied amount is zero or below are deleted and the deletions
                    // committed before binding. For example, a row at 25.00 stays and a row at 0
                    // is removed.
                    DataRow[] deleteRows = dTableAdjustment.Select("gcAppliedAdjustmentAmount <= 0");

                    foreach (DataRow row in deleteRows)
                        row.Delete();

                    dTableAdjustment.AcceptChanges();
                    objUIgrdAdjustments.AddData(dTableAdjustment);
                }
                else
                    result += new Result(this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
                        "grdAdjustments Not found in PopulateAdjustmentGrid()");
            }
            return result;
        }

		/// <summary>
		/// Method fills the payment grid with payments from account transactions
		/// </summary>
		/// <param name="p_arrPayKey"></param>
		/// <returns></returns>
		private Result PopulatePaymentGrid(IAccountTransactionCollection p_objAccountTransactions,
			IDepositTransactionCollection p_objDepositTransactions,ArrayList p_arrPayKey)
		{
			Result result = Result.Success;
			IPayment objPayment = NewComponent(_PAYMENT_Moniker, CurrentUser) as IPayment;
			if (objPayment !=null)
			{
				DataTable dtPayments = new DataTable();
				// Loads one row per payment key; applied amounts are then summed from both
				// transaction collections before the grid is filled.
				result +=objPayment.LoadPaymentDetails(p_arrPayKey, out dtPayments);
				if (result.IsSuccess)
				{
					if (dtPayments.Rows.Count > 0 )
					{
						result += GetAppliedAmountAgainstPayment(p_objAccountTransactions,p_objDepositTransactions, dtPayments);
						if (result.IsSuccess)
						{
							Grid objUIgrdPayments = (Grid)FindControl("grdPayments");
							if( objUIgrdPayments != null )
								objUIgrdPayments.AddData( dtPayments );
							else
								result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
									"grdPayments Not found in PopulatePaymentGrid()");
						}
						else
						{
							result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
								"GetAppliedAmount method has failed in PopulatePaymentGrid()");
						}
					}
				}
				else
				{
					result += new Result(this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
						"LoadPaymentInformations method has failed in PopulatePaymentGrid()");
				}
			}
			else
				result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Null Payment Object in PopulatePaymentGrid()" );
			return result;
		}

		/// <summary>
		/// Adds payment lines to the Summary status. For paid bills attached to a direct debit run
		/// (key above 1), it adds one line per direct debit payment with a clickable batch-trace
		/// label. It then lists reversed payments through RenderReversePaymentInformation, reusing
		/// the same payment collection after Clear.
		/// </summary>
		private Result RenderPaymentInformation( IBill p_objBill, IAccountTransactionCollection p_objAccountTransactions,
			DynamicGUI p_objDynamicGui )
		{
			Result result = Result.Success;
			ArrayList arrPayKey = new ArrayList();

			// Get the Pay keys from the AccountTransactions collection
			result += GetBillPayKey(p_objAccountTransactions,out arrPayKey);
			//Load the payment detail
			if (result.IsSuccess && arrPayKey.Count > 0)
			{
				IPaymentCollection objPayments = NewComponent(_PAYMENTS_Moniker, CurrentUser) as IPaymentCollection;
				if (objPayments != null)
				{
					// If there is a Direct Debit Run Attached, Get the Object and relevant info
					if (p_objBill.IsPaid && p_objBill.DirectDebitRun != null)
					{
						if (p_objBill.DirectDebitRun.DirectDebitRunKey > 1)
						{
							result += objPayments.LoadPaymentDetails( arrPayKey, "DIRECT DEBIT" );
							if (result.IsSuccess)
							{
								// The counter is incremented before use, so IDs are numbered from
								// NullDefault.IntDefault plus one and each payment gets its own
								// template and label IDs.
								int iloop = NullDefault.IntDefault;
								foreach (IPayment objPayment in objPayments)
								{
									iloop++;
									p_objDynamicGui.SetToDefaultParent();

									// Five placeholders, one for each of the five labels added
									// below.
									result += p_objDynamicGui.AddTextTemplate("ttDirectDebitRun"+iloop,"{0}{1}{2}{3}{4}",400,true);
									p_objDynamicGui.SetParent("ttDirectDebitRun"+iloop);

									result += p_objDynamicGui.AddLabel("lblDirectDebitRun"+iloop,"Direct Debit Payment ");
									result += p_objDynamicGui.AddLabel("lblDirectDebitRunSpace1"+iloop,
										"&nbsp;",NullDefault.StringDefault,true);
									// Text is batch number, hyphen and trace number, the form
									// OnClickBatchTraceNumber splits when the label is clicked.
									result += p_objDynamicGui.AddLabel("lblDirectDebitRunBatch"+iloop,
										objPayment.PaymentBatch.Number + "-" + objPayment.TraceNumber,
										"OnClickBatchTraceNumber",true);
									result += p_objDynamicGui.AddLabel("lblDirectDebitRunSpace2"+iloop,
										"&nbsp;",NullDefault.StringDefault,true);
									result += p_objDynamicGui.AddLabel("lblDirectDebitRunPaidDate"+iloop," applied on "
										+ objPayment.PaymentBatch.PostedDateTime.ToShortDateString());
								}

								p_objDynamicGui.SetToDefaultParent();
							}
							else
								result += new Result(this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
									"Load Failed on PaymentCollection Object in RenderPaymentInformation()" );
						}
					}
					// Clear the comp col else it can lead to unpredictable results
					result += objPayments.Clear();

					// Render Reverse Payment Section
					if (result.IsSuccess)
					{
						result += RenderReversePaymentInformation( objPayments, p_objAccountTransactions,
							arrPayKey, p_objDynamicGui );
					}
				}
				else
					result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						"Null PaymentCollection Object in RenderPaymentInformation()" );
			}
			return result;
		}

		/// <summary>
		/// Writes due and delinquent date lines for a section. A date on or before today on an
		/// unpaid bill becomes a text line: "Due Today", "Due Tomorrow", or "Past Due since" a day
		/// name or date. Otherwise the Status section of an unpaid bill gets an editable date box
		/// in the gaDueDate area, and Edit is enabled. Every other case, including paid bills, gets
		/// a plain "Due" line.
		/// </summary>
		private Result RenderDueDelinquentDate( IBill p_objBill, DynamicGUI p_objDynamicGui , string sSection, GroupArea gaDueDate )
		{
			Result result = Result.Success;
			// Passed as the tab order value of the edit boxes; it is incremented after the due
			// box, so the delinquent box gets the next value.
			int iFirstOne = 0;
			// Render the Due and Delinquent Date
			if ( p_objBill.DueDate != NullDefault.DateTimeDefault  )
			{
				// Display the text template which says Past Due Since Today or this Date
				if( p_objBill.DueDate <= ServerApplication.GetDateToday() && ! p_objBill.IsPaid)
				{
					string sResultDate = GetDayDifference(p_objBill.DueDate);
					if( sResultDate != NullDefault.StringDefault )
					{
						result += p_objDynamicGui.AddTextTemplate("ttDueDate" + sSection,"{0}",250,true);
						p_objDynamicGui.SetParent("ttDueDate" + sSection) ;
						// If date difference is tomorrow or today, dont show Past Due Since prefix
						if (sResultDate.Equals("Tomorrow") || sResultDate.Equals("Today"))
						{
							result += p_objDynamicGui.AddLabel(
								"lblDueDate1" + sSection, "Due " + sResultDate, NullDefault.StringDefault, true);
						}
						else
						{
							result += p_objDynamicGui.AddLabel(
								"lblDueDate1" + sSection, "Past Due since " + sResultDate, NullDefault.StringDefault, true);
						}
						p_objDynamicGui.SetParent("gaStatusInSummaryTab");
					}
				}
				else
				{
					if (sSection.Equals("Status") && ! p_objBill.IsPaid)
					{
						// A separate DynamicGUI over gaDueDate places the box in that group area
						// instead of under the section's parent.
						DynamicGUI DueDateDynGui = new DynamicGUI( gaDueDate );

						result += DueDateDynGui.AddTextTemplate("lblDueDate" + sSection,"{0}",100,true) ;
						DueDateDynGui.SetParent("lblDueDate" + sSection ) ;

						result += DueDateDynGui.AddLabel("lblDueDate1" + sSection, "Due", NullDefault.StringDefault, true) ;

						DueDateDynGui.SetParent("gaDueDate") ;
						// The box is bound to Bill.DueDate and starts disabled; OnClickEdit
						// enables it and OnClickSave disables it again.
						result += DueDateDynGui.AddEditBox("ebDueDate" + sSection,
							p_objBill.DueDate.ToShortDateString(), false,
							10,	 NullDefault.StringDefault, "Bill.DueDate", EditBox.TextFormats.Date, true,
							false, 90, NullDefault.StringDefault, NullDefault.StringDefault,
							NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault,
							"Due Date",
							NullDefault.IntDefault,
							false, 0, EditableGui.TabStop, iFirstOne);

						iFirstOne++;
						result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,false));
					}
					else
					{
						result += p_objDynamicGui.AddTextTemplate("lblDueDate" + sSection,"{0}",500,true);
						p_objDynamicGui.SetParent("lblDueDate" + sSection) ;

						result += p_objDynamicGui.AddLabel("lblDueDate1" + sSection,"Due " +
							p_objBill.DueDate.ToShortDateString(), NullDefault.StringDefault, true);

						p_objDynamicGui.SetParent("gaDueDate") ;
					}
				}
			}

			// Delinquent Date
			if ( p_objBill.DelinquentDate != NullDefault.DateTimeDefault )
			{
				// Only the day parts are compared, so a delinquent date on the same day as the due
				// date is not shown.
				if (p_objBill.DelinquentDate.Date != p_objBill.DueDate.Date )
				{
					if( p_objBill.DelinquentDate <= ServerApplication.GetDateToday() && ! p_objBill.IsPaid  )
					{
						string sResultDate1 = GetDayDifference(p_objBill.DelinquentDate);
						if( sResultDate1 != NullDefault.StringDefault )
						{
							result += p_objDynamicGui.AddTextTemplate("ttDelinquentDate" + sSection,"{0}",250,true);
							p_objDynamicGui.SetParent("ttDelinquentDate" + sSection) ;

							if (sResultDate1.Equals("Tomorrow") || sResultDate1.Equals("Today"))
							{
								result += p_objDynamicGui.AddLabel(
									"lblDelinquentDate1" + sSection, "Delinquent " + sResultDate1, NullDefault.StringDefault, true);
							}
							else
							{
								result += p_objDynamicGui.AddLabel(
									"lblDelinquentDate1" + sSection, "Delinquent since " + sResultDate1, NullDefault.StringDefault, true);	
							}

							p_objDynamicGui.SetParent("gaStatusInSummaryTab");
						}
					}
					else
					{
						if (sSection.Equals("Status") && ! p_objBill.IsPaid)
						{
							DynamicGUI DueDateDynGui = new DynamicGUI( gaDueDate );

							result += DueDateDynGui.AddTextTemplate("lblDelinquentDate" + sSection,"{0}",100,true) ;
							DueDateDynGui.SetParent("lblDelinquentDate" + sSection) ;

							result += DueDateDynGui.AddLabel("lblDelinquentDate1" + sSection,"Delinquent", NullDefault.StringDefault, true) ;

							DueDateDynGui.SetParent("gaDueDate") ;
							// The delinquent box is bound to Bill.DelinquentDate and follows the
							// same enable rules as the due box.
							result += DueDateDynGui.AddEditBox("ebDelinquentDate" + sSection,
								p_objBill.DelinquentDate.ToShortDateString(), false,
								10,	 NullDefault.StringDefault, "Bill.DelinquentDate", EditBox.TextFormats.Date, true,
								false, 100, NullDefault.StringDefault, NullDefault.StringDefault,
								NullDefault.StringDefault, NullDefault.StringDefault, NullDefault.StringDefault,
								"Delinquent Date",
								NullDefault.IntDefault,
								false, 0, EditableGui.TabStop, iFirstOne);

							result += Page.AddCommand(new CmdSetInternalButtonDisabled(_BUTTONEDIT,false));
						}
						else
						{
							result += p_objDynamicGui.AddTextTemplate("lblDelinquentDate" + sSection,"{0}",500,true);
							p_objDynamicGui.SetParent("lblDelinquentDate" + sSection) ;

							result += p_objDynamicGui.AddLabel("lblDelinquentDate1" + sSection,"Delinquent " +
								p_objBill.DelinquentDate.ToShortDateString(), NullDefault.StringDefault, true);

							p_objDynamicGui.SetParent("gaDueDate") ;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reloads the collection with the given payments' "REVERS" details and adds each payment's
		/// account transaction amounts to its TransactionAmount. A reversal line is written for
		/// every payment whose total stays positive. For example, 100.00 with transactions summing
		/// to -40.00 is shown as 60.00.
		/// </summary>
		private Result RenderReversePaymentInformation(IPaymentCollection p_objPayments,
			IAccountTransactionCollection p_objAccountTransactions,
			ArrayList p_arrPayKey, DynamicGUI p_objDynamicGui )
		{
			Result result = Result.Success;
			string sResult = string.Empty;

			result += p_objPayments.LoadPaymentDetails(p_arrPayKey, "REVERS");
			if (result.IsSuccess)
			{
				result += GetReversedAmount(p_objAccountTransactions,p_objPayments);
				if (result.IsSuccess)
				{
					foreach (IPayment objPayment in p_objPayments)
					{
						// If applied amount is greater than 0;
						// If reversed payment 
						if (objPayment.TransactionAmount > 0)
						{
							sResult = "A payment of " + objPayment.TransactionAmount.ToString("c") +
								" was made on " +
								objPayment.ResolvedDateTime.ToShortDateString()
								+ ", but was revesed due to "
								+ objPayment.Resolution.Code;

							result += p_objDynamicGui.AddTextTemplate("ttReverseAmount","{0}",250,true);
							p_objDynamicGui.SetParent("ttReverseAmount") ;
							result += p_objDynamicGui.AddLabel("lblReverseAmount1", sResult, NullDefault.StringDefault, true) ;

							p_objDynamicGui.SetParent("gaStatusInSummaryTab");
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds the Summary status group in this order: estimated; one of reversed, paid or
		/// unpaid; final; arrangement; collections and write-offs; lien; dispute amount; scheduled
		/// direct debit; payment lines; billing period; amount due with discount or deferred
		/// penalty note; extract date; due and delinquent dates; dispute text. The blocks guarded
		/// by IsSuccess are skipped once a step fails.
		/// </summary>
		private Result RenderStatusSection(IBill p_bill,IAccountTransactionCollection p_accountTransactions)
		{
			Result result = Result.Success;

			GroupArea statusInSummaryTab = (GroupArea) FindControl("gaStatusInSummaryTab");
			if( statusInSummaryTab != null )
			{
				DynamicGUI dynamicGui = new DynamicGUI( statusInSummaryTab );
				if (dynamicGui != null)
				{
					//First collect all the strings and then make a function call so as to print them.
					string sTextMsg;
					if ( p_bill.IsEstimated )
					{
						sTextMsg ="Based on estimates";
						result += AddBillTextTemplate
							(dynamicGui,"ttEstimated","lblEstimated","lblEstimated1",
							"",sTextMsg, "gaStatusInSummaryTab");
					}

					string sStatusMsg;
					if (p_bill.IsReversed)
					{
						sStatusMsg = "Bill was Reversed";
						result += AddBillTextTemplate
							(dynamicGui,"ttReversed","lblReversed","lblReversed1",
							"",sStatusMsg, "gaStatusInSummaryTab");
					}
					else if (p_bill.IsPaid )
					{
						// A paid bill without a paid date gets no paid line at all.
						if (p_bill.PaidDateTime != NullDefault.DateTimeDefault)
						{
							// GetDayDifference gives Today, Tomorrow, Yesterday or the short date,
							// which is used in "Paid as of"; only the default string leads to
							// "Fully Paid".
							string sAppliedDate = GetDayDifference(p_bill.PaidDateTime);
							string sAmountMsg1 = NullDefault.StringDefault;
							if (sAppliedDate != NullDefault.StringDefault)
							{
								sAmountMsg1 = "Paid as of " + sAppliedDate;
							}
							else
							{
								sAmountMsg1 = "Fully Paid";
							}

							result += AddBillTextTemplate
								(dynamicGui,"ttFullyPaid","lblFullyPaid","lblFullyPaid1",
								"",
								sAmountMsg1, "gaStatusInSummaryTab");
						}
					}
					else
					{
						result += AddBillTextTemplate
							(dynamicGui,"ttUnpaid","lblUnpaid","lblUnpaid1",
							"","Unpaid Amount of " + p_bill.Unpaid.ToString("C") + " as of Today",
							"gaStatusInSummaryTab");
					}

					dynamicGui.SetParent("gaStatusInSummaryTab");

					if (p_bill.IsFinalBill)
					{
						result += AddBillTextTemplate
							(dynamicGui,"ttFinalBill","lblFinalBill","lblFinalBill1","",
							"Final Bill", "gaStatusInSummaryTab");
					}

					// The arrangement line shows for any positive arrangement payment amount.
					if (p_bill.ArrangementPaymentAmount > 0)
					{
						result +=  AddBillTextTemplate
							(dynamicGui,"ttArrangeAmount","lblArrangeAmount","lblArrangeAmount1","",
							"In Arrangement", "gaStatusInSummaryTab");
					}

					// Collections and Lien must be above 1, and their balances must differ from
					// the default decimal, for their lines to show.
					if (p_bill.Collections > 1 && p_bill.CollectionsBalance != NullDefault.DecimalDefault)
					{
						result += AddBillTextTemplate
							(dynamicGui,"ttCollectionKey","lblCollectionKey","lblCollectionKey1","",
							"In Collections for " + p_bill.CollectionsBalance.ToString("C"), "gaStatusInSummaryTab");
						// The same collections balance is shown a second time as the write-off
						// total, after an "OR" separator line.
						result += dynamicGui.AddLabel(
							"lblOr", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;- OR -", NullDefault.StringDefault, true);
						result += dynamicGui.AddLabel(
							"lblWriteOffs", "&nbsp;&nbsp;&nbsp;&nbsp;&nbsp;Bill has write-offs totaling "
							+ p_bill.CollectionsBalance.ToString("C"), NullDefault.StringDefault, true);
					}
					if (p_bill.Lien > 1 && p_bill.LienAmount != NullDefault.DecimalDefault)
					{
						result +=  AddBillTextTemplate
							(dynamicGui, "ttLienAmount", "lblLienAmount", "lblLienAmount1", "",
							"In Lien for " + p_bill.LienAmount.ToString("C"), "gaStatusInSummaryTab");
					}

					if (p_bill.DisputeAmount != NullDefault.DecimalDefault)
					{
						result +=  AddBillTextTemplate
							(dynamicGui, "ttDisputeAmt", "lblDisputeAmt", "lblDisputeAmt1", "",
							"In Dispute for " + p_bill.DisputeAmount.ToString("C"), "gaStatusInSummaryTab");
					}

					// If the bill is on direct debit, render the information
					if (!p_bill.IsPaid && p_bill.DirectDebitRun != null && p_bill.DirectDebitRun.DirectDebitRunKey > 1)
					{
						result += AddBillTextTemplate
							(dynamicGui,"ttDirectDebitRun","lblDirectDebitRun","lblDirectDebitRun1","",
							"Direct Debit Payment Scheduled", "gaStatusInSummaryTab");
					}

					// Render Payment information
					if (p_accountTransactions.Count > 0)
					{
						result += RenderPaymentInformation(p_bill, p_accountTransactions, dynamicGui);
					}

					
					// The day count is the tick span plus one, so a period whose ends are 30 days
					// apart shows as 31 days. The line appears only with the "Utility Billing"
					// licence and billing family C.
					TimeSpan objTimeSpan = new TimeSpan(p_bill.BillingPeriodToDate.Ticks - p_bill.BillingPeriodFromDate.Ticks);
					if (CurrentUser.HasLicense("Utility Billing"))
					{
						if(p_bill.BillType.BillingFamily == BillingFamily.C)
						{
							result += AddBillTextTemplate(dynamicGui, "ttBillingPeriod", "lblBillingPeriod", "lblBillingPeriod1", "","Billing Period " + p_bill.BillingPeriodFromDate.ToShortDateString() + " - " + p_bill.BillingPeriodToDate.ToShortDateString() + " (" + (objTimeSpan.Days + 1) + " days)", "gaStatusInSummaryTab");
						}
					}
					if (result.IsSuccess == true)
					{
						// Bill Amount
						dynamicGui.SetParent("gaStatusInSummaryTab") ;
						result += dynamicGui.AddTextTemplate("ttBillAmount","{0}",500,true);
						dynamicGui.SetParent("ttBillAmount") ;

						result += dynamicGui.AddLabel("lblBillAmount", p_bill.BillAmount.ToString(
							"C") + "&nbsp;due", NullDefault.StringDefault, true);

						dynamicGui.SetParent("gaStatusInSummaryTab") ;


						// Fix for defect # 2229
						string strAmountMsg2 = NullDefault.StringDefault;
						// The discount note takes precedence over the deferred penalty note. With
						// a bill amount of 120.00, a discount of 10.00 shows 110.00; a deferred
						// penalty of 5.00 shows 125.00.
						if ( p_bill.DiscountExpireDate != NullDefault.DateTimeDefault )
						{
							strAmountMsg2 = ServerApplication.Strings.LoadLocalString("EarlyPaymentDiscound" , this,
								p_bill.BillType.DiscountPenaltyLineItemSetup.Code, p_bill.DiscountExpireAmount.ToString("C"),
								(p_bill.BillAmount - p_bill.DiscountExpireAmount).ToString("C"),
								p_bill.DiscountExpireDate.ToShortDateString());
						}
						else if ( p_bill.DeferredPenaltyDate != NullDefault.DateTimeDefault )
						{
							strAmountMsg2 = ServerApplication.Strings.LoadLocalString("DeferredPenalty" , this,
								p_bill.BillType.DiscountPenaltyLineItemSetup.Code, p_bill.DeferredPenaltyAmount.ToString("C"),
								(p_bill.BillAmount + p_bill.DeferredPenaltyAmount).ToString("C"),
								p_bill.DeferredPenaltyDate.ToShortDateString());
						}
						if ( strAmountMsg2 != NullDefault.StringDefault )
						{
							result += dynamicGui.AddTextTemplate("ttearlyPaymentdiscount","{0}",500,true) ;
							dynamicGui.SetParent("ttearlyPaymentdiscount") ;

							result +=  dynamicGui.AddLabel("lblearlyPaymentdiscount",
								strAmountMsg2, NullDefault.StringDefault, true) ;

							dynamicGui.SetParent("gaStatusInSummaryTab") ;
						}
						//--- End fix for defect # 2229
						//show extract date if bill is on direct debit and remote ID has been assigned
						if (p_bill.ExtractDate.CompareTo(NullDefault.DateTimeDefault)!=0 && p_bill.Account.IsAccountOnDirectDebit)
						{					
							string msg = ServerApplication.Strings.LoadLocalString("ExtractDate", this, p_bill.ExtractDate.ToShortDateString());
							result += dynamicGui.AddTextTemplate("ttExtractDate", "{0}", 500, true);
							dynamicGui.SetParent("ttExtractDate");
							result += dynamicGui.AddLabel("lblExtractDate", msg, NullDefault.StringDefault, true);
							dynamicGui.SetParent("gaStatusInSummaryTab");
						}
					}

					// Render the Due and Delinquent Date
					if (result.IsSuccess == true)
					{
						// Due and delinquent dates are rendered only if the gaDueDate area exists;
						// otherwise NOTFOUNDControl is added.
						GroupArea gaDueDate = FindControl("gaDueDate") as GroupArea;
						if( gaDueDate != null )
							result += RenderDueDelinquentDate(p_bill,dynamicGui,"Status", gaDueDate);

						else
						{
							result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
								"Unable to find control Due Date Group Area");
						}
					}
					if (result.IsSuccess == true)
					{
						result += DisplayDisputeInfoSummaryStatus(p_bill);
					}
				}
				else
					result += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,
						"Unable to create object of Dynamic Gui in RenderStatusSection()");
			}
			else
				result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					"Grouparea gaStatusInSummaryTab Not Found in RenderStatusSection()" );

			return result;
		}


		/// <summary>
		/// Shows budgeted, actual, variance and cumulative variance amounts only when the bill has
		/// a budget billing plan (key above 1) and the BudgetBilling feature switch is on.
		/// Otherwise it hides the group area and sets its height to 0. A missing group area leaves
		/// the page as it is.
		/// </summary>
		private Result RenderBudgetBillingSection(IBill bill)
		{
			Result result = Result.Success;

			GroupArea budgetBillingArea = FindControl<GroupArea>(_groupArea_BudgetBilling);
			if (budgetBillingArea != null)
			{
				IFeatureSwitchesCollection featureSwitches = ServerApplication.NewComponent<IFeatureSwitchesCollection>();
				//Display Budget billed Amount, Actual Amount and Variance only if the bill is a BB Bill
				if (bill.BudgetBillingPlan.BudgetBillingPlanKey > 1 && featureSwitches.IsActivated(BillingFeatureSwitches.BudgetBilling))
				{
					DynamicGUI dynamicGui = new DynamicGUI(budgetBillingArea);

					// BudgetedAmount
					result += AddBillTextTemplate(dynamicGui, "ttBudgetedAmount", "lblBudgetedAmount", "lblBudgetedAmount1", "", LoadLocalString("BudgetedAmount", new string[] { bill.BudgetedAmount.ToString("C") }), _groupArea_BudgetBilling);

					// BudgetedActualAmount
					result += AddBillTextTemplate(dynamicGui, "ttActualAmount", "lblActualAmount", "lblActualAmount1", "", LoadLocalString("BudgetedActual", new string[] { bill.BudgetedActualAmount.ToString("C") }), _groupArea_BudgetBilling);

					// VarianceAmount
					result += AddBillTextTemplate(dynamicGui, "ttVariance", "lblVariance", "lblVariance1", "", LoadLocalString("Variance", new string[] { bill.VarianceAmount.ToString("C") }), _groupArea_BudgetBilling);

					// CumulativeVarianceAmount
					result += AddBillTextTemplate(dynamicGui, "ttCumulativeVariance", "lblVarianceAmount", "lblVarianceAmount1", "", LoadLocalString("CumulativeVariance", new string[] { bill.CumulativeVarianceAmount.ToString("C") }), _groupArea_BudgetBilling);

					// Check for null controls before accessing their attributes
					if(result.IsSuccess)
					{
						Label lblBudgetedAmount1 = FindControl<Label>("lblBudgetedAmount1");
						Label lblActualAmount1 = FindControl<Label>("lblActualAmount1");
						Label lblVariance1 = FindControl<Label>("lblVariance1");
						Label lblVarianceAmount1 = FindControl<Label>("lblVarianceAmount1");

						// Tooltips are set only when all four labels are found.
						if (lblBudgetedAmount1 != null && lblActualAmount1 != null && lblVariance1 != null && lblVarianceAmount1 != null)
						{
							lblBudgetedAmount1.ToolTip = LoadLocalString("BudgetedAmountToolTip");
							lblActualAmount1.ToolTip = LoadLocalString("ActualAmountToolTip");
							lblVariance1.ToolTip = LoadLocalString("VarianceToolTip");
							lblVarianceAmount1.ToolTip = LoadLocalString("CumulativeVarianceToolTip");
						}
					}
				}
				else //Just hide this groupArea if it is not a BB Bill
				{
					budgetBillingArea.Visible = false;
					budgetBillingArea.Height = 0;
				}
			}
			return result;
		}

		#region Billing Method
		/// <summary>
		/// When a dispute exists for the bill, loads it into the CompList dispute and writes the
		/// dispute line with a clickable code and assignee. Otherwise it counts disputed line items
		/// and renders a count line when that count is below the total. With 5 line items and a
		/// count of 2, the value 3 is passed on; with a count of 5 nothing is shown.
		/// </summary>
		private Result DisplayDisputeInfoSummaryStatus(IBill p_objBill)
		{
			Result result = Result.Success;
			bool bIsDisputed = NullDefault.BoolDefault;
			//added the var to store the count of disputed lineitems to find whether the bill is partially listed
			int lineItemsCount = NullDefault.IntDefault;

			GroupArea statusInSummaryTab = (GroupArea) FindControl("gaStatusInSummaryTab");

			if (statusInSummaryTab == null )
			{
				// Falls back to the control value when FindControl returns nothing.
				statusInSummaryTab = GetControlValue("gaStatusInSummaryTab") as GroupArea;
			}

			if ( statusInSummaryTab != null  )
			{
				DynamicGUI dynamicGui = new DynamicGUI( statusInSummaryTab );

				if (dynamicGui != null && result.IsSuccess)
				{
					result += CheckForBillDisputed(p_objBill.BillKey, out bIsDisputed);
					if (result.IsSuccess)
					{
						if (bIsDisputed)
						{
							IDispute objDispute = CompList.GetByID(_DISPUTE) as IDispute;

							if(objDispute != null)
							{
								result += LoadDisputesByBillKey(p_objBill.BillKey,objDispute) ;
								if (result.IsSuccess)
								{
									string strDisputedForMsg = NullDefault.StringDefault;
									string strOnMsg = NullDefault.StringDefault;
									string strAssignedTo = NullDefault.StringDefault;
									string tabName = "SummaryTab";
									// The three texts come from resources, and each next load runs
									// only after the previous one succeeded.
									result += ServerApplication.Strings.LoadLocalString(
										ref strDisputedForMsg, this, "DisputedFor");
									if (result.IsSuccess)
									{
										result += ServerApplication.Strings.LoadLocalString(
											ref strOnMsg, this, "ON");
									}
									if (result.IsSuccess)
									{
										result += ServerApplication.Strings.LoadLocalString(
											ref strAssignedTo, this, "AssignedTo");
									}
									if (result.IsSuccess)
									{
										// "SummaryTab" keeps the click actions of the code and
										// assignee labels on the Summary handlers.
										result += AddDisputeTextTemplate(dynamicGui
											,"ttBillDispute","BillTab_lbl1",
											"BillTab_lbl2","BillTab_lbl3",
											"BillTab_lbl4","BillTab_lbl5",
											"BillTab_lbl6","BillTab_lbl7",
											"BillTab_lbl8","BillTab_lbl9",
											"BillTab_lbl10","&nbsp;",
											strDisputedForMsg,
											"&nbsp;",
											"<B>"+objDispute.DisputeCode.Code+"</B>",
											"&nbsp;",
											strOnMsg + "&nbsp;" + objDispute.DisputeDateTime.ToShortDateString()+"&nbsp;"  +
											strAssignedTo,
											"&nbsp;",
											"<B>"+objDispute.AssignedTo.Name+"</B>",
											"&nbsp;",
											strOnMsg + "&nbsp;" + objDispute.AssignedDateTime.ToShortDateString(),
											"gaStatusInSummaryTab",
											tabName);
									}
								}
							}
						}
						else
						{

							//start of the fix for BR005282:=will show the line items count there itself
							result += p_objBill.GetDisputedLineItemsCount(out lineItemsCount);
							if (result.IsSuccess && lineItemsCount < p_objBill.LineItems.Count)
							{
								//gets the line items total count along with deposit transactions
								int lineItemCnt = NullDefault.IntDefault;
								//get the line items count in the grid
								lineItemCnt = p_objBill.LineItems.Count - lineItemsCount;
								result += RenderNumberDisputedLineItems(dynamicGui, lineItemCnt);

							}
						}
					}
				}
			}
			return result;
		}


		/// <summary>
		/// Formats the count into the NumberOfDisputedLineItem resource text and adds it as a
		/// one-label line; the empty first text makes AddBillTextTemplate use a single slot.
		/// </summary>
		private Result RenderNumberDisputedLineItems(DynamicGUI dynamicGui, int lineItemsCount)
		{
			return AddBillTextTemplate(dynamicGui, "ttLineItemDispute",
							"lblSpace", "lblTextMsg", "",
							base.LoadLocalString("NumberOfDisputedLineItem", new string[] { Converter.CastToString(lineItemsCount) }), "gaStatusInSummaryTab");
		}


		/// <summary>
		/// TabName "BillTab" switches the click actions of the code and assignee labels to the
		/// _BillTab handlers, so the close callback rebuilds the tab they came from; any other name
		/// keeps the Summary handlers.
		/// </summary>
		private Result AddDisputeTextTemplate(DynamicGUI p_objDynamicGui, string p_ttId, string p_lbl1Id, string p_lbl2Id,
            string p_lbl3Id, string p_lbl4Id, string p_lbl5Id, string p_lbl6Id, string p_lbl7Id, string p_lbl8Id,
            string p_lbl9Id, string p_lbl10Id,
			string p_lbl1Text, string p_lbl2Text, string p_lbl3Text,
			string p_lbl4Text, string p_lbl5Text,string p_lbl6Text,
			string p_lbl7Text, string p_lbl8Text,string p_lbl9Text,
			string p_lbl10Text,string p_gaId,string TabName)
		{
			Result result  = Result.Success;
			//Fix for defect No 10242, add onclick scripts to the InfoViewer Buttons, where as in case
			//of opengrid, add an additional query parameter to the ClickActions
			string onClickDisputeInfo = "OnClickDisputeInfoviewer";
			string onClickEmployeeInfo = "OnClickEmployeeInfoViewer";
			if (TabName == "BillTab")
			{
				onClickDisputeInfo = "OnClickDisputeInfoviewer_BillTab";
				onClickEmployeeInfo = "OnClickEmployeeInfoViewer_BillTab";
			}
			// A nine-slot template; the nine labels below fill the slots in order, each added only
			// while the result is a success.
			result += p_objDynamicGui.AddTextTemplate("ttBillDispute",
				"{0}{1}{2}{3}{4}{5}{6}{7}{8}",650,true);
			if (result.IsSuccess)
			{
				p_objDynamicGui.SetParent(p_ttId);

				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl2Id, p_lbl2Text, NullDefault.StringDefault, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl3Id, p_lbl3Text, NullDefault.StringDefault, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl4Id, p_lbl4Text, onClickDisputeInfo, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl5Id, p_lbl5Text, NullDefault.StringDefault, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl6Id, p_lbl6Text, NullDefault.StringDefault, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl7Id, p_lbl7Text, NullDefault.StringDefault, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl8Id, p_lbl8Text, onClickEmployeeInfo, true);

				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl9Id, p_lbl9Text, NullDefault.StringDefault, true);
				}
				if (result.IsSuccess )
				{
					result += p_objDynamicGui.AddLabel(p_lbl10Id, p_lbl10Text, NullDefault.StringDefault, true);
				}
				
				// End Logic
				p_objDynamicGui.SetParent(p_gaId);
			}
			return result;
		}

		/// <summary>
		/// Loads the bill's disputes with LoadBillByResolution. If any came back, it copies the
		/// first into the given dispute and reloads that dispute by its key.
		/// </summary>
		private Result LoadDisputesByBillKey(int p_iBillKey, IDispute objDispute)
		{
			Result result = Result.Success;

			// Get the Dispute Collection Object
			IDisputeCollection objDisputeCollection = NewComponent(
				BillInfoViewerApplet._DISPUTESMoniker, CurrentUser) as IDisputeCollection;

			if (objDisputeCollection != null)
			{
				result += objDisputeCollection.LoadBillByResolution(p_iBillKey);
				if (result.IsSuccess)
				{
					// If No Dispute are found don't copy any Dispute to the comp
					// List Object
					if(!result.IsNoDataFound)
					{
						result += objDispute.CopyFrom(objDisputeCollection[0]);
						if( result.IsSuccess)
						{
							result += objDispute.LoadByKey() ;
						}
					}
				}
				else
					result += new Result( this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
						"Unable to load Dispute Collection in LoadDisputesByBillKey()");
			}
			else
				result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Null Dispute Object in LoadDisputesByBillKey()");
			return result;
		}

		/// <summary>
		/// Builds the information group on the Bill tab: bill date, billing period (licence and
		/// family C only), due and delinquent dates, cycle or final marker, clickable bill type and
		/// bill run number, dispute line or partial dispute count, amount due and discount or
		/// penalty note.
		/// </summary>
		private Result RenderBillInformationSection(IBill p_bill)
		{
			Result result = Result.Success;

			GroupArea gaBillInformationInTab = (GroupArea) FindControl("gaBillInformationInTab");

			if( gaBillInformationInTab != null )
			{
				DynamicGUI dynamicGui = new DynamicGUI( gaBillInformationInTab );

				if (dynamicGui != null)
				{
					result += AddBillTextTemplate(dynamicGui,"ttBillDate",NullDefault.StringDefault,
						"lblBillDate",NullDefault.StringDefault
						,base.LoadLocalString(
						"BillDate") +  " " + p_bill.BillDate.ToShortDateString(),"gaBillInformationInTab");

					if (result.IsSuccess == true)
					{
						TimeSpan objTimeSpan = new TimeSpan(p_bill.BillingPeriodToDate.Ticks - p_bill.BillingPeriodFromDate.Ticks);
						if (CurrentUser.HasLicense("Utility Billing"))
						{
							if(p_bill.BillType.BillingFamily == BillingFamily.C)
							{
								result += AddBillTextTemplate(dynamicGui,"ttBillingPeriodInBillTab",
									"lblBillingPeriodInBillTab",
									"lblBillingPeriodInBillTab1","",
									"Billing Period " + p_bill.BillingPeriodFromDate.ToShortDateString()+ " - " + p_bill.BillingPeriodToDate.ToShortDateString() + " (" + (objTimeSpan.Days + 1) + " days)", "gaBillInformationInTab");
							}
						}
					}

					if (result.IsSuccess == true)
					{
						GroupArea gaDueDate = FindControl("gaDueDate") as GroupArea;
						if( gaDueDate != null )
							result += RenderDueDelinquentDate(p_bill,dynamicGui,"BillInformation", gaDueDate);

						else
						{
							result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
								"Unable to find control Due Date Group Area");
						}
						if (result.IsSuccess)
						{
							// Is cycle/ Is Final
							// Check if its cycle or not
							if (p_bill.IsFinalBill == false && p_bill.BillRun.RunType == BillRunType.C )
							{
								result += AddBillTextTemplate(
									dynamicGui,"ttCycle","lblCycle","lblCycle1","","Is Cycle",
									"gaBillInformationInTab");
							}
							else if (p_bill.IsFinalBill ==  true)
							{
								result +=  AddBillTextTemplate(
									dynamicGui,"ttCycle","lblCycle","lblCycle1","","Is Final",
									"gaBillInformationInTab");
							}

							// Bill Type
							// Fix for defect # 2234
							if (p_bill.BillType.BillType != NullDefault.StringDefault)
							{
								result += dynamicGui.AddTextTemplate("ttBillType","{0}{1}",500,true);
								dynamicGui.SetParent("ttBillType") ;
								result += dynamicGui.AddLabel( "lblBillType1", "Type&nbsp;", NullDefault.StringDefault, true ) ;
								result += dynamicGui.AddLabel( "lblBillType2", p_bill.BillType.BillType ,
									"OnClickBillType" , false) ;
								dynamicGui.SetParent("gaBillInformationInTab") ;
							}

							// BillRun
							if (p_bill.BillRun.BillRunKey > 1)
							{
								result += dynamicGui.AddTextTemplate("ttBillRun","{0}{1}",500,true);
								dynamicGui.SetParent("ttBillRun") ;
								result += dynamicGui.AddLabel( "lblBillRun1", "Created during Bill Run #&nbsp;", NullDefault.StringDefault, true ) ;
								result += dynamicGui.AddLabel( "lblBillRun2",
									Converter.CastToString(p_bill.BillRun.BillRunKey), "OnClickBillRunNo" , false) ;
								dynamicGui.SetParent("gaBillInformationInTab") ;
							}
						}
					}

					int lineItemsCount = NullDefault.IntDefault;
					// Fix for defect 11769
					// The method that checks if there is a dispute associated with this bill
					// does not filter out any disputes that have been resolved.
					bool bIsDisputed = NullDefault.BoolDefault;
					if ( result.IsSuccess )
					{
						result += CheckForBillDisputed(p_bill.BillKey, out bIsDisputed);
						// If there is a dispute associated with this bill, then disaply 'bill is listed in a dispute...' text
						if ( result.IsSuccess )
						{
							if (bIsDisputed)
							{
								// Get the Dispute Object from CompList
								IDispute objDispute = CompList.GetByID(_DISPUTE) as IDispute;
								if (objDispute != null)
								{
									result += LoadDisputesByBillKey(p_bill.BillKey, objDispute);
									if (result.IsSuccess)
									{
										string strDisputedFor = NullDefault.StringDefault;
										string strOn = NullDefault.StringDefault;
										string strAssignedTo = NullDefault.StringDefault;
										string tabName = "BillTab";
										result += LoadLocalString(ref strDisputedFor, "DisputedFor");
										if (result.IsSuccess)
										{
											result += LoadLocalString(ref strOn, "ON");
										}
										if (result.IsSuccess)
										{
											result += LoadLocalString(ref strAssignedTo, "AssignedTo");
										}
										if (result.IsSuccess)
										{
											// "BillTab" routes the code and assignee label clicks
											// to the _BillTab handlers.
											result += AddDisputeTextTemplate(dynamicGui,
												"ttBillDispute",
												"lbl1","lbl2","lbl3",
												"lbl4","lbl5","lbl6",
												"lbl7","lbl8","lbl9",
												"lbl10",
												"&nbsp;",
												strDisputedFor ,
												"&nbsp;",
												"<B>"+ objDispute.DisputeCode.Code+"</B>",
												"&nbsp;",
												strOn + objDispute.DisputeDateTime.ToShortDateString() +
												strAssignedTo,
												"&nbsp;",
												"<B>"+objDispute.AssignedTo.Name+"</B>",
												"&nbsp;",
												strOn + objDispute.AssignedDateTime.ToShortDateString(),
												"gaStatusInSummaryTab",
												tabName);
										}
									}
								}
								else
									result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
										"Null component Dispute in RenderBillInformationSection()");
							}
							else
							{
								// not the entire bill is in dispute, check for partial bill dispute
								// Fix for defect# 11770, method will no longer return the sum of charges but the counts of disputed lineitems
								result += p_bill.GetDisputedLineItemsCount(out lineItemsCount);
								if( result.IsSuccess )
								{
									//gets the line items total count along with deposit transactions
									if (lineItemsCount < p_bill.LineItems.Count)
									{
										int lineItemCnt = NullDefault.IntDefault;
										//get the line items count in the grid
										lineItemCnt = p_bill.LineItems.Count - lineItemsCount;
										result += RenderNumberDisputedLineItems(dynamicGui, lineItemCnt);
									}
								}
								else
								{
									result += new Result( this,
										ResultCodesApplet.FAILEDOperation,
										ResultSeverity.Error,
										"Failed Operation counting Dispute LineItems in RenderBillInformationSection()");
								}
							}
						}
						else
						{
							result += new Result( this,
								ResultCodesApplet.FAILEDOperation,
								ResultSeverity.Error, "Failed Operation Loading Dispute in RenderBillInformationSection()");
						}
					}

					// Bill Amount
					dynamicGui.SetParent("gaBillInformationInTab") ;
					result += dynamicGui.AddTextTemplate("ttBillAmount","{0}",500,true);
					dynamicGui.SetParent("ttBillAmount") ;

					result += dynamicGui.AddLabel("lblBillAmount", p_bill.BillAmount.ToString("C") + "&nbsp;due",
						NullDefault.StringDefault, true);

					dynamicGui.SetParent("gaBillInformationInTab") ;

					// Fix for defect # 2229
					string strAmountMsg2 = NullDefault.StringDefault;
					if ( p_bill.DiscountExpireDate != NullDefault.DateTimeDefault )
					{
						strAmountMsg2 = ServerApplication.Strings.LoadLocalString("EarlyPaymentDiscound" , this,
							p_bill.BillType.DiscountPenaltyLineItemSetup.Code, p_bill.DiscountExpireAmount.ToString("C"),
							(p_bill.BillAmount - p_bill.DiscountExpireAmount).ToString("C"),
							p_bill.DiscountExpireDate.ToShortDateString());
					}
					else if ( p_bill.DeferredPenaltyDate != NullDefault.DateTimeDefault )
					{
						strAmountMsg2 = ServerApplication.Strings.LoadLocalString("DeferredPenalty" , this,
							p_bill.BillType.DiscountPenaltyLineItemSetup.Code, p_bill.DeferredPenaltyAmount.ToString("C"),
							(p_bill.BillAmount + p_bill.DeferredPenaltyAmount).ToString("C"),
							p_bill.DeferredPenaltyDate.ToShortDateString());
					}
					if ( strAmountMsg2 != NullDefault.StringDefault )
					{
						result += dynamicGui.AddTextTemplate("ttearlyPaymentdiscount","{0}",500,true) ;
						dynamicGui.SetParent("ttearlyPaymentdiscount") ;

						result +=  dynamicGui.AddLabel("lblearlyPaymentdiscount",
							strAmountMsg2, NullDefault.StringDefault, true) ;

						dynamicGui.SetParent("gaBillInformationInTab") ;
					}
					//--- End fix for defect # 2229
				}
				else
					result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
						"Unable to create object of Dynamic Gui in RenderBillInformationSection()");
			}
			else
				result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
					"Grouparea gaBillInformationInTab Not Found in RenderBillInformationSection()." );

			return result;
		}

		/// <summary>
		/// Puts the dispute link control into the UCCDispute placeholder and hides both links. It
		/// shows "dispute bill" when the disputed line item count equals the bill's line item
		/// count, and "dispute line items" when the count is above zero; neither shows while a
		/// bill-level dispute exists. With 4 line items: a count of 4 shows both, 1 shows only the
		/// line items link, and 0 shows neither.
		/// </summary>
		private Result DisplayDisputeBillAndLineItemLink(IBill p_objBill)
		{
			Result result = Result.Success;
			// Logic has changed for BR005283
			bool bDisputeFlag = false;
			//get the lineitems count to verify if it equals to disputed CntDisputedLineItems
			int lineItemsCount = NullDefault.IntDefault;
			result += p_objBill.GetDisputedLineItemsCount(out lineItemsCount);
			if (result.IsSuccess)
			{
				// Swap view to the tab contol control
				result += SwapView( _UCCDISPUTE, PagePath + "/" + _BILLINFOVIEWERDISPUTELINKUCC );
				if (result.IsSuccess)
				{
					// Looks like the control is available
					Label objLINEITEMSLABEL = null;
					Label objDISPUTEBILLLabel = null;

					// Get the Label Control for DISPUTELINEITEMSLABEL
					objLINEITEMSLABEL = FindControl( BillInfoViewerApplet._DISPUTELINEITEMSLABEL ) as Label;
					if( objLINEITEMSLABEL != null )
					{
						objLINEITEMSLABEL.Visible = false;
					}
					else
						result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
							"Not Found Label Dispute LineItems in DisplayDisputeBillAndLineItemLink().");


					if (result.IsSuccess)
					{
						objDISPUTEBILLLabel = FindControl( BillInfoViewerApplet._DISPUTEBILLLabel ) as Label;
						if( objDISPUTEBILLLabel != null )
						{
							objDISPUTEBILLLabel.Visible = false ;
						}
						else
							result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
								"Not Found Label Dispute Bill in DisplayDisputeBillAndLineItemLink().");
					}
					if (result.IsSuccess )
					{
						result += CheckForBillDisputed(p_objBill.BillKey, out bDisputeFlag);
						if( result.IsSuccess )
						{
							// Both labels are known to exist here, because a missing one would
							// already have made the result fail.
							if ( p_objBill.LineItems.Count == lineItemsCount && !bDisputeFlag)
							{
								objDISPUTEBILLLabel.Visible = true ;
							}
							if (lineItemsCount > 0 && !bDisputeFlag) //if there atleast one lineitem is disputed display the dispute msg
							{
								objLINEITEMSLABEL.Visible = true ;
							}
						}
						else
						{
							result += new Result( this,
								ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
								"Failed Operation to find BillKey in dispute Collection in " +
								"DisplayDisputeBillAndLineItemLink().");
						}
					}
				}
				else
					result += new Result( this, ResultCodesApplet.NOTFOUNDControl, ResultSeverity.Error,
						"Not Found Usercontrol in DisplayDisputeBillAndLineItemLink().");
			}
			else
				result += new Result( this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					"Failed Operation to count line items in DisplayDisputeBillAndLineItemLink().");
			return result;
		}

        /// <summary>
        /// returns true if disputes for the billkey exist
        /// </summary>
        /// <param name="p_iBillKey"></param>
        /// <param name="p_bIsDisputed"></param>
        /// <returns></returns>
        private Result CheckForBillDisputed(int p_iBillKey, out bool p_bIsDisputed)
		{
			Result result = Result.Success;

			IDisputeCollection objDisputes = ServerApplication.NewComponent(_DISPUTESMoniker, CurrentUser) as IDisputeCollection;
			// The out flag gets its default before the component call, so it is set even when the
			// component cannot be created.
			p_bIsDisputed = NullDefault.BoolDefault;

			if (objDisputes != null)
			{
				result += objDisputes.CheckForBillDisputed(
					p_iBillKey, out p_bIsDisputed);
			}
			else
                result += new Result(this, ResultCodesApplet.NULLComponent, ResultSeverity.Error, "Null component DisputeCollection in CheckForBillDisputed().");
			return result;
		}
		#endregion

		#region  Utility Methods
		/// <summary>
		/// Gets the difference between the given date and today and formats accordigly
		/// </summary>
		/// <param name="p_Date"></param>
		/// <returns>String</returns>
		private string GetDayDifference(System.DateTime p_Date)
		{
			string strResult = NullDefault.StringDefault;

			// If it is today
			if (ServerApplication.GetDateNow().Date.Equals(p_Date.Date))
				strResult = "Today";
			// If it is tomorrow
			else if (ServerApplication.GetDateNow().Date.AddDays(1).Equals(p_Date.Date))
				strResult = "Tomorrow";
			else if (ServerApplication.GetDateNow().Date.AddDays(-1).Equals(p_Date.Date))
				strResult = "Yesterday";
			else
				strResult = p_Date.ToShortDateString();

			return strResult;
		}

		/// <summary>
		/// Collects distinct payment keys above 1 from the account transactions. An exception while
		/// reading them becomes a FAILEDOperation Result with the exception text.
		/// </summary>
		private Result GetBillPayKey(IAccountTransactionCollection p_objAccountTransactions,out ArrayList p_arrPayKey)
		{
			Result result = Result.Success;
			p_arrPayKey = new ArrayList();

			try
			{
				foreach(IAccountTransaction objAccTran in p_objAccountTransactions)
				{
					//-----fix for defect #6499
					if (!p_arrPayKey.Contains(objAccTran.Payment.PaymentKey) && objAccTran.Payment.PaymentKey > 1)
					{
						p_arrPayKey.Add(objAccTran.Payment.PaymentKey);
					}
				}
			}
			catch (System.Exception e)
			{
				result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,e.Message);
			}
			return result;
		}

		/// <summary>
		/// Walks the account transactions collecting distinct payment keys above 1, keys of
		/// negative line-item Adjustment transactions, and reference numbers of payment or
		/// reversed-payment rows whose payment key is 1. Deposit transactions add their payment
		/// keys and keys of negative deposit adjustments. The reference numbers then load the
		/// second account collection, whose adjustment keys are added too. Exceptions become
		/// FAILEDOperation.
		/// </summary>
		private Result GetBillPayKeyAndAdjustmentKey(IAccountTransactionCollection p_objAccountTransactions,
			IDepositTransactionCollection p_objDepositTransactions,
			out ArrayList p_arrPayKey,out ArrayList p_arrAdjustmentKey,
			out ArrayList p_arrDepositAdjustmentKey)
		{
			Result result = Result.Success;
			p_arrPayKey = new ArrayList();
			p_arrAdjustmentKey = new ArrayList();
			ArrayList arrBillKeys = new ArrayList();
			p_arrDepositAdjustmentKey = new ArrayList();

			try
			{
				foreach(IAccountTransaction objAccTran in p_objAccountTransactions)
				{
					//-----fix for defect #6499
					if (!p_arrPayKey.Contains(objAccTran.Payment.PaymentKey) && objAccTran.Payment.PaymentKey > 1)
					{
						p_arrPayKey.Add(objAccTran.Payment.PaymentKey);
					}
					// Process only those Adjustments made at the LineItem level
					if (!p_arrAdjustmentKey.Contains(objAccTran.Adjustment.AdjustmentKey))
					{
						// An adjustment key is kept only for a Transaction-designated Adjustment
						// with adjustment and line item keys above 1 and a negative amount.
						if (objAccTran.TransactionDesignator == TransactionDesignator.Transaction &&
							objAccTran.TransactionType == TransactionType.Adjustment &&
							objAccTran.Adjustment.AdjustmentKey > 1 &&
							objAccTran.LineItem.LineItemKey > 1 &&
							objAccTran.Amount < 0)
						{
							p_arrAdjustmentKey.Add(objAccTran.Adjustment.AdjustmentKey);
						}
					}

					// Collect BillTransactions for Adjustments which are associated
					// with account transactions and return them
					if (!arrBillKeys.Contains(objAccTran.ReferenceTransaction.TransactionNumber))
					{						
						if( (objAccTran.TransactionDesignator == TransactionDesignator.Transaction &&
							objAccTran.TransactionType == TransactionType.Payment)||
							(objAccTran.TransactionDesignator == TransactionDesignator.Reverse &&
							objAccTran.TransactionType == TransactionType.Payment)) // BR021992
						{
							//-----fix for defect #6499
							if (objAccTran.ReferenceTransaction.TransactionNumber > 1 && objAccTran.Payment.PaymentKey == 1)
							{
								arrBillKeys.Add(objAccTran.ReferenceTransaction.TransactionNumber);
							}
						}
					}
				}

				// Fix for defect#7831- Loop Moved here, else same adjustments shown twice
				foreach (IDepositTransaction  objTransaction in p_objDepositTransactions)
				{
					if (!p_arrPayKey.Contains(objTransaction.Payment.PaymentKey))
					{
						if ( objTransaction.Payment.PaymentKey > 1)
						{
							p_arrPayKey.Add(objTransaction.Payment.PaymentKey);
						}
					}

					// Process only those Adjustments made at the LineItem level
					if (!p_arrDepositAdjustmentKey.Contains(objTransaction.DepositAdjustment.DepositAdjustmentKey))
					{
						if (objTransaction.DepositAdjustment.DepositAdjustmentKey > 1 &&
							objTransaction.TransactionAmount < 0)
						{
							p_arrDepositAdjustmentKey.Add(objTransaction.DepositAdjustment.DepositAdjustmentKey);
						}
					}
				}

				// Now Load account transactions based on the bill transaction numbers with Adjustments
				// And get the Adjustments

				// This is done because Adjustments can be associated with transactions other than
				// Penalty, Payment, Arrangement, SystemWriteOff, LineItem
				// So to prevent the problem, look at the account transactions with bill transaction
				// number and get the other adjustments

				// Get the Account Transaction Requested
				IAccountTransactionCollection objAccountTransactions = CompList.GetByID(
					_ACCOUNTTRANSACTIONS1) as IAccountTransactionCollection;
            
				// The second collection is loaded only when at least one reference number was
				// found; otherwise it keeps its earlier contents, which
				// GetAppliedAmountAgainstAdjustment still reads.
				if (objAccountTransactions != null && arrBillKeys.Count >= 1)
				{
					result += objAccountTransactions.LoadBillTransactionsForAdjustment(
						arrBillKeys);
					// Get the AdjustmentNumbers
					foreach(IAccountTransaction objAccTran in objAccountTransactions)
					{
						// Get the AdjustmentKey from this loop because we need Adjustment Keys
						// From this AccountTransaction Collection
						if (!p_arrAdjustmentKey.Contains(objAccTran.Adjustment.AdjustmentKey))
						{	
							// Every adjustment key from these rows is added once, whatever its
							// value.
							p_arrAdjustmentKey.Add(objAccTran.Adjustment.AdjustmentKey);
						}

					}
				}
			}
			catch (System.Exception e)
			{
				result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,e.Message);
			}

			return result;
		}

		/// <summary>
		/// For each row of the second account collection whose payment key is 1 and that is a
		/// Transaction-designated LineItem, adds its amount to the first table row with the same
		/// adjustment key. A row at 50.00 with one matching -20.00 transaction becomes 30.00, and
		/// one with -50.00 becomes 0, which PopulateAdjustmentGrid then removes.
		/// </summary>
		private Result GetAppliedAmountAgainstAdjustment(DataTable p_dTableAdjustments)
		{
			Result result = Result.Success;

			try
			{
                IAccountTransactionCollection objAccountTransactions = CompList.GetByID(
                    BillInfoViewerApplet._ACCOUNTTRANSACTIONS1) as IAccountTransactionCollection;

				if (objAccountTransactions != null)
				{
					// Go through each Payment and Get the AppliedAmount
					foreach(IAccountTransaction objAccTran in objAccountTransactions)
					{
						//-----fix for defect #6499
						if (objAccTran.Payment.PaymentKey == 1)
						{
							foreach( DataRow dRow in p_dTableAdjustments.Rows )
							{
								// Equals on boxed values compares type as well as value, so the
								// column must hold the same numeric type as AdjustmentKey for a
								// match.
								if( dRow["gcAdjustmentKey"].Equals(objAccTran.Adjustment.AdjustmentKey) &&
									objAccTran.TransactionType == TransactionType.LineItem &&
									objAccTran.TransactionDesignator == TransactionDesignator.Transaction)
								{
									//Amt in AccountTransactions is in negative
									dRow["gcAppliedAdjustmentAmount"] = (decimal)dRow["gcAppliedAdjustmentAmount"] +
										objAccTran.Amount;
                                    break;
								}
							}
						}
					}
				}
				p_dTableAdjustments.AcceptChanges();
			}
			catch (System.Exception e)
			{
				result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,e.Message);
			}
			return result;
		}

		/// <summary>
		/// Adds each account transaction amount (negative) and each deposit transaction amount
		/// (positive) to gcAppliedAmount of the payment row with the same key. Transactions with a
		/// payment key of 1 or below are ignored. A row at 100.00 with a -30.00 account transaction
		/// and a 10.00 deposit transaction ends at 80.00.
		/// </summary>
		private Result GetAppliedAmountAgainstPayment(IAccountTransactionCollection p_objAccountTransactions,
			IDepositTransactionCollection p_objDepositTransactions,DataTable p_dtPayments)
		{
			Result result = Result.Success;
			try
			{
				// Go through each Payment and Get the AppliedAmount
				foreach(IAccountTransaction objAccTran in p_objAccountTransactions)
				{
					//-----fix for defect #6499
					if (objAccTran.Payment.PaymentKey > 1 )
					{
						foreach( DataRow dRow in p_dtPayments.Rows )
						{
							if( dRow["gcPayKey"].Equals(objAccTran.Payment.PaymentKey) )
							{
								// Amt in AccountTransactions is in Negative
								dRow["gcAppliedAmount"] = (decimal)dRow["gcAppliedAmount"] +
									objAccTran.Amount;
                                break;
							}
						}
					}
				}

				//Go through each Payment and get the Applied Amount
				foreach(IDepositTransaction objDep in p_objDepositTransactions)
				{
					//-----fix for defect #6499
					if (objDep.Payment.PaymentKey > 1 )
					{
						foreach( DataRow dRow in p_dtPayments.Rows )
						{
							if( dRow["gcPayKey"].Equals(objDep.Payment.PaymentKey) )
							{
								// Amt in depositTransactions is positive
								dRow["gcAppliedAmount"] = (decimal)dRow["gcAppliedAmount"] +
									objDep.TransactionAmount;
                                break;
							}
						}
					}
				}
				p_dtPayments.AcceptChanges();
			}
			catch (System.Exception e)
			{
				result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,e.Message);
			}
			return result;
		}


		/// <summary>
		/// Gets the Payment and Adjust balances from AccountTransactionCollection
		/// </summary>
		/// <param name="p_bill"></param>
		private Result GetBillPaymentBalances ( IBill p_bill,ArrayList p_accountTranLineItemKey,
			ArrayList p_depositTranLineItemKey )
		{
			Result result = Result.Success;

			// Get the Account Trans
			IAccountTransactionCollection accountTransaction = CompList.GetByID(
				BillInfoViewerApplet._ACCOUNTTRANSACTIONS) as IAccountTransactionCollection;

			IDepositTransactionCollection depositTransaction = CompList.GetByID(
				BillInfoViewerApplet._DEPOSITTRANSACTIONS) as IDepositTransactionCollection;


			if (accountTransaction != null && depositTransaction != null)
			{
				// Clear the completion
				result += accountTransaction.Clear();
				result += depositTransaction.Clear();

				if (result.IsSuccess)
				{
					// Account and deposit transactions are loaded for their own line item key
					// lists; the deposit load runs only after the account load succeeded.
					result += accountTransaction.GetBillTransactions(p_accountTranLineItemKey);
					if (result.IsSuccess)
					{
						result += depositTransaction.GetBillTransactions(p_depositTranLineItemKey);
						if (!result.IsSuccess)
							result += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,
								"GetBillTransactions() method gets Failed on DepositTransaction " +
								"Collection Object in GetBillPaymentBalances().");
					}
					else
						result += new Result(this,ResultCodesApplet.NULLComponent,ResultSeverity.Error,
							"GetBillTransactions() method gets Failed on AccountTransaction " +
							"Collection Object in GetBillPaymentBalances().");
				}
			}
			else
				result += new Result(this, ResultCodesApplet.NULLComponent,ResultSeverity.Error,
					"Null AccountTransactionCollection or DepositTransactionCollection " +
					"in CompList in GetBillPaymentBalances().");
			return result;
		}

		/// <summary>
		/// Adds each account transaction amount to the TransactionAmount of the payment with the
		/// same key, changing the loaded payment objects in place; RenderReversePaymentInformation
		/// reads the totals.
		/// </summary>
		private Result GetReversedAmount(IAccountTransactionCollection p_objAccountTransactions,
			IPaymentCollection p_objPayments)
		{
			Result result = Result.Success;
			try
			{
				// Go through each Payment and Get the AppliedAmount
				foreach(IAccountTransaction objAccTran in p_objAccountTransactions)
				{
					//-----fix for defect #6499
					if (objAccTran.Payment.PaymentKey > 1 )
					{
						foreach( IPayment objPayment in p_objPayments )
						{
							if( objPayment.PaymentKey.Equals(objAccTran.Payment.PaymentKey) )
							{
								objPayment.TransactionAmount = objPayment.TransactionAmount +
									objAccTran.Amount;
                                break;
							}
						}
					}
				}
			}
			catch (System.Exception e)
			{
				result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,e.Message);
			}
			return result;
		}

		/// <summary>
		/// Writes tab-specific values. Summary: current, delinquent, penalty, adjustment,
		/// overpayment and deposit due are summed into ebBillAmount. Bill: deposit adjustment,
		/// totals, paid, rebated and outstanding amounts. Print: hides the copied-to group, lists
		/// bill messages and sets the output date. Any other tab name writes nothing.
		/// </summary>
		private Result SetBillProperties(IBill p_objBill,string p_sSelectedTab)
		{
			Result result = Result.Success;	

			// Set the Summary Tab properties
			if (p_sSelectedTab.Equals(_TABSUMMARYPAGE))
			{
				decimal decTemp = p_objBill.CurrentAmount + p_objBill.DelinquentBalance + p_objBill.PenaltyBalance +
					p_objBill.AdjustmentBalance + p_objBill.OverpaymentBalance + p_objBill.DepositDueAmount;
				result += SetControlValueContaining(GetDecoratedName("ebBillAmount"),Converter.CastToString(decTemp));
			}
				// Set the Bill Information Tab properties
			else if (p_sSelectedTab.Equals(_TABBILLPAGE))
			{
				decimal decTemp = NullDefault.DecimalDefault;
				// Sums DepositAdjustment over all non-deposit line items and over deposit line
				// items with a positive amount.
				foreach (ILineItem objLineItem in p_objBill.LineItems)
				{
					if (objLineItem.LineItemSetup.TypeIndicator != LineItemSetupTypeIndicator.Deposit
						|| objLineItem.LineItemAmount > 0)
					{
						decTemp = decTemp + objLineItem.DepositAdjustment;
					}
				}

				// With decTemp 0, DepositPayment -50 and Deposit 200, exposure is 150. With an
				// unpaid deposit demand of 100, the deposit outstanding is the smaller value, 100,
				// and because 150 exceeds 100 the excess 50 is subtracted, leaving decTemp at -50.
				decimal depositExposure = decTemp + p_objBill.DepositPayment + p_objBill.Deposit;

				decimal deposit = p_objBill.Account.UnpaidDepositDemand;

                decimal depositAdjustment = depositExposure < deposit ?
                    depositExposure : deposit;

                if(depositExposure > deposit)
                    decTemp += (depositExposure - deposit) * (-1);

				// Set Deposit Adjustment
				SetControlValueContaining(GetDecoratedName("ebDepositAdjustment"),Converter.CastToString(decTemp));

                decimal totalCharges = p_objBill.Principal + p_objBill.Penalty + p_objBill.Deposit;

				// Set total
				SetControlValueContaining(GetDecoratedName("ebTotal"),Converter.CastToString(totalCharges));

				// Set Total Adjustment

				decimal decTotalAdj = p_objBill.PRAdjustment + p_objBill.PEAdjustment + decTemp;
				SetControlValueContaining(GetDecoratedName("ebTotalAdjustment"),Converter.CastToString(decTotalAdj));

				// Set Totat Paid

				decimal decTotalPaid = p_objBill.PRPayment + p_objBill.PEPayment + p_objBill.DepositPayment;
				SetControlValueContaining(GetDecoratedName("ebTotalPaid"),Converter.CastToString(decTotalPaid));

				// Set Total Rebated
				SetControlValueContaining(GetDecoratedName("ebPenaltyRebated"), Converter.CastToString(0.0));
				SetControlValueContaining(GetDecoratedName("ebDepositRebated"), Converter.CastToString(0.0));
                SetControlValueContaining(GetDecoratedName("ebTotalRebated"), Converter.CastToString(p_objBill.PRRebates));

                //Set Principal Outstanding
                decimal decTotalPO = p_objBill.Principal + p_objBill.PRAdjustment + p_objBill.PRPayment + p_objBill.PRRebates;
                SetControlValueContaining(GetDecoratedName("ebPrincipalOutstanding"), Converter.CastToString(decTotalPO));
                    
                //Set Penalty Outstanding
                decimal decTotalPE = p_objBill.Penalty + p_objBill.PEAdjustment + p_objBill.PEPayment;
                SetControlValueContaining(GetDecoratedName("ebPenaltyOutstanding"), Converter.CastToString(decTotalPE));

                //Set Deposit Outstanding
                SetControlValueContaining(GetDecoratedName("ebDepositOutstanding"), Converter.CastToString(depositAdjustment));

                //Set Total Outstanding
                decimal decTotalOS = decTotalPE + decTotalPO + depositAdjustment;
                SetControlValueContaining(GetDecoratedName("ebTotalOutstanding"), Converter.CastToString(decTotalOS));
			}
			    // Set the Bill Print and aging properties
			else if (p_sSelectedTab.Equals(_TABBILLPRINTAGE))
			{
				// There are no copies Object Present, Hide the GroupArea
				GroupArea objgaCopiedTo = ( GroupArea )FindControl("gaCopiedto") ;
				if( objgaCopiedTo != null )
					objgaCopiedTo.Visible = false;

				// Display all the Corresponding Message
				IBillMessagesCollection objBillMsgCol =  ServerApplication.NewComponent("Welririx.Billing.BillMessagesCollection", CurrentUser) as IBillMessagesCollection;
				if (objBillMsgCol != null)
				{
					result +=  objBillMsgCol.LoadBillMessages(p_objBill.BillKey);
					if (result.IsSuccess)
					{
						StringBuilder objBillMsgs = new StringBuilder();
						// Only if you have a collection of bill messages, prefix and display
						if (objBillMsgCol.Count > NullDefault.IntDefault) 
						{
							foreach(IBillMessages objBillMsg in objBillMsgCol)
							{
								// Each message is written as its code, a colon and the quoted
								// text, followed by a blank line.
								objBillMsgs.Append(
									objBillMsg.BillTypeMessageSetupKey.Message.Code + ": " + 
									"\"" + objBillMsg.BillTypeMessageSetupKey.Message.Text + "\"" + "\n\n");
							}
							result += SetControlValueContaining( 
								GetDecoratedName("ebMessage"),objBillMsgs.ToString());
						}
						else
							result += SetControlValueContaining( 
								GetDecoratedName("ebMessage"),NullDefault.StringDefault);
					}
				}
				
				// Output generated on
				result += SetOutputGeneratedDate(p_objBill);
			}
			
			return result;
		}

		// Sets the date on which the output was generated
		private Result SetOutputGeneratedDate(IBill p_objBill)
		{
			Result result = Result.Success;
			if (p_objBill.BillRun != null  &&
				p_objBill.BillRun.BillRunKey != 1 &&
				p_objBill.BillRun.BillRunKey != NullDefault.IntDefault)
			{
				IBillRunActivityCollection objBillRunActivities = NewComponent(
					_BILLRUNACTIVITIES_Moniker, CurrentUser) as IBillRunActivityCollection;
				if (objBillRunActivities != null)
				{
					result += objBillRunActivities.LoadBillRunActivities(p_objBill.BillRun.BillRunKey,
						OrderByDirection.Descending, BillRunActivityType.Bill);
					if (result.IsSuccess && objBillRunActivities.Count > 0)
					{
						// Display the information
						IBillRunActivity objBillRunActivity =
							objBillRunActivities[0];
						if (objBillRunActivity != null)
						{
							Label lboutputGeneratedOn = (Label) FindControl("lboutputGeneratedOn");
							if (lboutputGeneratedOn != null)
							{
								lboutputGeneratedOn.Text = "Output generated on " +
									objBillRunActivity.StartDateTime.ToShortDateString();
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Method to render the billing information
		/// </summary>
		/// <param name="p_objBill"></param>
		/// <returns>Result</returns>
		private Result SetBillAccountInformation(IBill p_objBill)
		{
			Result result = Result.Success;

			// Bill To
			result = Page.AddCommand(new CmdSetTextTemplateVisibility("ttBillTo",true));
			result += Page.AddCommand(new CmdSetTextTemplateVisibility("ttAddressLine1",true));


			// Prefix the City State and Zip with Comma and space

			string sCityStateZip = NullDefault.StringDefault;
			// City, State and PostalCode are joined only when bill-to and city are present; "C",
			// "S" and "P" give "C,S P", with no space after the comma.
			if (p_objBill.BillTo != NullDefault.StringDefault)
			{
				// City - , State - , PostalCode -
				if (!(p_objBill.City.Equals(NullDefault.StringDefault)))
				{
					sCityStateZip = p_objBill.City;
					if (!(p_objBill.State.Equals(NullDefault.StringDefault)))
					{
						sCityStateZip = sCityStateZip + "," + p_objBill.State;
					}
					if (!(p_objBill.PostalCode.Equals(NullDefault.StringDefault)))
					{
						sCityStateZip = sCityStateZip + " " + p_objBill.PostalCode;
					}
				}
			}


			Label lboBillAddress = (Label) FindControl( "lblCityStateZip" );

			// Populate billing address from bill

			if( p_objBill.BillTo.Equals( Welririx.Core.Business.NullDefault.StringDefault ) )
			{
				result += Page.AddCommand(new CmdSetTextTemplateVisibility("ttBillTo",false));
			}

			if((p_objBill.AddressLine1.Equals(NullDefault.StringDefault)) || (p_objBill.BillTo.Equals(NullDefault.StringDefault))  )
			{
				result += Page.AddCommand(new CmdSetTextTemplateVisibility("ttAddressLine1",false));
				// When the label control is not found, the value goes through SetControlValue
				// instead.
				if( lboBillAddress!= null)
					lboBillAddress.Text = "";
				else
					result += SetControlValue("lblCityStateZip", "");
			}
			else
			{
				if( lboBillAddress != null)
					lboBillAddress.Text = sCityStateZip;
				else
					result += SetControlValue("lblCityStateZip", sCityStateZip );
			}
			return result;
		}

		/// <summary>
		/// Adds a 650-wide template under the current parent with one or two labels: a non-blank
		/// first text gives two slots and both labels, otherwise one slot and only the second
		/// label. The parent is reset to p_gaId afterwards so the next line lands in the group
		/// area.
		/// </summary>
		private Result AddBillTextTemplate(DynamicGUI p_objDynamicGui, string p_ttId, string p_lbl1Id, string p_lbl2Id,
			string p_lbl1Text, string p_lbl2Text, string p_gaId)
		{
			Result result = Result.Success;

			if (!string.IsNullOrWhiteSpace(p_lbl1Text))
			{
				result += p_objDynamicGui.AddTextTemplate(p_ttId, "{0}{1}", 650, true);
				p_objDynamicGui.SetParent(p_ttId);
				result += p_objDynamicGui.AddLabel(p_lbl1Id, p_lbl1Text, NullDefault.StringDefault, true);
			}
			else
			{
				result += p_objDynamicGui.AddTextTemplate(p_ttId, "{0}", 650, true);
				p_objDynamicGui.SetParent(p_ttId);
			}
			result += p_objDynamicGui.AddLabel(p_lbl2Id, p_lbl2Text, NullDefault.StringDefault, true);

			// End Logic
			p_objDynamicGui.SetParent(p_gaId);

			return result;
		}

        /// <summary>
        /// Gets the array of lineitemkeys belonging to account transaction and deposit transaction
        /// </summary>
        /// <param name="p_objBill"></param>
        /// <returns>(out)ArrayList</returns>
        private Result GetLineItems(IBill p_objBill,out ArrayList p_arrAccountTranLineItemKey,
			out ArrayList p_arrDepositTranLineItemKey)
		{
			Result result = Result.Success;

			p_arrDepositTranLineItemKey = new ArrayList();
			p_arrAccountTranLineItemKey = new ArrayList();
			foreach(ILineItem objLineItem in p_objBill.LineItems)
			{
                // Line items of utility service demand, deposit, early payment discount and
                // utility service service types go to the deposit list; all others go to the
                // account list.
                if (objLineItem.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.UtilityServiceDemand ||
                    objLineItem.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.Deposit ||
                    objLineItem.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.EarlyPaymentDiscount ||
                    objLineItem.LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.UtilityServiceService)
				{
					p_arrDepositTranLineItemKey.Add(objLineItem.LineItemKey);
				}
				else
					p_arrAccountTranLineItemKey.Add(objLineItem.LineItemKey);
			}
			return result;
		}

		/// <summary>
		/// Loads deposit adjustment details for the keys into the shared table by ref, then resets
		/// applied amounts of deposit rows. A missing component adds NULLComponent and a failed
		/// load adds FAILEDLoad.
		/// </summary>
		private Result LoadDepositAdjustments( ArrayList p_arrDepositAdjustmentKey, ref DataTable p_dTableAdjustment )
		{
			Result result = Result.Success;
			// Get the collection object
			IDepositAdjustmentCollection objDepositAdjustments = NewComponent(_DEPOSITADJUSTMENTS_Moniker, CurrentUser) as IDepositAdjustmentCollection;
			if (objDepositAdjustments != null)
			{
				result += objDepositAdjustments.LoadDepositAdjustmentDetails(p_arrDepositAdjustmentKey, ref p_dTableAdjustment);
				if (result.IsSuccess)
				{
					if (p_dTableAdjustment.Rows.Count > 0)
					{
						result += GetAppliedAmountAgainstDepositAdjustment( ref p_dTableAdjustment );
					}
				}
				else
					result += new Result( this, ResultCodesApplet.FAILEDLoad, ResultSeverity.Error,
						"Load failed on  DepositAdjustmentCollection Object in LoadDepositAdjustments()");
			}
			else
				result += new Result( this, ResultCodesApplet.NULLComponent, ResultSeverity.Error,
					"Null DepositAdjustmentCollection Object in CompList in LoadDepositAdjustments()");
			return result;
		}

		/// <summary>
		/// For each deposit transaction with payment key 1, sets gcAppliedAdjustmentAmount to 0.0
		/// on the first row of type "D" with the same adjustment key. PopulateAdjustmentGrid then
		/// deletes those rows because their amount is not above 0.
		/// </summary>
		private Result GetAppliedAmountAgainstDepositAdjustment( ref DataTable p_dTableAdjustments )
		{
			Result result = Result.Success;

			try
			{
				IDepositTransactionCollection objDepositTransactions = CompList.GetByID(
					BillInfoViewerApplet._DEPOSITTRANSACTIONS) as IDepositTransactionCollection;

				if( objDepositTransactions != null )
				{
					// Go through each deposit Adjustment and Get the AppliedAmount
					foreach(IDepositTransaction objTransaction in objDepositTransactions)
					{
						//-----fix for defect #6499
						//No Payment is attached to adjustment.
						if(objTransaction.Payment.PaymentKey == 1)
						{
							foreach(DataRow dRow in p_dTableAdjustments.Rows)
							{
								if(dRow["gcAdjustmentKey"].Equals(objTransaction.DepositAdjustment.DepositAdjustmentKey) &&
									dRow["gcAdjustmentType"].Equals("D"))
								{
									dRow["gcAppliedAdjustmentAmount"] = 0.0;
									break;
								}
							}
						}
					}
				}
				p_dTableAdjustments.AcceptChanges();
			}
			catch (System.Exception e)
			{
				result += new Result(this,ResultCodesApplet.FAILEDOperation,ResultSeverity.Error,e.Message);
			}
			
			return result;
		}

		/// <summary>
		/// Asks the bill in CompList to adjust itself to zero and shows SuccessfullyAdjusted on
		/// success; the caller checks the Result code for the one-dollar refusal.
		/// </summary>
		private Result AdjustBillZero()
		{
			Result result = Result.Success;
			IBill objBill = CompList.GetByID("Bill") as IBill;
			if (objBill != null)
			{
				result += objBill.AdjustBillToZero();
			}
			if (result.IsSuccess)
			{
				result += DisplayMessage("SuccessfullyAdjusted", NullDefault.StringDefault);
			}

			return result;
		}

		#region Update Bill Due Date And Delinquent Date

		/// <summary>
		/// Moves both dates to 23:59:59 of their day and loads the stored bill. If the stored
		/// delinquent date differs from the edited one, it returns with the dates as they are.
		/// Otherwise, when the due date changed and the stored due and delinquent dates were equal,
		/// the delinquent date moves by the same span: stored D and D, new due D+3, gives
		/// delinquent D+3.
		/// </summary>
		private Result VerifyBillDueDelinquentDates(IBill bill)
		{
			Result result = Result.Success;
			// The dates are kept at the end of the day
			bill.DueDate = new DateTime(bill.DueDate.Year, bill.DueDate.Month, bill.DueDate.Day, 23, 59, 59);
			bill.DelinquentDate = new DateTime(bill.DelinquentDate.Year, bill.DelinquentDate.Month, bill.DelinquentDate.Day, 23, 59, 59);

			// Compare with the stored bill
			IBill storedBill = ServerApplication.NewComponent<IBill>();
			storedBill.BillKey = bill.BillKey;
			// Assignment: a failed load of the stored bill is returned as is, and OnClickSave then
			// skips the update.
			result = storedBill.Load();
			if (result.IsSuccess && storedBill.DelinquentDate != bill.DelinquentDate)
			{
				return result;
			}

			if (bill.DueDate != storedBill.DueDate && result.IsSuccess && storedBill.DueDate == storedBill.DelinquentDate)
			{
				TimeSpan difference = bill.DueDate - storedBill.DueDate;
				bill.DelinquentDate = bill.DelinquentDate.Add(difference);
			}
			return result;
		}
		#endregion
		#endregion
		#endregion

		#region Utility (Private) Methods

		/// <summary>
		/// Loads the message text by resource ID, starting from the ID itself. It shows the text in
		/// an OK box when no control ID is given (the default string), or as a validation message
		/// on the named control. A failed resource load adds FAILEDOperation.
		/// </summary>
		private Result DisplayMessage(string p_strMsgID, string p_strControlID)
		{
			Result result = Result.Success;
			string strResult = p_strMsgID;
			result += ServerApplication.Strings.LoadLocalString(ref strResult, this, p_strMsgID);

			if (result.IsSuccess)
			{
				if (p_strControlID.Equals(NullDefault.StringDefault))
					result += OpenMessageBox(strResult, CmdShowMessageBox.MessageBoxType.MsgboxOK);
				else
					result += this.Page.AddCommand(
						new CmdSetValidationMsg(GetDecoratedName(p_strControlID), strResult));
				if (!result.IsSuccess)
					result+= new Result( this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
						"Display Message failed in DisplayMessage().");
			}
			else
				result+= new Result( this, ResultCodesApplet.FAILEDOperation, ResultSeverity.Error,
					"Unable to read resource file in DisplayMessage().");

			return result;
		}

		/// <summary>
		/// Opens a Yes/No box with the resource text and No as the default; the answer goes to
		/// OnConfirmAdjustBillZero.
		/// </summary>
		private Result ConfirmAdjustToZero(string messageID)
		{
			Result result = Result.Success;

			string s = NullDefault.StringDefault;
			result += ServerApplication.Strings.LoadLocalString(ref s, this, messageID);
			if(result.IsSuccess)
			{
				result += OpenMessageBox(s,CmdShowMessageBox.MessageBoxType.MsgboxYesNo,
					OnConfirmAdjustBillZero, CmdShowMessageBox.MessageBoxButton.No);
			}
			return result;
		}


		#endregion

		#region Action Link Methods

		/// <summary>
		/// Destroyed or closed accounts, unposted bills and reversed bills hide every action link,
		/// including both dispute links. Otherwise each link also needs its access right. Reverse
		/// also needs the most current bill with a delinquent date after today; Penalize needs
		/// CanPenalize and Waive needs CanWaivePenalty. The dispute links need no access right.
		/// </summary>
		private Result SetActionLinksVisibility(IBill bill)
		{
			Result result = Result.Success;

			bool blnRestrictActions = (bill.Account.Status == AccountStatus.Destroyed ||
				bill.Account.Status == AccountStatus.Closed || !bill.IsPosted || bill.IsReversed);

            bool blnAdjustBillZero = !blnRestrictActions && CurrentUser.HasAccess(BillInfoViewerApplet.accid_AdjustToZero);

			bool blnBillReversal = !blnRestrictActions 
										&& bill.IsMostCurrent && bill.DelinquentDate > ServerApplication.GetDateToday()
										&& CurrentUser.HasAccess(BillInfoViewerApplet.accid_ReverseBill);

			bool blnProjectBillPenalty = !blnRestrictActions && CurrentUser.HasAccess(BillInfoViewerApplet.accid_ProjectPenalty);

			bool blnPenalizeBill = !blnRestrictActions && CanPenalize(bill) && CurrentUser.HasAccess(BillInfoViewerApplet.accid_PenaltyAssessment);

			bool blnWaivePenalty = !blnRestrictActions && CanWaivePenalty(bill) && CurrentUser.HasAccess(BillInfoViewerApplet.accid_WaivePenalty);

			bool blnWriteOff = !blnRestrictActions && CurrentUser.HasAccess(BillInfoViewerApplet.accid_WriteOff);

            bool blnDisputes = !blnRestrictActions;
			result += ToggleActionLinks(blnAdjustBillZero,blnBillReversal,blnProjectBillPenalty,blnPenalizeBill,blnWaivePenalty,blnWriteOff,blnDisputes);
			return result;
		}

		/// <summary>
		/// True when any line item has a penalty code, is not fully penalized, is Active, has a
		/// penalty date already passed and a positive principal plus principal adjustment, and the
		/// bill's delinquent date has passed. Principal 40 with an adjustment of -40 gives 0, so
		/// that item does not qualify.
		/// </summary>
		private bool CanPenalize(IBill bill)
		{
			foreach (ILineItem item in bill.LineItems)
			{
				if (item.LineItemSetup.PenaltyCode.Code.Trim() != NullDefault.StringDefault
					&& !item.IsFullyPenalized && item.PenaltyDate < DateTime.Now && bill.DelinquentDate <= DateTime.Now
					&& item.PendingType == LineItemPendingStatus.Active 
					&& (item.Principal + item.PRAdjustment) > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when any line item's penalty plus penalty adjustment is above 0; for example 15 and
		/// -15 give 0, so that item does not count.
		/// </summary>
		private bool CanWaivePenalty(IBill bill)
		{
			foreach (ILineItem item in bill.LineItems)
			{
				if ((item.Penalty + item.PEAdjustment) > 0)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Queues one Visible command per link label; the two dispute links share a single flag.
		/// </summary>
		private Result ToggleActionLinks(bool showAdjustToZero, bool showReverseBill, bool showProjectPenalty, bool showPenalizeBill, bool showWaivePenalty, bool showWriteOff, bool showDisputes)
		{
			Result result = Result.Success;

			result += Page.AddCommand(new CmdSetControlAttribute("lblAdjustBillto0", "Visible", showAdjustToZero));
			result += Page.AddCommand(new CmdSetControlAttribute("lblReverseBill", "Visible", showReverseBill));
			result += Page.AddCommand(new CmdSetControlAttribute("lblProjectBillPenalty", "Visible", showProjectPenalty));
			result += Page.AddCommand(new CmdSetControlAttribute("lblPenalizeBill", "Visible", showPenalizeBill));
			result += Page.AddCommand(new CmdSetControlAttribute("lblWaivePenalty", "Visible", showWaivePenalty));
			result += Page.AddCommand(new CmdSetControlAttribute("lblWriteOff", "Visible", showWriteOff));
			result += Page.AddCommand(new CmdSetControlAttribute(BillInfoViewerApplet._DISPUTEBILLLabel, "Visible", showDisputes));
			result += Page.AddCommand(new CmdSetControlAttribute(BillInfoViewerApplet._DISPUTELINEITEMSLABEL, "Visible", showDisputes));

			return result;
		}
		#endregion
		#endregion
	}
}
