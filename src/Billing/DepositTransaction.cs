/*
 * Builds one deposit ledger entry from a row of SELECT, which also joins the employee who made the
 * entry. Callers add their own condition after SELECT's trailing AND and construct one object per
 * returned row. The payment and the deposit adjustment are filled with their keys only, and the
 * employee with the ID and name columns of the row.
 */
using System;
using System.Data;

namespace Welririx.Billing
{
	/// <summary>A ledger entry on a deposit-side line item: payments are positive, adjustments and reversals negative.</summary>
	public class DepositTransaction : IDepositTransaction
	{
		#region Constants
		/// <summary>
		/// Ends with AND, so it is valid only after a condition is appended; rows with a key of 1
		/// or less are skipped.
		/// </summary>
		internal const string SELECT = "SELECT t.*, e.EmployeeID, e.FirstName, e.LastName FROM DepositTransaction t " +
			"LEFT JOIN Employee e ON e.EmployeeKey = t.TransactionByKey WHERE t.DepositTransactionKey > 1 AND ";
		#endregion

		#region Constructors
		internal DepositTransaction(DataRow p_row)
		{
			// The number is the row's DepositTransactionKey.
			DepositTransactionNumber = BillingData.Int(p_row, "DepositTransactionKey");
			LineItemKey = BillingData.Int(p_row, "LineItemKey");
			TransactionDateTime = BillingData.Date(p_row, "TransactionDateTime");
			TransactionBy = new Employee(p_row);
			// Only the key is set; every other payment property keeps its constructor default.
			Payment = new Payment { PaymentKey = BillingData.Int(p_row, "PaymentKey") };
			DepositAdjustment = new DepositAdjustment { DepositAdjustmentKey = BillingData.Int(p_row, "DepositAdjustmentKey") };
			TransactionDesignator = BillingData.Enum<TransactionDesignator>(p_row, "TransactionDesignator");
			TransactionType = BillingData.Enum<TransactionType>(p_row, "TransactionType");
			TransactionAmount = BillingData.Money(p_row, "TransactionAmount");
		}
		#endregion

		#region Properties
		public int DepositTransactionNumber { get; private set; }
		public DateTime TransactionDateTime { get; private set; }
		public Employee TransactionBy { get; private set; }
		public IPayment Payment { get; private set; }
		public DepositAdjustment DepositAdjustment { get; private set; }
		public TransactionDesignator TransactionDesignator { get; private set; }
		public TransactionType TransactionType { get; private set; }
		public decimal TransactionAmount { get; private set; }
		internal int LineItemKey { get; private set; }

		public string TransactionDesignatorInString
		{
			get { return TransactionDesignator.ToString(); }
		}

		public string TransactionTypeInString
		{
			get { return TransactionType.ToString(); }
		}
		#endregion
	}
}
