/*
 * Opens the bill viewer through ViewerTests with one bill key, clicks its buttons, tabs, links and
 * grid cells, answers confirmations by posting "Yes" or "No" as __dialog, and checks both the
 * returned page and the rows read back through Host.Scalar. Actions that open a child applet show
 * up as "Child applet: type (arguments)" text, and the tests click __child before using the viewer
 * again. Some tests change rows with Host.Sql midway to test how the viewer reacts to data it did
 * not write.
 */
using System;
using System.Linq;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>The Bill Info Viewer's actions and links, clicked in the viewer opened from its start URL.</summary>
	public class ActionTests
	{
		/// <summary>
		/// xUnit builds a new instance for each [Fact], so Ensure and LoadData run before every
		/// test.
		/// </summary>
		public ActionTests()
		{
			Host.Ensure();
			Host.LoadData();
		}

		/// <summary>
		/// Builds the query part, so "107" opens ViewerTests.Open("key=107").
		/// </summary>
		private static Browser Open(string p_key)
		{
			return ViewerTests.Open("key=" + p_key);
		}

		/// <summary>
		/// The column may be an expression: Stored("to_char(DueDate, 'YYYY-MM-DD')", "107") sends
		/// SELECT to_char(DueDate, 'YYYY-MM-DD') FROM Bill WHERE BillKey = 107.
		/// </summary>
		private static string Stored(string p_column, string p_billKey)
		{
			return Host.Scalar("SELECT " + p_column + " FROM Bill WHERE BillKey = " + p_billKey);
		}

		[Fact]
		public void EditAndSaveStoreTheDueDateAndMoveTheDelinquentDateThatFellOnIt()
		{
			// 35 days out, to differ from the seeded due date that the failed save must leave at
			// 30 days out.
			DateTime due = DateTime.Today.AddDays(35);
			Browser browser = Open("107").Click("btnEdit");
			Assert.True(browser.Enabled("ebDueDateStatus"));

			// Month 31 is invalid, so the save must be rejected with "Not a date" and nothing
			// stored.
			browser.Click("btnSave", "ebDueDateStatus", "31/31/2026");
			Assert.Contains("Not a date", browser.Text);
			Assert.Equal(DateTime.Today.AddDays(30).ToString("yyyy-MM-dd"), Stored("to_char(DueDate, 'YYYY-MM-DD')", "107"));

			browser.Click("btnSave", "ebDueDateStatus", due.ToString("MM/dd/yyyy"));
			// The entered date is stored as the last second of that day, and the delinquent date
			// is moved to the same day.
			Assert.Equal(due.ToString("yyyy-MM-dd") + " 23:59:59", Stored("to_char(DueDate, 'YYYY-MM-DD HH24:MI:SS')", "107"));
			Assert.Equal(due.ToString("yyyy-MM-dd"), Stored("to_char(DelinquentDate, 'YYYY-MM-DD')", "107"));
			// Reopened, the box shows no leading zeros: a date entered as 03/05 comes back as 3/5.
			Assert.Equal(due.ToString("M/d/yyyy"), Open("107").Value("ebDueDateStatus"));
		}

		[Fact]
		public void EditAndSaveStoreTheBillToAddressOnTheBillPrintTab()
		{
			// The address boxes are on the Bill Print tab, so that tab is clicked before Edit.
			Browser browser = Open("101").Click("tabPageBillPrint").Click("btnEdit");
			Assert.True(browser.Enabled("ebBillToCity"));

			// Trailing arguments are field and value pairs filled in before btnSave is clicked.
			browser.Click("btnSave", "ebBillTo", "John Roe", "ebBillToCity", "Peoria", "ebBillToZip", "61602");

			Assert.Equal("John Roe", Stored("BillTo", "101"));
			Assert.Equal("Peoria", Stored("City", "101"));
			// The reopened page shows city, state and zip as "City,ST Zip".
			Assert.Contains("Peoria,IL 61602", Open("101").Text);
		}

		[Fact]
		public void AdjustToZeroAsksThenAdjustsUpToOneDollarOnly()
		{
			Browser browser = Open("106").Click("lblAdjustBillto0");
			Assert.Contains("Adjust the unpaid amount of this bill to zero?", browser.Text);
			browser.Post("__dialog", "No");
			Assert.Equal("False", Stored("IsPaid", "106"));

			// The question is asked again; only the Yes answer marks bill 106 paid.
			browser.Click("lblAdjustBillto0").Post("__dialog", "Yes");
			Assert.Contains("The bill was adjusted to zero.", browser.Text);
			Assert.Equal("True", Stored("IsPaid", "106"));

			// Bill 101 is the case beyond the one-dollar limit named by the test and must be
			// refused.
			browser = Open("101").Click("lblAdjustBillto0").Post("__dialog", "Yes");
			Assert.Contains("cannot be adjusted to zero", browser.Text);
			// Keys 1 and 101 are skipped, so the single row left is the adjustment made for bill
			// 106; the refused one added none.
			Assert.Equal("1", Host.Scalar("SELECT COUNT(*) FROM Adjustment WHERE AdjustmentKey > 1 AND AdjustmentKey <> 101"));
		}

		[Fact]
		public void ReverseBillAsksThenReversesOrRefuses()
		{
			Browser browser = Open("107").Click("lblReverseBill");
			Assert.Contains("Reverse this bill?", browser.Text);
			browser.Post("__dialog", "Yes");
			Assert.Contains("Bill was Reversed", browser.Text);
			Assert.DoesNotContain("lblReverseBill", browser.Html);
			Assert.Equal("True", Stored("IsReversed", "107"));

			browser = Open("101").Click("lblReverseBill");
			// The bill is marked reversed after the question is shown but before it is answered,
			// so the refusal proves the state is checked again on Yes.
			Host.Sql("UPDATE Bill SET IsReversed = true WHERE BillKey = 101");
			Assert.Contains("This bill cannot be reversed", browser.Post("__dialog", "Yes").Text);
		}

		[Fact]
		public void PenaltyAndWriteOffActionsAskForTheirChildApplets()
		{
			Browser browser = Open("105").Click("lblPenalizeBill");
			Assert.Contains("Assess the penalties of this bill now?", browser.Text);
			// Each action passes its own mode (Actual, Projected, WaivePenalty) to the penalty
			// applet.
			Assert.Contains("Child applet: Welririx.Billing.PenaltyRunOneOffApplet (Welririx.Billing.Bill, Actual,", browser.Post("__dialog", "Yes").Text);
			Assert.Contains("PenaltyRunOneOffApplet (Welririx.Billing.Bill, Projected,", browser.Click("__child").Click("lblProjectBillPenalty").Text);
			Assert.Contains("PenaltyRunWaivePenaltyApplet (Welririx.Billing.Bill, WaivePenalty,", browser.Click("__child").Click("lblWaivePenalty").Text);
			Assert.Contains("Child applet: Welririx.Billing.WriteOffApplet (Welririx.Billing.Bill)", browser.Click("__child").Click("lblWriteOff").Text);
			Assert.Contains("B-105", browser.Click("__child").Text);

			// Once line item 108 has a negative penalty adjustment, the waive link is no longer
			// offered.
			Host.Sql("INSERT INTO AccountTransaction (AccountTransactionKey, LineItemKey, TransactionType, IsPenalty, Amount) VALUES (118, 108, 'Adjustment', true, -5)");
			Assert.DoesNotContain("lblWaivePenalty", Open("105").Html);
		}

		[Fact]
		public void DisputeFollowsTheBudgetBillingPendingStateAction()
		{
			// Bill 101 opens the dispute applet at once, with no question.
			Assert.Contains("Child applet: Welririx.Billing.ManageDisputeApplet (101, 0, 0)", Open("101").Click("lblDisputeBill").Text);

			Browser browser = Open("103").Click("lblDisputeLineItems");
			Assert.Contains("takes them off budget billing", browser.Text);
			// Answering No opens no child applet.
			Assert.DoesNotContain("Child applet:", browser.Post("__dialog", "No").Text);
			Assert.Contains("Child applet: Welririx.Billing.DisputeLineItemsApplet (103, 0, 0)", browser.Click("lblDisputeLineItems").Post("__dialog", "Yes").Text);

			// With this setting set to Disallow, disputing a budget-billed bill is refused
			// outright.
			Host.Sql("UPDATE Setting SET Value = 'Disallow' WHERE Name = 'BudgetBillingPendingStateAction.Disputed'");
			browser = Open("103").Click("lblDisputeBill");
			Assert.Contains("cannot be put in dispute", browser.Text);
			Assert.DoesNotContain("Child applet:", browser.Text);
		}

		[Fact]
		public void ViewBillImageSendsTheStoredOutputOrSaysThereIsNone()
		{
			Browser browser = Open("101").Click("lblViewBillImages");
			// The stored output comes back as the response itself, sent as an attachment named
			// billoutput.html.
			Assert.Equal("<html>Bill B-101</html>", browser.Html);
			Assert.Equal("text/html", browser.Response.Content.Headers.ContentType.MediaType);
			Assert.Contains("billoutput.html", browser.Response.Content.Headers.ContentDisposition.ToString());

			Assert.Contains("There is no view image output data for this bill.", Open("106").Click("lblViewBillImages").Text);
		}

		[Fact]
		public void HeaderAndBillTabLinksAskForTheirChildApplets()
		{
			Assert.Contains("Welririx.Billing.AccountInformationViewerApplet (101)", Open("101").Click("lblAccountNumber").Text);
			Browser browser = Open("101").Click("tabPageBill");
			Assert.Contains("Welririx.Billing.ManageBillTypeApplet (101)", browser.Click("lblBillType2").Text);
			Assert.Contains("Welririx.Billing.BillRunInfoviewerApplet (101)", browser.Click("__child").Click("lblBillRun2").Text);

			// Grid links are posted to the grid's form name with "Method$row":
			// "OnClickTraceNumber$0" clicks that link in row 0.
			string payments = browser.Click("__child").Name("grdPayments");
			Assert.Contains("Welririx.Billing.PaymentInfoviewerApplet (101)", browser.Post(payments, "OnClickTraceNumber$0").Text);
			Assert.Contains("Welririx.Billing.DisputeInfoViewerApplet (102)", browser.Click("__child").Post(payments, "OnClickDisputeInfoviewer_PaymentGrid$0").Text);
			// Row 1 holds a payment with no dispute, which gives a message instead of a child
			// applet.
			Assert.Contains("This payment is not in dispute", browser.Click("__child").Post(payments, "OnClickDisputeInfoviewer_PaymentGrid$1").Text);

			string adjustments = browser.Name("grdAdjustment");
			Assert.Contains("Welririx.Billing.AdjustmentInfoviewerApplet (101)", browser.Post(adjustments, "OnClickInfoviewer_AdjustmentGrid$0").Text);
			Assert.Contains("Welririx.Billing.DepositAdjustmentInfoviewerApplet (101)", browser.Click("__child").Post(adjustments, "OnClickInfoviewer_AdjustmentGrid$1").Text);
		}

		[Fact]
		public void SummaryAndLineItemLinksAskForTheirChildApplets()
		{
			Assert.Contains("Welririx.Billing.PaymentInfoviewerApplet (104)", Open("104").Click("lblDirectDebitRunBatch1").Text);

			Browser browser = Open("105");
			Assert.Contains("Welririx.Billing.DisputeInfoViewerApplet (105, 0, 0)", browser.Click("BillTab_lbl4").Text);
			Assert.Contains("Welririx.Resources.EmployeeViewerApplet (EMP7)", browser.Click("__child").Click("BillTab_lbl8").Text);

			browser = Open("101").Click("tabPageLineItem");
			Assert.Contains("Welririx.Billing.ManageLineItemInfoviewerApplet (102)", browser.Post(browser.Name("grdLineItem"), "OnClickLineItemCode$1").Text);
			// Setting grdLineItem to "0" selects the first line item, and the applet then gets an
			// ArrayList of the selected items, not a Bill.
			Assert.Contains("PenaltyRunWaivePenaltyApplet (System.Collections.ArrayList, WaivePenalty,",
				Open("105").Click("tabPageLineItem").Click("lblWaivePenalty", "grdLineItem", "0").Text);
		}
	}
}
