/*
 * Drives the bill search screen. InitView opens LookupBill.ascx only for users who pass an access
 * check; InitialLoad then hides the Select button, makes Search validate the page and fills the
 * drop-downs from the YesNoBlank and BillDate lists that an IBill component reads from a
 * configuration file. PerformSearch clears a bill run number that is not an integer, binds the
 * date range to the column chosen in ddbDate and searches with an extra BillKey condition. Each
 * OnClick*Popup method opens a child applet with the field's current value, and its paired close
 * handler copies a column of the first selected row back into a field. Results accumulate through
 * += so later steps can test IsSuccess.
 */
namespace Welririx.Billing
{
	using System;
	using System.Data;
	
	using Welririx.Core;
	using Welririx.Core.Business;
	using Welririx.Core.Data;
	using Welririx.Search;
	using Welririx.UI.Web;
	using Welririx.UI.Web.Controls;
	using Welririx.UI.Web.Controls.Data;
	using Welririx.UI.Web.Events;
	using Welririx.Web;

	/// <summary>
	///		Search applet used to look up bills.
	/// </summary>
	public class LookupBillApplet : SearchApplet
	{
		/// <summary>
		/// Appended to PagePath by PageUrl to give the search page that InitView opens.
		/// </summary>
		private const string m_BILL_LOOKUPPage			= "LookupBill.ascx";
		/// <summary>
		/// Moniker handed to NewComponent in GetDropDownList to create the IBill that reads the
		/// drop-down lists.
		/// </summary>
		private const string m_BILL_Moniker				= "Welririx.Billing.Bill";
		private const string m_DEFAULT_NAVIGATION_BAR	= "SearchDefaultNavBar";
		/// <summary>
		/// Child applets opened by the popup handlers below; each is called with the current field
		/// value and a callback that runs when it closes.
		/// </summary>
		private const string m_BILLLOOKUPBILLTYPEApplet	= "Welririx.Billing.TransactionLookupBillTypePopupApplet";
		private const string m_ACCOUNTNUMBERPOPUPApplet	= "Welririx.Billing.AccountNumberPopupApplet";
		private const string m_BILLNUMBERPOPUPApplet	= "Welririx.Billing.TransactionLookupBillNumberPopupApplet";
		private const string m_BILLRUNNUMBERPOPUPApplet	= "Welririx.Billing.BillRunNumberPopupApplet";

		/// To clean up state settings.
		/// Overrides the base CleanUpStateSettings() method
		protected override void CleanUpStateSettings()
		{
			base.CleanUpStateSettings();
		}

		protected override string PageUrl
		{
			get{
				// For example, a PagePath of Billing/BillInfoViewer yields
				// Billing/BillInfoViewer/LookupBill.ascx.
				return PagePath + "/" + m_BILL_LOOKUPPage;
			}
		}
		public override Result InitView() 
		{
			Result l_result = Result.Success;
			// When the access check fails, base.InitView is skipped and Success is still returned,
			// so the caller sees no error while the view is not initialised.
			if (CurrentUser.HasAccess(8476)) {
				l_result += base.InitView(false, PageUrl);
			}
			return l_result;
		}

