/*
 * Builds the rows of an adjustments grid from stored adjustments, each with the total its
 * Adjustment transactions took off. LoadAdjustmentDetails defines the grid's columns and passes
 * its query to AddRows, which runs the query and appends one row per adjustment.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>Account adjustments, loaded as rows of the adjustments grid.</summary>
	public class AdjustmentCollection : IAdjustmentCollection
	{
		#region Constants
		/// <summary>
		/// Applied negates the sum of Adjustment transactions, so a -25 transaction gives 25;
		/// COALESCE gives 0 when there is none.
		/// </summary>
		private const string SELECT = "SELECT a.AdjustmentKey, a.AdjustmentDate, a.Reason, a.Amount, " +
			"-COALESCE((SELECT SUM(t.Amount) FROM AccountTransaction t WHERE t.AdjustmentKey = a.AdjustmentKey " +
			"AND t.TransactionType = 'Adjustment'), 0) AS Applied FROM Adjustment a " +
			"WHERE a.AdjustmentKey > 1 AND a.AdjustmentKey = ANY(@p0) ORDER BY a.AdjustmentKey";
		#endregion

		#region Methods
		/// <summary>The applied amount is what the adjustment's Adjustment transactions took off (positive).</summary>
		public Result LoadAdjustmentDetails(ArrayList p_adjustmentKeys, out DataTable p_table)
		{
			p_table = new DataTable("Adjustments");
			p_table.Columns.Add("gcAdjustmentKey", typeof(int));
			p_table.Columns.Add("gcAdjustmentDate", typeof(DateTime));
			p_table.Columns.Add("gcAdjustmentReason", typeof(string));
			p_table.Columns.Add("gcAdjustmentAmount", typeof(decimal));
			p_table.Columns.Add("gcAdjustmentTypeText", typeof(string));
			p_table.Columns.Add("gcAppliedAdjustmentAmount", typeof(decimal));
			p_table.Columns.Add("gcAdjustmentType", typeof(string));
			// Every row gets "Account" and "A" in its type text and type columns.
			return AddRows(SELECT, p_adjustmentKeys, p_table, "Account", "A");
		}

		/// <summary>Adds the adjustments to the rows of the grid's table.</summary>
		internal static Result AddRows(string p_sql, ArrayList p_keys, DataTable p_table, string p_typeText, string p_type)
		{
			Result result = Result.Success;
			DataTable table;
			result += Db.Fill(p_sql, out table, BillingData.Keys(p_keys));
			if (result.IsSuccess)
			{
				// Rows.Add fills columns by position, so the table's columns must be in this
				// order.
				foreach (DataRow row in table.Rows)
					p_table.Rows.Add(BillingData.Int(row, "AdjustmentKey"), BillingData.Stored(BillingData.Date(row, "AdjustmentDate")),
						BillingData.Text(row, "Reason"), BillingData.Money(row, "Amount"), p_typeText,
						BillingData.Money(row, "Applied"), p_type);
				// Marks the new rows unchanged, so they do not show as pending inserts.
				p_table.AcceptChanges();
			}
			return result;
		}
		#endregion
	}
}
