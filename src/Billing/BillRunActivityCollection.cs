/*
 * Loads the start times of one bill run's activities of one type into an indexed list. Each load
 * first empties the list.
 */
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>The activities of a bill run, ordered by start.</summary>
	public class BillRunActivityCollection : IBillRunActivityCollection
	{
		#region Fields
		private readonly List<BillRunActivity> m_items = new List<BillRunActivity>();
		#endregion

		#region Properties
		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>
		/// An index outside 0 to Count - 1 throws from the underlying list.
		/// </summary>
		public IBillRunActivity this[int p_index]
		{
			get { return m_items[p_index]; }
		}
		#endregion

		#region Methods
		/// <summary>Loads the run's activities of a type; Descending puts the newest first.</summary>
		public Result LoadBillRunActivities(int p_billRunKey, OrderByDirection p_direction, BillRunActivityType p_type)
		{
			Result result = Result.Success;
			DataTable table;
			m_items.Clear();
			// Any direction other than Descending sorts ascending. The activity type is matched by
			// its enum name, and rows with a key of 1 or less are skipped.
			result += Db.Fill("SELECT StartDateTime FROM BillRunActivity WHERE BillRunKey = @p0 AND ActivityType = @p1 " +
				"AND BillRunActivityKey > 1 ORDER BY StartDateTime " + (p_direction == OrderByDirection.Descending ? "DESC" : "ASC"),
				out table, p_billRunKey, p_type.ToString());
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
					m_items.Add(new BillRunActivity { StartDateTime = BillingData.Date(row, "StartDateTime") });
			}
			return result;
		}
		#endregion
	}
}