		protected override Result InitialLoad()
		{
			Result l_result = Result.Success;
			
			l_result += base.InitialLoad();
			// Each later step runs only while the accumulated result is a success; if the Select
			// button is missing, for instance, neither drop-down list is loaded.
			if(l_result.IsSuccess) 
			{
				l_result += SetNavBarButtonsOnLoad();
				if(l_result.IsSuccess) 
				{
					// YesNoBlank fills both the posted and the paid-status drop-downs, and
					// BillDate fills the date-type drop-down that BindControls reads during a
					// search.
					l_result += GetDropDownList("YesNoBlank");
					if(l_result.IsSuccess) 
					{
						l_result += GetDropDownList("BillDate");
					}
				}
			}

			return l_result;
		}
		/*********************************************************************
		 * Name: PerformSearch
		 * The user searches based on search critieria in the center of the  
		 * search screen.It calls the BindControls()to bind 
		 * the searchrange date values 
		 * Add the search Where operator collection for  
		 * the bill key 
		 *********************************************************************/
		public  override Result PerformSearch()
		{
			Result l_result = Result.Success;
			object BillRunKey;
			
			try {
				// A non-null, non-empty bill run value must parse as an int; the parsed number is
				// discarded, so the call serves only as a check.
				BillRunKey =  GetControlValueContaining("ebBillRunNo");
				if(BillRunKey !=null && Converter.CastToString(BillRunKey).Length > 0) {
					int.Parse(Converter.CastToString(BillRunKey));
				}
			}
			catch {
				// Any parse failure, such as 12a or a value beyond int range, lands here and
				// blanks the field before the search reads it.
				SetControlValueContaining("ebBillRunNo", "");
			}
			
			// The Result of BindControls is not added to l_result, so a missing date range control
			// does not stop the search.
			BindControls();

			DBOperativeCollection l_NavigationCriteria =new DBOperativeCollection();
			// Every search carries the extra condition Bill.BillKey not equal to 1, added to the
			// criteria the base class collects from the page.
			l_NavigationCriteria.Add(new IDOperativeByCommonID("Billing","Bill.BillKey",ComparisonOperator.NotEqual,1)) ;
			l_result +=base.PerformSearchAddingWhereOps(l_NavigationCriteria);
			
			return l_result;
		}

		public Result OnClickBillTypePopup()
		{
			Result l_result = Result.Success;

			string l_BillType = Converter.CastToString(GetControlValueContaining( "ebBillType"));		
			// The current bill type text seeds the popup, and OnBillTypePopupClose receives the
			// grid state when it closes.
			l_result +=  CallChildApplet(m_BILLLOOKUPBILLTYPEApplet,new EventDelegate(OnBillTypePopupClose),l_BillType);
			return l_result;
		}

		public Result OnBillTypePopupClose(params object[] p_GridState)
		{
			Result l_result = Result.Success;
			if (p_GridState != null && p_GridState.Length >0)
			{
				// The first argument is cast directly, so it must be a GridState; the other close
				// handlers use as with a null check instead.
				GridState l_State = (GridState)p_GridState[0];
				if(l_State.SelectedRows.Count > 0)
				{
					// Only the first selected row is used; its BillType.BillType cell is written
					// into the ebBillType field.
					string l_BillType = Converter.CastToString (l_State.SelectedRows[0].Cells["BillType.BillType"].Value);		
					l_result +=  base.SetControlValueContaining("ebBillType" ,l_BillType);		

				}
			}


			return l_result;
		}

		public Result OnClickBillNumberPopup()
		{
			Result l_result = Result.Success;

	
			object l_BillNumber = GetControlValueContaining("ebBillNo");
			// Nothing is opened when the field value is null; an empty string still opens the
			// popup.
			if (l_BillNumber != null) 
			{
				string l_strBillNumber = Converter.CastToString(l_BillNumber);
				l_result +=  CallChildApplet(m_BILLNUMBERPOPUPApplet,new EventDelegate(OnBillNumberPopupClosed),l_strBillNumber );
			}

			return l_result;
		}

		public Result OnBillNumberPopupClosed(params object[] p_SelectedBillInfo)
		{
			Result l_result = Result.Success;
			if (p_SelectedBillInfo !=null && p_SelectedBillInfo.Length >0)
			{
				GridState l_State = p_SelectedBillInfo[0] as GridState;	
				if (l_State != null && l_State.SelectedRows.Count > 0) 
				{
					GridState.GridRow l_CurrentGridRow = l_State.SelectedRows[0];
					string l_BillNumber = Converter.CastToString(l_CurrentGridRow.Cells["Bill.BillNumber"].Value);
					// The value goes to the control that raised the event, named by
					// VContext.SourceID, and its Result replaces l_result rather than adding to
					// it.
					l_result = SetControlValue(VContext.SourceID ,l_BillNumber);
				}

			}

	
			return l_result;
		}

		public Result OnClickBillRunNumberPopup()
		{
			Result l_result = Result.Success;

	
			object l_BillRunNumber = GetControlValueContaining("ebBillRunNo");
			if (l_BillRunNumber != null) 
			{
				// Unlike the bill and account numbers, the bill run value is passed to the child
				// applet as an int.
				int l_iBillRunNumber = Converter.CastToInt(l_BillRunNumber);
				l_result +=  CallChildApplet(m_BILLRUNNUMBERPOPUPApplet,new EventDelegate(OnBillRunNumberPopupClosed),l_iBillRunNumber );
			}

			return l_result;
		}

