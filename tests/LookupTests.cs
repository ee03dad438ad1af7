/*
 * Drives the bill lookup page over HTTP through Browser and checks its search filters, date
 * ranges, input cleanup, list-file messages, opening the viewer from a result row, and the popup
 * child applet. Each test starts from a fresh page at START with the test bills reloaded.
 */
using System;
using System.IO;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>The Bill Lookup, driven from its start URL through the running host.</summary>
	public class LookupTests
	{
		private const string START = "/Start.axd?applet=Welririx.Billing.LookupBillApplet";

		/// <summary>
		/// xUnit builds a new instance for every test, so the data is reloaded before each one;
		/// Ensure starts the host only on its first call.
		/// </summary>
		public LookupTests()
		{
			Host.Ensure();
			Host.LoadData();
		}

		/// <summary>
		/// Every search uses a new Browser, and so a new cookie session. It posts the search button
		/// with the given name/value pairs laid over the page's own fields.
		/// </summary>
		private static Browser Search(params string[] p_fieldValuePairs)
		{
			return new Browser().Open(START).Click("SearchSearchButton", p_fieldValuePairs);
		}

		[Fact]
		public void SearchWithTwoCriteriaReturnsOnlyTheMatchingBills()
		{
			Browser browser = Search("ebAccountNo", "A-101", "ddbPaidStatus", "false");

			Assert.Contains("B-101", browser.Html);
			Assert.DoesNotContain("B-102", browser.Html);
			Assert.Contains("B-102", Search("ebAccountNo", "A-101").Html);
			// With no criteria, every bill except key 1 is expected; each result row is counted by
			// its checkbox.
			int rows = System.Text.RegularExpressions.Regex.Matches(Search().Html, "type=\"checkbox\"").Count;
			Assert.Equal(Host.Scalar("SELECT COUNT(*) FROM Bill WHERE BillKey <> 1"), rows.ToString());
		}

		[Fact]
		public void DateRangeSearchesTheChosenDateField()
		{
			string from = DateTime.Today.AddDays(5).ToString("MM/dd/yyyy");
			string to = DateTime.Today.AddDays(12).ToString("MM/dd/yyyy");

			Browser due = Search("ddbDate", "Due Date", "SearchRange_Date$from", from, "SearchRange_Date$to", to);
			Browser delinquent = Search("ddbDate", "Delinquent Date", "SearchRange_Date$from", from, "SearchRange_Date$to", to);

			Assert.Contains("B-101", due.Html);
			Assert.DoesNotContain("B-104", due.Html);
			Assert.Contains("B-104", delinquent.Html);
			Assert.DoesNotContain("B-101", delinquent.Html);
		}

		[Fact]
		public void BillRunNumberThatIsNotANumberIsClearedAndLeftOut()
		{
			// The non-numeric run number must come back blank on the returned page, while the
			// account filter alone still finds B-103.
			Browser browser = Search("ebBillRunNo", "abc", "ebAccountNo", "A-102");

			Assert.Equal("", browser.Value("ebBillRunNo"));
			Assert.Contains("B-103", browser.Html);
		}

		[Fact]
		public void MissingListFileAndMissingNodeShowTheirMessages()
		{
			string file = Path.Combine(Host.Root, "src", "C8.x", "Dev", "App_Data", "BillingLists.xml");
			// The file's text is kept so the finally block can put it back for later tests, even
			// when an assertion fails.
			string kept = File.ReadAllText(file);
			try
			{
				File.Delete(file);
				Assert.Contains("The list configuration file was not found.", new Browser().Open(START).Text);

				// A file holding only YesNoBlank shows that a missing list is reported while the
				// lists that exist still fill their drop-downs.
				File.WriteAllText(file, "<Lists><YesNoBlank><Item id=\"true\" value=\"Yes\" /></YesNoBlank></Lists>");
				Browser browser = new Browser().Open(START);
				Assert.Contains("The list BillDate is missing from the list configuration file.", browser.Text);
				Assert.Contains("<option value=\"true\"", browser.Html);
			}
			finally
			{
				File.WriteAllText(file, kept);
			}
		}

		[Fact]
		public void ResultRowOpensTheViewerWithTheResultsAsPreviousNext()
		{
			Browser browser = Search("ebAccountNo", "A-101");

			// Select$1 is the grid's select event for the row with index 1, which the test expects
			// to be B-102.
			browser.Post(browser.Name("grdBillLookup"), "Select$1");

			Assert.Contains("BillInfoViewer.aspx", browser.Url.AbsolutePath);
			Assert.Contains("B-102", browser.Text);
			Assert.Contains("B-101", browser.Click("btnPrevious").Text);
		}

		[Fact]
		public void PopupAsksForItsChildAppletAndClosingWithoutAResultKeepsTheField()
		{
			Browser browser = new Browser().Open(START);

			browser.Click("ebBillType", "ebBillType", "Residential");
			Assert.Contains("Child applet: Welririx.Billing.TransactionLookupBillTypePopupApplet (Residential)", browser.Text);
			browser.Click("__child");
			Assert.DoesNotContain("Child applet:", browser.Text);
			Assert.Equal("Residential", browser.Value("ebBillType"));
		}
	}
}
