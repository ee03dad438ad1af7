namespace Welririx.Billing
{
	/// <summary>A ledger entry on a deposit-side line item. Payments are positive.</summary>
	public interface IDepositTransaction
	{
		IPayment Payment { get; }
		DepositAdjustment DepositAdjustment { get; }
		decimal TransactionAmount { get; }
	}
}
