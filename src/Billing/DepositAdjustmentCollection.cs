using System.Collections;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Deposit adjustments, added as rows ("Deposit", type "D") of the adjustments grid.</summary>
	public class DepositAdjustmentCollection : IDepositAdjustmentCollection
	{
		#region Constants
		private const string SELECT = "SELECT a.DepositAdjustmentKey AS AdjustmentKey, a.AdjustmentDate, a.Reason, a.Amount, " +
			"-COALESCE((SELECT SUM(t.TransactionAmount) FROM DepositTransaction t WHERE t.DepositAdjustmentKey = a.DepositAdjustmentKey), 0) " +
			"AS Applied FROM DepositAdjustment a WHERE a.DepositAdjustmentKey > 1 AND a.DepositAdjustmentKey = ANY(@p0) " +
			"ORDER BY a.DepositAdjustmentKey";
		#endregion

		#region Methods
		/// <summary>Appends the rows to the table (the account adjustments stay); the applied amount is what the
		/// adjustment's deposit transactions took off (positive).</summary>
		public Result LoadDepositAdjustmentDetails(ArrayList p_depositAdjustmentKeys, ref DataTable p_table)
		{
			return AdjustmentCollection.AddRows(SELECT, p_depositAdjustmentKeys, p_table, "Deposit", "D");
		}
		#endregion
	}
}
