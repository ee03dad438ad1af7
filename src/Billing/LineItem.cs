using System;
using System.Data;

namespace Welririx.Billing
{
	/// <summary>A charge of a bill, with the transactions made against it. Line items of the deposit-side
	/// setup types keep their ledger in deposit transactions, the others in account transactions.</summary>
	public class LineItem : ILineItem
	{
		#region Constants
		/// <summary>The setup types whose line items keep their ledger in deposit transactions.</summary>
		internal static readonly string[] DepositSideTypes =
		{
			"Deposit", "UtilityServiceDemand", "UtilityServiceService", "EarlyPaymentDiscount"
		};
		#endregion

		#region Fields
		private readonly AccountTransactionCollection m_accountTransactions = new AccountTransactionCollection();
		private readonly DepositTransactionCollection m_depositTransactions = new DepositTransactionCollection();
		#endregion

		#region Constructors
		public LineItem()
		{
			LineItemSetup = new LineItemSetup();
		}

		/// <summary>
		/// Chains to the parameterless constructor so that LineItemSetup exists before the row's
		/// code, description and type are written into it.
		/// </summary>
		internal LineItem(DataRow p_row) : this()
		{
			LineItemKey = BillingData.Int(p_row, "LineItemKey");
			LineItemSetup.Code = BillingData.Text(p_row, "Code");
			LineItemSetup.Description = BillingData.Text(p_row, "Description");
			LineItemSetup.TypeIndicator = BillingData.Enum<LineItemSetupTypeIndicator>(p_row, "TypeIndicator");
			LineItemSetup.PenaltyCode.Code = BillingData.Text(p_row, "PenaltyCode");
			LineItemAmount = BillingData.Money(p_row, "LineItemAmount");
			Penalty = BillingData.Money(p_row, "Penalty");
			PenaltyDate = BillingData.Date(p_row, "PenaltyDate");
			IsFullyPenalized = BillingData.Flag(p_row, "IsFullyPenalized");
			PendingType = BillingData.Enum<LineItemPendingStatus>(p_row, "PendingStatus");
		}
		#endregion

		#region Properties
		public int LineItemKey { get; internal set; }
		public LineItemSetup LineItemSetup { get; private set; }
		public decimal LineItemAmount { get; private set; }
		public decimal Penalty { get; private set; }
		public DateTime PenaltyDate { get; private set; }
		public bool IsFullyPenalized { get; private set; }
		public LineItemPendingStatus PendingType { get; private set; }

		public IAccountTransactionCollection AccountTransactions
		{
			get { return m_accountTransactions; }
		}

		public IDepositTransactionCollection DepositTransactions
		{
			get { return m_depositTransactions; }
		}

		/// <summary>The charge, unless the line item is a deposit.</summary>
		public decimal Principal
		{
			// Example: a Deposit line item of 50 gives Principal 0 and Deposit 50; a line item of
			// any other type of 50 gives Principal 50 and Deposit 0.
			get { return LineItemSetup.TypeIndicator == LineItemSetupTypeIndicator.Deposit ? 0m : LineItemAmount; }
		}

		/// <summary>The charge of a deposit line item.</summary>
		internal decimal Deposit
		{
			get { return LineItemAmount - Principal; }
		}

		public decimal PRAdjustment
		{
			// PR and PE split the same transaction type by the penalty flag, so PRAdjustment plus
			// PEAdjustment covers all adjustments.
			get { return m_accountTransactions.Sum(item => item.TransactionType == TransactionType.Adjustment && !item.IsPenalty); }
		}

		public decimal PEAdjustment
		{
			get { return m_accountTransactions.Sum(item => item.TransactionType == TransactionType.Adjustment && item.IsPenalty); }
		}

		internal decimal PRPayment
		{
			get { return m_accountTransactions.Sum(item => item.TransactionType == TransactionType.Payment && !item.IsPenalty); }
		}

		internal decimal PEPayment
		{
			get { return m_accountTransactions.Sum(item => item.TransactionType == TransactionType.Payment && item.IsPenalty); }
		}

		internal decimal PRRebates
		{
			// Unlike payments and adjustments, rebates are not split by the penalty flag.
			get { return m_accountTransactions.Sum(item => item.TransactionType == TransactionType.Rebate); }
		}

		/// <summary>The deposit adjustments (negative).</summary>
		public decimal DepositAdjustment
		{
			get { return m_depositTransactions.Sum(item => item.TransactionType == TransactionType.Adjustment); }
		}

		/// <summary>The deposit-side payments, negative like account payments.</summary>
		internal decimal DepositPayment
		{
			get { return -m_depositTransactions.Sum(item => item.TransactionType == TransactionType.Payment); }
		}

		/// <summary>What has been paid against the line item (positive).</summary>
		public decimal PaidAmount
		{
			// Example: PRPayment -30, PEPayment -5 and DepositPayment -10 give a PaidAmount of 45.
			get { return -(PRPayment + PEPayment + DepositPayment); }
		}

		/// <summary>What the line item owes beyond its charge: the penalty, the account transactions other than
		/// the charge, the deposit-side payments and the reversals of the deposit-side charge.</summary>
		internal decimal BalanceBeyondCharge
		{
			get
			{
				// Account transactions flagged as the charge are left out, and deposit adjustments
				// are not counted here. Example: Penalty 5, other account transactions -20,
				// DepositPayment -10 and no reversals give -25.
				return Penalty + m_accountTransactions.Sum(item => !item.IsCharge) + DepositPayment
					+ m_depositTransactions.Sum(item => item.TransactionType == TransactionType.LineItem
						&& item.TransactionDesignator == TransactionDesignator.Reverse);
			}
		}
		#endregion

		#region Methods
		/// <summary>Takes this line item's transactions out of the given ones.</summary>
		internal void AddTransactions(AccountTransactionCollection p_accountTransactions, DepositTransactionCollection p_depositTransactions)
		{
			// The given collections keep all their items; calling this twice adds the matching
			// transactions twice.
			m_accountTransactions.Items.AddRange(p_accountTransactions.Items.FindAll(item => item.LineItem.LineItemKey == LineItemKey));
			m_depositTransactions.Items.AddRange(p_depositTransactions.Items.FindAll(item => item.LineItemKey == LineItemKey));
		}
		#endregion
	}
}
