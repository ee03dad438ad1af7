/*
 * Loads line items by a key list or by bill through one private Load. Load queries LineItem joined
 * to its setup and builds a LineItem per row while collecting the keys. It then fetches the
 * account and deposit transactions of those keys in two batch queries and hands both collections
 * to every line item. The list is cleared first, so each load replaces the previous contents.
 * AfterPage accepts subscribers but keeps none.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.Core.Data.Paging;

namespace Welririx.Billing
{
	/// <summary>Line items with their account and deposit transactions, in key order.</summary>
	public class LineItemCollection : ILineItemCollection
	{
		#region Constants
		/// <summary>
		/// Ends with AND, so Load appends its condition; line items with a key of 1 or less are
		/// skipped.
		/// </summary>
		private const string SELECT = "SELECT li.*, s.Code, s.Description, s.TypeIndicator, s.PenaltyCode FROM LineItem li " +
			"LEFT JOIN LineItemSetup s ON s.LineItemSetupKey = li.LineItemSetupKey WHERE li.LineItemKey > 1 AND ";
		#endregion

		#region Fields
		private readonly List<LineItem> m_items = new List<LineItem>();
		#endregion

		#region Events
		/// <summary>After a page change. The collection loads all its items at once and has no pages, so it is never raised.</summary>
		public event EventHandler<PagerEventArgs> AfterPage
		{
			add { }
			remove { }
		}
		#endregion

		#region Properties
		public int Count
		{
			get { return m_items.Count; }
		}

		internal List<LineItem> Items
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

		public Result LoadLineItems(ArrayList p_lineItemKeys)
		{
			return Load("li.LineItemKey = ANY(@p0)", BillingData.Keys(p_lineItemKeys));
		}

		/// <summary>Loads the line items of a bill.</summary>
		internal Result LoadForBill(int p_billKey)
		{
			return Load("li.BillKey = @p0", p_billKey);
		}

		private Result Load(string p_where, object p_argument)
		{
			Result result = Result.Success;
			DataTable table;
			m_items.Clear();
			result += Db.Fill(SELECT + p_where + " ORDER BY li.LineItemKey", out table, p_argument);
			// With no rows, the two transaction queries are not run at all.
			if (result.IsSuccess && table.Rows.Count > 0)
			{
				ArrayList keys = new ArrayList();
				foreach (DataRow row in table.Rows)
				{
					LineItem item = new LineItem(row);
					m_items.Add(item);
					keys.Add(item.LineItemKey);
				}
				AccountTransactionCollection accountTransactions = new AccountTransactionCollection();
				DepositTransactionCollection depositTransactions = new DepositTransactionCollection();
				// Failures are added to the result, yet the line items stay loaded and
				// AddTransactions still runs for each one.
				result += accountTransactions.GetBillTransactions(keys);
				result += depositTransactions.GetBillTransactions(keys);
				foreach (LineItem item in m_items)
					item.AddTransactions(accountTransactions, depositTransactions);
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
