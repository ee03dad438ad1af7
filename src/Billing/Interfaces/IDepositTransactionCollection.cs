/*
 * The contract for deposit transactions that are loaded by line item keys, then counted, cleared
 * or enumerated.
 */
using System.Collections;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Deposit transactions (IDepositTransaction).</summary>
	public interface IDepositTransactionCollection : IEnumerable
	{
		int Count { get; }
		Result Clear();
		Result GetBillTransactions(ArrayList p_lineItemKeys);
	}
}
