using System;
using System.Data;

namespace Welririx.Billing
{
	/// <summary>A ledger entry on a line item that is not deposit-side. Amounts owed are positive: a charge
	/// (LineItem, Transaction) is positive, payments and credit adjustments are negative.</summary>
	public class AccountTransaction : IAccountTransaction
	{
		#region Constants
		internal const string SELECT = "SELECT t.*, e.EmployeeID, e.FirstName, e.LastName FROM AccountTransaction t " +
			"LEFT JOIN Employee e ON e.EmployeeKey = t.TransactionByKey WHERE t.AccountTransactionKey > 1 AND ";
		#endregion

		#region Constructors
		public AccountTransaction()
		{
			TransactionBy = new Employee();
			Payment = new Payment();
			Adjustment = new Adjustment();
			LineItem = new LineItem();
		}

		internal AccountTransaction(DataRow p_row)
		{
			TransactionNumber = BillingData.Int(p_row, "AccountTransactionKey");
			TransactionDateTime = BillingData.Date(p_row, "TransactionDateTime");
			TransactionBy = new Employee(p_row);
			Payment = new Payment { PaymentKey = BillingData.Int(p_row, "PaymentKey") };
			Adjustment = new Adjustment { AdjustmentKey = BillingData.Int(p_row, "AdjustmentKey") };
			LineItem = new LineItem { LineItemKey = BillingData.Int(p_row, "LineItemKey") };
			ReferenceTransaction = new AccountTransaction { TransactionNumber = BillingData.Int(p_row, "ReferenceTransactionKey") };
			TransactionDesignator = BillingData.Enum<TransactionDesignator>(p_row, "TransactionDesignator");
			TransactionType = BillingData.Enum<TransactionType>(p_row, "TransactionType");
			IsPenalty = BillingData.Flag(p_row, "IsPenalty");
			Amount = BillingData.Money(p_row, "Amount");
		}
		#endregion

		#region Properties
		public int TransactionNumber { get; private set; }
		public DateTime TransactionDateTime { get; private set; }
		public Employee TransactionBy { get; private set; }
		public IPayment Payment { get; private set; }
		public Adjustment Adjustment { get; private set; }
		public ILineItem LineItem { get; private set; }
		public IAccountTransaction ReferenceTransaction { get; private set; }
		public TransactionDesignator TransactionDesignator { get; private set; }
		public TransactionType TransactionType { get; private set; }
		public decimal Amount { get; private set; }

		/// <summary>The amount applies to the penalty of the line item rather than its principal.</summary>
		internal bool IsPenalty { get; private set; }

		/// <summary>The charge of the line item itself, which the bill amount already counts.</summary>
		internal bool IsCharge
		{
			get { return TransactionType == TransactionType.LineItem && TransactionDesignator == TransactionDesignator.Transaction; }
		}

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
