using System;

namespace Welririx.Billing
{
	/// <summary>A ledger entry on a deposit-side line item. Payments are positive.</summary>
	public interface IDepositTransaction
	{
		int DepositTransactionNumber { get; }
		DateTime TransactionDateTime { get; }
		Employee TransactionBy { get; }
		IPayment Payment { get; }
		DepositAdjustment DepositAdjustment { get; }
		TransactionDesignator TransactionDesignator { get; }
		TransactionType TransactionType { get; }
		string TransactionDesignatorInString { get; }
		string TransactionTypeInString { get; }
		decimal TransactionAmount { get; }
	}
}
