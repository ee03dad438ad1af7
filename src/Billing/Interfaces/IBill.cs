/*
 * The contract for a bill: its address, dates, status flags and amounts, the records it links to,
 * and its line items, with operations to load, update, clear, reverse or zero the bill. Most
 * figures are read-only here, and only the key, the bill-to name, the first address line, the due
 * date and the delinquent date can be set through this interface.
 */
using System;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>A bill of an account, with its line items and the figures the viewer shows.</summary>
	public interface IBill
	{
		#region Properties
		int BillKey { get; set; }
		string BillTo { get; set; }
		string AddressLine1 { get; set; }
		string City { get; }
		string State { get; }
		string PostalCode { get; }

		DateTime BillDate { get; }
		DateTime DueDate { get; set; }
		DateTime DelinquentDate { get; set; }
		DateTime PaidDateTime { get; }
		DateTime BillingPeriodFromDate { get; }
		DateTime BillingPeriodToDate { get; }
		DateTime DiscountExpireDate { get; }
		DateTime DeferredPenaltyDate { get; }
		DateTime ExtractDate { get; }

		bool IsPosted { get; }
		bool IsPaid { get; }
		bool IsReversed { get; }
		bool IsEstimated { get; }
		bool IsFinalBill { get; }
		bool IsMostCurrent { get; }
		int Collections { get; }
		int Lien { get; }

		decimal BillAmount { get; }
		decimal Unpaid { get; }
		decimal ArrangementPaymentAmount { get; }
		decimal CollectionsBalance { get; }
		decimal LienAmount { get; }
		decimal DisputeAmount { get; }
		decimal DiscountExpireAmount { get; }
		decimal DeferredPenaltyAmount { get; }
		decimal BudgetedAmount { get; }
		decimal BudgetedActualAmount { get; }
		decimal VarianceAmount { get; }
		decimal CumulativeVarianceAmount { get; }
		decimal CurrentAmount { get; }
		decimal DelinquentBalance { get; }
		decimal PenaltyBalance { get; }
		decimal AdjustmentBalance { get; }
		decimal OverpaymentBalance { get; }
		decimal DepositDueAmount { get; }
		decimal Principal { get; }
		decimal Penalty { get; }
		decimal Deposit { get; }
		decimal PRAdjustment { get; }
		decimal PEAdjustment { get; }
		decimal PRPayment { get; }
		decimal PEPayment { get; }
		decimal PRRebates { get; }
		decimal DepositPayment { get; }

		Account Account { get; }
		BillTypeSetup BillType { get; }
		BillRun BillRun { get; }
		DirectDebitRun DirectDebitRun { get; }
		BudgetBillingPlan BudgetBillingPlan { get; }
		Correspondence CorrespondenceKey { get; }
		/// <summary>
		/// Its implementation, LineItemCollection, also loads each item's account and deposit
		/// transactions.
		/// </summary>
		ILineItemCollection LineItems { get; }
		#endregion

		#region Methods
		Result LoadByKey();
		Result Load();
		Result Update();
		Result Clear();
		Result ReverseBill();
		Result AdjustBillToZero();
		/// <summary>
		/// The count comes back through p_count, while the Result reports success or failure.
		/// </summary>
		Result GetDisputedLineItemsCount(out int p_count);
		/// <summary>
		/// The table is passed by ref, so the implementation can add to the caller's table or
		/// replace it.
		/// </summary>
		Result GetListFromConfigFile(string p_nodeType, ref DataTable p_table);
		#endregion
	}
}
