/*
 * Opens the bill info viewer over HTTP for bills from the reloaded test data and checks its access
 * rule, summary header, tabs and Previous/Next. Tabs are switched by clicking their postback
 * controls, and the checks read the page text or field values through Browser.
 */
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>The Bill Info Viewer opened from its start URL: header, tabs and Previous/Next, through the running host.</summary>
	public class ViewerTests
	{
		public ViewerTests()
		{
			Host.Ensure();
			Host.LoadData();
		}

		/// <summary>
		/// p_query is appended after the applet name. For example, key=101 opens bill 101, and
		/// keys=101,102 gives the list that Previous and Next walk.
		/// </summary>
		public static Browser Open(string p_query)
		{
			return new Browser().Open("/Start.axd?applet=Welririx.Billing.BillInfoViewerApplet&" + p_query);
		}

		[Fact]
		public void OpeningNeedsTheViewAccessRightAndAKey()
		{
			try
			{
				// The access row is deleted and then restored in the finally block, so the
				// missing-key check below runs with the right back in place.
				Host.Sql("DELETE FROM UserAccess WHERE UserName = 'clerk' AND AccessId = 8468");
				Assert.Contains("You do not have the access right", Open("key=101").Text);
			}
			finally
			{
				Host.LoadData();
			}
			// Without a key parameter, the viewer is expected to report an invalid key.
			Assert.Contains("Invalid Bill key in InitView()", new Browser().Open("/Start.axd?applet=Welririx.Billing.BillInfoViewerApplet").Text);
		}

		[Fact]
		public void HeaderAndSummaryTabShowTheBill()
		{
			Browser browser = Open("key=101");

			Assert.Contains("A-101", browser.Text);
			Assert.Contains("Springfield,IL 62701", browser.Text);
			Assert.Contains("Unpaid Amount of $105.00 as of Today", browser.Text);
			Assert.Equal("190.00", browser.Value("ebBillAmount"));
			Assert.Equal("-10.00", browser.Value("ebAdjustments"));
			Assert.Equal("-60.00", browser.Value("ebPayments"));
			// Bill 101 is expected to have no penalize label, while bill 105 below has one.
			Assert.DoesNotContain("lblPenalizeBill", browser.Html);

			browser = Open("key=105");
			Assert.Contains("Bill is in dispute for HIGHBILL", browser.Text);
			Assert.Contains("but was revesed due to NSF", browser.Text);
			Assert.Contains("Past Due since", browser.Text);
			Assert.DoesNotContain("ttBillTo", browser.Html);
			Assert.Contains("lblPenalizeBill", browser.Html);

			Assert.Contains("Direct Debit Payment DD55-12", Open("key=104").Text);
			Assert.Contains("1 line item(s) of this bill in dispute", Open("key=103").Text);
			// Bill 108 is expected to offer no reverse label, matching its refused reversal in
			// RuleTests.
			Assert.DoesNotContain("lblReverseBill", Open("key=108").Html);
		}

		[Fact]
		public void BillTabShowsAppliedAmountsAdjustmentsAndOutstandingTotals()
		{
			Browser browser = Open("key=101").Click("tabPageBill");

			Assert.Equal("80.00", browser.Value("ebPrincipalOutstanding"));
			Assert.Equal("80.00", browser.Value("ebTotalOutstanding"));
			Assert.Equal("-75.00", browser.Value("ebTotalPaid"));
			Assert.Contains("CASH Jane Doe $60.00 ($60.00)", browser.Text);
			Assert.Contains("Leak credit $10.00 Account $10.00", browser.Text);
			Assert.Contains("Deposit refund $15.00 Deposit $15.00", browser.Text);
			Assert.Contains("Is Cycle", browser.Text);

			browser = Open("key=103").Click("tabPageBill");
			Assert.Contains("Budgeted amount: $100.00", browser.Text);
			// The budget line appears only on bills that have one; bill 101 has none.
			Assert.DoesNotContain("Budgeted amount", Open("key=101").Click("tabPageBill").Text);
		}

		[Fact]
		public void BillPrintTabShowsMessagesAndOutputDate()
		{
			Browser browser = Open("key=101").Click("tabPageBillPrint");

			Assert.Equal("Jane Doe", browser.Value("ebBillTo"));
			Assert.Contains("THANKS: \"Thank you for paying on time\"", browser.Text);
			Assert.Contains("Output generated on 11/5/2026", browser.Text);
			// Html is checked rather than Text, so the control must be absent from the markup, not
			// just hidden.
			Assert.DoesNotContain("gaCopiedto", browser.Html);
		}

		[Fact]
		public void LineItemsTabShowsTransactionsUnderTheirLineItems()
		{
			Browser browser = Open("key=101").Click("tabPageLineItem");

			Assert.Contains("Water service", browser.Text);
			Assert.Contains("103", browser.Text);
			Assert.Contains("Pat Smith", browser.Text);
			Assert.Contains("Deposit", browser.Text);
			// Bill 102 is expected to have no grdDeptLineItem grid in its markup.
			Assert.DoesNotContain("grdDeptLineItem", Open("key=102").Click("tabPageLineItem").Html);
		}

		[Fact]
		public void NextAndPreviousShowTheNeighbouringBillOnTheSelectedTab()
		{
			// The tab chosen before Next stays selected, so the next bill's payments show at once.
			Browser browser = Open("key=101&keys=101,102").Click("tabPageBill").Click("btnNext");

			Assert.Contains("B-102", browser.Text);
			Assert.Contains("CASH Jane Doe $80.00", browser.Text);
			Assert.Contains("B-101", browser.Click("btnPrevious").Text);
			// With nonextprevious=true, the btnNext input tag must carry the disabled attribute.
			Assert.Contains("disabled", System.Text.RegularExpressions.Regex.Match(Open("key=101&nonextprevious=true").Html, "<input[^>]*btnNext[^>]*>").Value);
		}
	}
}
