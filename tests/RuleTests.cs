/*
 * Calls the Bill and PaymentCollection components directly against the database that Host fills.
 * It checks the adjust-to-zero limit, reversal refusals, list-file lookups, the disputed line-item
 * count and the payment filters. Every test reloads the data first, and Host.Sql changes rows to
 * build each case.
 */
using System.Collections;
using System.Data;
using System.IO;
using Welririx.Core;
using Xunit;

namespace Welririx.Billing.Tests
{
	/// <summary>The rules of the billing components that the jobs rest on, called directly against the database.</summary>
	public class RuleTests
	{
		public RuleTests()
		{
			Host.Ensure();
			Host.LoadData();
		}

		/// <summary>
		/// Loads the bill with the given key and fails the test at once if loading does not
		/// succeed.
		/// </summary>
		private static Bill Load(int p_billKey)
		{
			Bill bill = new Bill();
			bill.BillKey = p_billKey;
			Assert.True(bill.LoadByKey().IsSuccess);
			return bill;
		}

		[Fact]
		public void AdjustToZeroWorksUpToOneDollarAndRefusesAbove()
		{
			// Setting this transaction to -99 leaves bill 106 with 1.00 unpaid, the highest amount
			// the test expects the adjustment to accept.
			Host.Sql("UPDATE AccountTransaction SET Amount = -99 WHERE AccountTransactionKey = 115");
			Bill bill = Load(106);
			Assert.Equal(1.00m, bill.Unpaid);
			Assert.True(bill.AdjustBillToZero().IsSuccess);
			Assert.Equal(0m, Load(106).Unpaid);

			// At -98.99, with rows above key 117 removed, the bill is 1.01 unpaid. The refusal
			// must leave that amount unchanged.
			Host.Sql("UPDATE AccountTransaction SET Amount = -98.99 WHERE AccountTransactionKey = 115");
			Host.Sql("DELETE FROM AccountTransaction WHERE AccountTransactionKey > 117");
			Result result = Load(106).AdjustBillToZero();
			Assert.False(result.IsSuccess);
			Assert.Equal(2520996, result.Code);
			Assert.Equal(1.01m, Load(106).Unpaid);
		}

		[Fact]
		public void ReverseIsRefusedForAReversedOrNotMostCurrentBill()
		{
			Assert.Equal(2519029, Load(102).ReverseBill().Code);
			Assert.Equal(2519029, Load(108).ReverseBill().Code);

			Bill bill = Load(101);
			Assert.True(bill.ReverseBill().IsSuccess);
			Assert.True(bill.IsReversed);
			Assert.Equal("2", Host.Scalar("SELECT COUNT(*) FROM AccountTransaction WHERE LineItemKey IN (101, 102) AND TransactionDesignator = 'Reverse'"));
			Assert.Equal("1", Host.Scalar("SELECT COUNT(*) FROM DepositTransaction WHERE LineItemKey = 103 AND TransactionDesignator = 'Reverse'"));
		}

		[Fact]
		public void ListConfigurationFileAnswersMissingFileAndMissingNode()
		{
			string file = Path.GetTempFileName();
			try
			{
				File.WriteAllText(file, "<Lists><YesNoBlank><Item id=\"true\" value=\"Yes\" /></YesNoBlank></Lists>");
				// ListConfigFilePath is static, so it is reset in the finally block before the
				// temporary file is deleted.
				Bill.ListConfigFilePath = file;
				DataTable table = new DataTable();
				Assert.True(new Bill().GetListFromConfigFile("YesNoBlank", ref table).IsSuccess);
				Assert.Equal("Yes", table.Rows[0]["value"]);

				// A list missing from an existing file still counts as success and is told apart
				// only by its code, whereas a missing file fails.
				Result result = new Bill().GetListFromConfigFile("BillDate", ref table);
				Assert.True(result.IsSuccess);
				Assert.Equal(2520998, result.Code);

				Bill.ListConfigFilePath = file + ".missing";
				result = new Bill().GetListFromConfigFile("BillDate", ref table);
				Assert.False(result.IsSuccess);
				Assert.Equal(47000, result.Code);
			}
			finally
			{
				Bill.ListConfigFilePath = null;
				File.Delete(file);
			}
		}

		[Fact]
		public void DisputedCountLeavesOutTheLineItemsInDispute()
		{
			int count;
			Assert.True(Load(103).GetDisputedLineItemsCount(out count).IsSuccess);
			Assert.Equal(1, count);
			Assert.True(Load(101).GetDisputedLineItemsCount(out count).IsSuccess);
			Assert.Equal(3, count);
		}

		[Fact]
		public void PaymentFiltersKeepDirectDebitOrReversedPayments()
		{
			// Both filters run over the same four keys, and each is expected to keep exactly one
			// payment.
			ArrayList keys = new ArrayList { 101, 104, 105, 106 };
			PaymentCollection payments = new PaymentCollection();
			Assert.True(payments.LoadPaymentDetails(keys, "DIRECT DEBIT").IsSuccess);
			Assert.Equal(new[] { 104 }, Keys(payments));

			payments = new PaymentCollection();
			Assert.True(payments.LoadPaymentDetails(keys, "REVERS").IsSuccess);
			Assert.Equal(new[] { 105 }, Keys(payments));
			Assert.Equal("NSF", First(payments).Resolution.Code);
		}

		/// <summary>
		/// ToArray(typeof(int)) needs every PaymentKey to be a boxed int. The keys come out in the
		/// collection's enumeration order.
		/// </summary>
		private static int[] Keys(IEnumerable p_payments)
		{
			ArrayList keys = new ArrayList();
			foreach (IPayment payment in p_payments)
				keys.Add(payment.PaymentKey);
			return (int[])keys.ToArray(typeof(int));
		}

		/// <summary>
		/// Returns null when the collection is empty.
		/// </summary>
		private static IPayment First(IEnumerable p_payments)
		{
			foreach (IPayment payment in p_payments)
				return payment;
			return null;
		}
	}
}