		public Result OnBillRunNumberPopupClosed(params object[] p_SelectedBillRunInfo)
		{
			Result l_result = Result.Success;
			if (p_SelectedBillRunInfo !=null && p_SelectedBillRunInfo.Length >0)
			{
				GridState l_State = p_SelectedBillRunInfo[0] as GridState;	
				if (l_State != null && l_State.SelectedRows.Count > 0) 
				{
					GridState.GridRow l_CurrentGridRow = l_State.SelectedRows[0];
					// The BillRun.BillRunKey cell of the first selected row is written back as an
					// int to the raising control.
					int l_BillRunNumber = Converter.CastToInt(l_CurrentGridRow.Cells["BillRun.BillRunKey"].Value);
					l_result = SetControlValue(VContext.SourceID ,l_BillRunNumber);
				}

			}

	
			return l_result;
		}

		public Result OnClickAccountNumberPopup()
		{
			Result l_result = Result.Success;

	
			object l_AccountNumber = GetControlValueContaining("ebAccountNo");
			if (l_AccountNumber != null) 
			{
				string l_AccountNo = Converter.CastToString(l_AccountNumber);
				// The account number is passed as text; OnAccountNumberPopupClosed copies
				// Account.Number from the first selected row into the raising control.
				l_result +=  CallChildApplet(m_ACCOUNTNUMBERPOPUPApplet,new EventDelegate(OnAccountNumberPopupClosed),l_AccountNo);
			}

			return l_result;
		}

		public Result OnAccountNumberPopupClosed(params object[] p_SelectedAccountInfo)
		{
			Result l_result = Result.Success;
			if (p_SelectedAccountInfo !=null && p_SelectedAccountInfo.Length >0)
			{
				GridState l_State = p_SelectedAccountInfo[0] as GridState;	
				if (l_State != null && l_State.SelectedRows.Count > 0) 
				{
					GridState.GridRow l_CurrentGridRow = l_State.SelectedRows[0];
					string l_AccountNumber = Converter.CastToString(l_CurrentGridRow.Cells["Account.Number"].Value);
					l_result = SetControlValue(VContext.SourceID ,l_AccountNumber);
				}

			}

	
			return l_result;
		}
		#region Private methods
		/*********************************************************************
		   Name: SetNavBarButtonsOnLoad
		   Hides the Select button on the navigation bar and makes the 
		   Search button validate the page controls.
		   **********************************************************************/
		private Result SetNavBarButtonsOnLoad()
		{
			Result l_result = Result.Success;
			/// Setting Select button on the Navigation bar to be invisible
			Welririx.UI.Web.Controls.Button oSelectButton = (Welririx.UI.Web.Controls.Button)FindControl("SearchSelectButton");
			if (oSelectButton !=null)
			{
				oSelectButton.Visible = false;
			}
			else {
				l_result += new Result(this,
					ResultCodesApplet.NOTFOUNDControl,
					ResultSeverity.Error,
					"Button SearchSelectButton not found in SetNavBarButtonsOnLoad()." );
			}
			// The Search button is looked up only if the Select button was found; a missing Select
			// button returns one NOTFOUNDControl error and leaves Search unchanged.
			if (l_result.IsSuccess)
			{
				Welririx.UI.Web.Controls.Button oSearchButton = (Welririx.UI.Web.Controls.Button)FindControl("SearchSearchButton");
				if (oSearchButton !=null)
				{
					oSearchButton.ValidatesPageControls = true;
				}
				else {
					l_result += new Result(this,
						ResultCodesApplet.NOTFOUNDControl,
						ResultSeverity.Error,
						"Button SearchSearchButton not found in SetNavBarButtonsOnLoad()." );
				}
			}
			return l_result;
		}

