using System.Collections;
using System.Collections.Generic;
using System.Data;
using Welririx.Core;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>Payments, in key order.</summary>
	public class PaymentCollection : IPaymentCollection
	{
		#region Fields
		private readonly List<Payment> m_items = new List<Payment>();
		#endregion

		#region Methods
		public Result Clear()
		{
			m_items.Clear();
			return Result.Success;
		}

		/// <summary>Loads those of the given payments whose type or status starts with the filter
		/// ("DIRECT DEBIT": direct debit payments; "REVERS": reversed payments).</summary>
		public Result LoadPaymentDetails(ArrayList p_paymentKeys, string p_filter)
		{
			Result result = Result.Success;
			DataTable table;
			m_items.Clear();
			result += Db.Fill(Payment.SELECT + "p.PaymentKey = ANY(@p0) AND (upper(p.PaymentType) LIKE @p1 OR upper(p.Status) LIKE @p1) " +
				"ORDER BY p.PaymentKey", out table, BillingData.Keys(p_paymentKeys), p_filter.ToUpper() + "%");
			if (result.IsSuccess)
			{
				foreach (DataRow row in table.Rows)
					m_items.Add(new Payment(row));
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
