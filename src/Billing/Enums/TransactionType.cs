/*
 * The kinds of ledger transaction, read from a transaction row's TransactionType column.
 */
namespace Welririx.Billing
{
	public enum TransactionType
	{
		LineItem,
		Payment,
		Adjustment,
		Rebate
	}
}
