/*
 * The contract for account transactions: they are loaded by line item keys or by transaction
 * numbers, and they can be counted, cleared and enumerated.
 */
using System.Collections;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Account transactions (IAccountTransaction).</summary>
	public interface IAccountTransactionCollection : IEnumerable
	{
		int Count { get; }
		Result Clear();
		Result GetBillTransactions(ArrayList p_lineItemKeys);
		Result LoadBillTransactionsForAdjustment(ArrayList p_transactionNumbers);
	}
}