		/*********************************************************************
		 * Name: BindControls
		 * The user searches based on search critieria in the center of the  
		 * search screen. It calls the BindControls()to bind 
		 * the searchrange date values 
		 * *********************************************************************/
		private Result BindControls()
		{   
			Result l_result = Result.Success;
			
			object l_DateType = GetControlValueContaining("ddbDate");

			// If ddbDate yields null, no binding happens and Success is returned.
			if (l_DateType != null) 
			{
				string l_BoundDateType = Converter.CastToString(l_DateType);

				string l_strBind = NullDefault.StringDefault;

				// Maps the drop-down text to a Bill column: Paid Date, for example, becomes
				// PaidDateTime, so both range ends bind to Bill.PaidDateTime. Text that matches no
				// case leaves l_strBind at its default.
				switch (l_BoundDateType)
				{
					case "Due Date":
						l_strBind = "DueDate";
						break;
					case "Delinquent Date":
						l_strBind = "DelinquentDate";
						break;
					case "Paid Date":
						l_strBind = "PaidDateTime";
						break;
					case "Bill Date":
						l_strBind = "BillDate";
						break;
				}

				
				/// Search Range
				SearchRange oSearchRange = (SearchRange)GetControlValueContaining("SearchRange_Date");
				
				// The value returned for SearchRange_Date has already been cast to SearchRange, so
				// it must be that control or null, or the cast throws.
				if(oSearchRange != null) {
					// Both ends of the range bind to the same column, so the range filters a
					// single date field; this needs at least two items in the range.
					oSearchRange.Items[0].Bind = "Bill." + l_strBind;
					oSearchRange.Items[1].Bind = "Bill." + l_strBind;
				}
				else {
					l_result += new Result(this,
						ResultCodesApplet.NOTFOUNDControl,
						ResultSeverity.Error,
						"SearchRange Control not found in BindControls()." );
				}
			}
			
			return l_result;
		}

		/// Get the DropDown values using the XML Configuration file
		private Result GetDropDownList(string p_NodeType)
		{   
			Result l_result = Result.Success;
			
			/// get an instance of Bill	
			IBill l_Bill = NewComponent(m_BILL_Moniker, CurrentUser) as IBill;
			
			/// l_Bill instance not NULL
			if (l_Bill != null) 
			{
				DataTable l_dtableListOfValues = new DataTable();
				
				/// Get values into datatable from XML configuration file
				l_result +=  l_Bill.GetListFromConfigFile(p_NodeType, ref l_dtableListOfValues);
				
				/// l_Bill.GetListFromConfigFile returns no errors 
				/// (file exisits and the node exists on the file)
				if (l_result.IsSuccess) 
				{
					/// node on file does not exist
					if (l_result.Code == Bill.NOTFOUNDListNode) 
					{
						// A missing node comes back as a successful result carrying the
						// NOTFOUNDListNode code. The message id is built from the node name, so
						// YesNoBlank gives INVALIDNodeYESNOBLANK.
						l_result += DisplayMessage("INVALIDNode" + p_NodeType.ToUpper(), CmdShowMessageBox.MessageBoxType.ERR);
					}
					else
					{
						
						/// fill up the dropdown item
						l_result += PopulateDropDown(p_NodeType, l_dtableListOfValues);
					}
				}
					/// No file found on the folder
				else if (l_result.Code == Bill.NOTFOUNDListFile) 
				{
					
					// Assigning rather than adding lets the outcome of showing the message replace
					// the file error, so if the box opens, InitialLoad carries on with a success.
					l_result = DisplayMessage("NOTFOUNDFile", CmdShowMessageBox.MessageBoxType.ERR);
				}
					/// some kind of general error ocurred
				else {
					// Any other failure keeps the original error and adds a FAILEDOperation
					// result.
					l_result +=  new Result(this,
						ResultCodesApplet.FAILEDOperation,
						ResultSeverity.Error,
						"General Error to Populate DropDown  in GetDropDownListValues()." );
				}
			}
				/// Bill instance is NULL
			else
			{
				// A null component skips the file lookup and returns a NULLComponent error.
				l_result +=  new Result(this,
					ResultCodesApplet.NULLComponent,
					ResultSeverity.Error,
					"Bill Object is Null in GetDropDownListValues()." );
			}
			return l_result;
		}

