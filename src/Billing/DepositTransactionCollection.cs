/*
 * Loads the deposit transactions of a set of line items in one query and keeps them in key order.
 * LineItemCollection passes the loaded collection to each of its line items, and Sum totals the
 * amounts of any subset.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>Deposit transactions, in transaction number order.</summary>
	public class DepositTransactionCollection : IDepositTransactionCollection
	{
		#region Fields
		private readonly List<DepositTransaction> m_items = new List<DepositTransaction>();
		#endregion

		#region Properties
		public int Count
		{
			get { return m_items.Count; }
		}

		internal List<DepositTransaction> Items
		{
			get { return m_items; }
		}
		#endregion

		#region Methods
		public Result Clear()
		{
			m_items.Clear();
			return Result.Success;
		}

		/// <summary>Loads the transactions of the given line items.</summary>
		public Result GetBillTransactions(ArrayList p_lineItemKeys)
		{
			Result result = Result.Success;
			DataTable table;
			// Cleared before the query, so a failed fill leaves the collection empty rather than
			// holding the previous load.
			m_items.Clear();
			result += Db.Fill(DepositTransaction.SELECT + "t.LineItemKey = ANY(@p0) ORDER BY t.DepositTransactionKey", out table,
				BillingData.Keys(p_lineItemKeys));
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
					m_items.Add(new DepositTransaction(row));
			}
			return result;
		}

		/// <summary>The sum of the amounts of the transactions that match.</summary>
		internal decimal Sum(System.Func<DepositTransaction, bool> p_match)
		{
			// No items or no match gives 0; for example, matching amounts of 50 and -20 sum to 30.
			return m_items.Where(p_match).Sum(item => item.TransactionAmount);
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
		#endregion
	}
}
