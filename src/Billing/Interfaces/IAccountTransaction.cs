namespace Welririx.Billing
{
	/// <summary>A ledger entry on a line item that is not deposit-side. Amounts owed are positive.</summary>
	public interface IAccountTransaction
	{
		int TransactionNumber { get; }
		IPayment Payment { get; }
		Adjustment Adjustment { get; }
		ILineItem LineItem { get; }
		IAccountTransaction ReferenceTransaction { get; }
		TransactionDesignator TransactionDesignator { get; }
		TransactionType TransactionType { get; }
		decimal Amount { get; }
	}
}
