/*
 * Holds one payment and reads payment data from the database in two ways. LoadByID finds a payment
 * by the batch number and trace number the caller has set, and Fill copies the row's payment,
 * batch and resolution fields onto this object. LoadPaymentDetails does not use the instance's
 * state. It builds the payments-grid table for a list of keys, with one row per payment in key
 * order, the applied amount set to zero, and the dispute key of the lowest unresolved dispute.
 * PaymentCollection reuses SELECT and appends its own filter.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>A payment received in a payment batch.</summary>
	public class Payment : IPayment
	{
		#region Constants
		public const long NOTFOUNDPayment = 3;

		/// <summary>
		/// Ends with AND, so a condition must be appended; payments with a key of 1 or less are
		/// skipped.
		/// </summary>
		internal const string SELECT = "SELECT p.*, b.Number, b.PostedDateTime, r.Code FROM Payment p " +
			"LEFT JOIN PaymentBatch b ON b.PaymentBatchKey = p.PaymentBatchKey " +
			"LEFT JOIN Resolution r ON r.ResolutionKey = p.ResolutionKey WHERE p.PaymentKey > 1 AND ";

		/// <summary>
		/// The subquery takes the lowest key among the payment's unresolved disputes, and COALESCE
		/// gives 1 when none is open; for example, open disputes 7 and 9 give 7, and all resolved
		/// gives 1.
		/// </summary>
		private const string SELECTDetails = "SELECT p.PaymentKey, b.Number, p.TraceNumber, p.PaymentDate, p.PaymentType, " +
			"p.PaidBy, p.TransactionAmount, COALESCE((SELECT MIN(d.DisputeKey) FROM Dispute d WHERE d.PaymentKey = p.PaymentKey " +
			"AND d.DisputeKey > 1 AND d.ResolvedDateTime IS NULL), 1) AS DisputeKey FROM Payment p " +
			"LEFT JOIN PaymentBatch b ON b.PaymentBatchKey = p.PaymentBatchKey " +
			"WHERE p.PaymentKey > 1 AND p.PaymentKey = ANY(@p0) ORDER BY p.PaymentKey";
		#endregion

		#region Constructors
		public Payment()
		{
			PaymentBatch = new PaymentBatch();
			Resolution = new Resolution();
		}

		internal Payment(DataRow p_row) : this()
		{
			Fill(p_row);
		}
		#endregion

		#region Properties
		public int PaymentKey { get; internal set; }
		public PaymentBatch PaymentBatch { get; private set; }
		public int TraceNumber { get; set; }
		public decimal TransactionAmount { get; set; }
		public DateTime ResolvedDateTime { get; private set; }
		public Resolution Resolution { get; private set; }
		#endregion

		#region Methods
		/// <summary>Loads the payment by its batch number and trace number.</summary>
		public Result LoadByID()
		{
			Result result = Result.Success;
			DataTable table;
			// PaymentBatch.Number and TraceNumber must be set before the call; they are the only
			// inputs.
			result += Db.Fill(SELECT + "b.Number = @p0 AND p.TraceNumber = @p1", out table, PaymentBatch.Number, TraceNumber);
			if (result.IsSuccess)
			{
				// Only the first matching row is used; with none, the object stays as it was and a
				// NOTFOUNDPayment error is added.
				if (table.Rows.Count > 0)
					Fill(table.Rows[0]);
				else
					result += new Result(this, NOTFOUNDPayment, ResultSeverity.Error,
						"No payment " + TraceNumber + " in batch " + PaymentBatch.Number + ".");
			}
			return result;
		}

		/// <summary>The rows of the payments grid; the applied amount starts at 0 and the dispute key is
		/// that of the payment's unresolved dispute, 1 when there is none.</summary>
		public Result LoadPaymentDetails(ArrayList p_paymentKeys, out DataTable p_table)
		{
			Result result = Result.Success;
			DataTable table;
			// The table and its columns are built before the query, so a failed fill still returns
			// an empty table of the right shape.
			p_table = new DataTable("Payments");
			p_table.Columns.Add("gcPayKey", typeof(int));
			p_table.Columns.Add("gcBatchNumber", typeof(string));
			p_table.Columns.Add("gcTraceNumber", typeof(int));
			p_table.Columns.Add("gcPaymentDate", typeof(DateTime));
			p_table.Columns.Add("gcPaymentType", typeof(string));
			p_table.Columns.Add("gcPaidBy", typeof(string));
			p_table.Columns.Add("gcPaymentAmount", typeof(decimal));
			p_table.Columns.Add("gcAppliedAmount", typeof(decimal));
			p_table.Columns.Add("gcDisputeKey", typeof(int));
			result += Db.Fill(SELECTDetails, out table, BillingData.Keys(p_paymentKeys));
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
					p_table.Rows.Add(BillingData.Int(row, "PaymentKey"), BillingData.Text(row, "Number"),
						BillingData.Int(row, "TraceNumber"), BillingData.Stored(BillingData.Date(row, "PaymentDate")),
						BillingData.Text(row, "PaymentType"), BillingData.Text(row, "PaidBy"),
						BillingData.Money(row, "TransactionAmount"), 0m, BillingData.Int(row, "DisputeKey"));
				// The added rows are marked unchanged, so only later edits show as modified.
				p_table.AcceptChanges();
			}
			return result;
		}

		private void Fill(DataRow p_row)
		{
			PaymentKey = BillingData.Int(p_row, "PaymentKey");
			// Batch and resolution values come from SELECT's LEFT JOINs; only Number,
			// PostedDateTime and Code are copied.
			PaymentBatch.Number = BillingData.Text(p_row, "Number");
			PaymentBatch.PostedDateTime = BillingData.Date(p_row, "PostedDateTime");
			TraceNumber = BillingData.Int(p_row, "TraceNumber");
			TransactionAmount = BillingData.Money(p_row, "TransactionAmount");
			ResolvedDateTime = BillingData.Date(p_row, "ResolvedDateTime");
			Resolution.Code = BillingData.Text(p_row, "Code");
		}
		#endregion
	}
}
