using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>Account transactions, in transaction number order.</summary>
	public class AccountTransactionCollection : IAccountTransactionCollection
	{
		#region Fields
		private readonly List<AccountTransaction> m_items = new List<AccountTransaction>();
		#endregion

		#region Properties
		public int Count
		{
			get { return m_items.Count; }
		}

		internal List<AccountTransaction> Items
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
			return Load("t.LineItemKey = ANY(@p0)", p_lineItemKeys);
		}

		/// <summary>Loads the given transactions (those referenced by payment transactions) that belong to an adjustment.</summary>
		public Result LoadBillTransactionsForAdjustment(ArrayList p_transactionNumbers)
		{
			return Load("t.AccountTransactionKey = ANY(@p0) AND t.AdjustmentKey > 1", p_transactionNumbers);
		}

		/// <summary>The sum of the amounts of the transactions that match.</summary>
		internal decimal Sum(System.Func<AccountTransaction, bool> p_match)
		{
			return m_items.Where(p_match).Sum(item => item.Amount);
		}

		private Result Load(string p_where, ArrayList p_keys)
		{
			Result result = Result.Success;
			DataTable table;
			m_items.Clear();
			result += Db.Fill(AccountTransaction.SELECT + p_where + " ORDER BY t.AccountTransactionKey", out table, BillingData.Keys(p_keys));
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
					m_items.Add(new AccountTransaction(row));
			}
			return result;
		}

		public IEnumerator GetEnumerator()
		{
			return m_items.GetEnumerator();
		}
		#endregion
	}
}
