using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>Disputes.</summary>
	public class DisputeCollection : IDisputeCollection
	{
		#region Fields
		private readonly List<Dispute> m_items = new List<Dispute>();
		#endregion

		#region Properties
		public IDispute this[int p_index]
		{
			get { return m_items[p_index]; }
		}
		#endregion

		#region Methods
		/// <summary>Loads the unresolved disputes of a bill, those of the whole bill first; no data found when there is none.</summary>
		public Result LoadBillByResolution(int p_billKey)
		{
			Result result = Result.Success;
			DataTable table;
			m_items.Clear();
			result += Db.Fill(Dispute.SELECT + "d.BillKey = @p0 AND d.ResolvedDateTime IS NULL ORDER BY d.PaymentKey, d.DisputeKey",
				out table, p_billKey);
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
					m_items.Add(new Dispute(row));
				if (m_items.Count == 0)
					result += Result.NoDataFound(this, "Bill " + p_billKey + " has no unresolved dispute.");
			}
			return result;
		}

		/// <summary>Whether the whole bill is in an unresolved dispute.</summary>
		public Result CheckForBillDisputed(int p_billKey, out bool p_isDisputed)
		{
			Result result = Result.Success;
			object value;
			result += Db.Scalar("SELECT EXISTS (SELECT 1 FROM Dispute WHERE BillKey = @p0 AND PaymentKey = 1 " +
				"AND DisputeKey > 1 AND ResolvedDateTime IS NULL)", out value, p_billKey);
			p_isDisputed = value is bool ? (bool)value : NullDefault.BoolDefault;
			return result;
		}
		#endregion
	}
}
