using System;

namespace Welririx.Billing
{
	/// <summary>A ledger entry on a line item that is not deposit-side. Amounts owed are positive.</summary>
	public interface IAccountTransaction
	{
		int TransactionNumber { get; }
		DateTime TransactionDateTime { get; }
		Employee TransactionBy { get; }
		IPayment Payment { get; }
		Adjustment Adjustment { get; }
		ILineItem LineItem { get; }
		IAccountTransaction ReferenceTransaction { get; }
		TransactionDesignator TransactionDesignator { get; }
		TransactionType TransactionType { get; }
		string TransactionDesignatorInString { get; }
		string TransactionTypeInString { get; }
		decimal Amount { get; }
	}
}