		/// <summary>
		/// This method populates in the dropdownbox controls in the Search Lookup tab.
		/// </summary>
		private  Result PopulateDropDown(string p_NodeType,DataTable p_dtableListOfValues) 
		{
			Result l_result = Result.Success;
			// Node types other than YesNoBlank and BillDate fill nothing and return Success.
			if (p_NodeType.Equals("YesNoBlank")) 
			{
				// Drop-downs are found by their SearchCombo_ prefixed IDs. The paid-status box is
				// filled only if the posted box was found, and both get the same table.
				DropDownBox l_dropDownBoxPosted = (DropDownBox)FindControl("SearchCombo_ddbPosted");
				if (l_dropDownBoxPosted != null)
				{
					FillDropDown(l_dropDownBoxPosted, p_dtableListOfValues);
				}
				else {
					l_result += new Result(this,
						ResultCodesApplet.NOTFOUNDControl,
						ResultSeverity.Error,
						"ddbPosted DropDown Control not found in PopulateDropDown()." );
				}
				if (l_result.IsSuccess)
				{
					DropDownBox l_dropDownBoxPaidStatus = (DropDownBox)FindControl("SearchCombo_ddbPaidStatus");
					if (l_dropDownBoxPaidStatus != null)
					{
						FillDropDown(l_dropDownBoxPaidStatus, p_dtableListOfValues);
					}
					else {
						l_result += new Result(this,
							ResultCodesApplet.NOTFOUNDControl,
							ResultSeverity.Error,
							"ddbPaidStatus DropDown Control not found in PopulateDropDown()." );
					}
				}
			}
			else if (p_NodeType.Equals("BillDate"))
			{
				DropDownBox l_dropDownBoxDate = (DropDownBox)FindControl("SearchCombo_ddbDate");
				if (l_dropDownBoxDate != null)
				{
					FillDropDown(l_dropDownBoxDate, p_dtableListOfValues);
				}
				else {
					l_result += new Result(this,
						ResultCodesApplet.NOTFOUNDControl,
						ResultSeverity.Error,
						"ddbDate DropDown Control not found in PopulateDropDown()." );
				}
			}
			return l_result;
		}

		/// <summary>
		/// This method actually fills in the dropdownbox control.
		/// </summary>
		private void FillDropDown(DropDownBox p_ddBox, DataTable p_dtableListOfValues) 
		{
			for (int index = 0 ; index < p_dtableListOfValues.Rows.Count ; index++) 
			{
				// Each row supplies its id and value columns to a new item. Items are appended
				// without clearing, so loading the same list twice duplicates them; an empty table
				// adds none.
				p_ddBox.Items.Add(new DropDownItem(Converter.CastToString(p_dtableListOfValues.Rows[index]["id"]),Converter.CastToString(p_dtableListOfValues.Rows[index]["value"]),String.Empty));
			}
		}

		/// <summary>
		/// This method displays a localized message in a message box.
		/// </summary>
		private Result DisplayMessage(string p_id,CmdShowMessageBox.MessageBoxType p_MsgType)
		{
			Result l_result = Result.Success;
			// Starting from the raw id means the id itself is shown when no string table is
			// loaded; LoadLocalString replaces it with the localized text through the ref
			// argument.
			string l_Messageid = p_id;
			if (Welririx.Core.ServerApplication.Strings !=null)
			{
				l_result += Welririx.Core.ServerApplication.Strings.LoadLocalString(ref l_Messageid,this,p_id,new string[0]);
			}
			// No box is opened if localization failed or produced an empty text.
			if (l_result.IsSuccess && l_Messageid !=null && l_Messageid.Length > 0)
			{
				l_result += OpenMessageBox(l_Messageid,p_MsgType);
			}
			return l_result;
		}
		#endregion

		/// <summary>
		///		<para>Defines custom result codes for the applet.</para>
		/// </summary>
		public struct ResultCodesApplet
		{
			/// <summary>
			/// Codes paired with ResultSeverity.Error in the error results this class builds:
			/// missing controls, a null Bill component and other drop-down load failures.
			/// </summary>
			public static long NOTFOUNDControl = 0L;
			public static long NULLComponent = 1L;
			public static long FAILEDOperation = 2L;
		}
	}
}
