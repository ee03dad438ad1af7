/*
 * Loads the code and text of each message attached to a bill into a list that callers enumerate.
 * LoadBillMessages replaces the list's contents on every call.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>The messages of a bill, in the order they were attached.</summary>
	public class BillMessagesCollection : IBillMessagesCollection
	{
		#region Fields
		private readonly List<BillMessages> m_items = new List<BillMessages>();
		#endregion

		#region Properties
		public int Count
		{
			get { return m_items.Count; }
		}
		#endregion

		#region Methods
		public Result LoadBillMessages(int p_billKey)
		{
			Result result = Result.Success;
			DataTable table;
			m_items.Clear();
			// Link rows with a key of 1 or less are skipped, and the rest come back in link key
			// order.
			result += Db.Fill("SELECT m.Code, m.Text FROM BillMessages bm JOIN Message m ON m.MessageKey = bm.MessageKey " +
				"WHERE bm.BillKey = @p0 AND bm.BillMessagesKey > 1 ORDER BY bm.BillMessagesKey", out table, p_billKey);
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
				{
					BillMessages item = new BillMessages();
					// The setup and its Message are created by constructors, so these writes never
					// meet null.
					item.BillTypeMessageSetupKey.Message.Code = BillingData.Text(row, "Code");
					item.BillTypeMessageSetupKey.Message.Text = BillingData.Text(row, "Text");
					m_items.Add(item);
				}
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
