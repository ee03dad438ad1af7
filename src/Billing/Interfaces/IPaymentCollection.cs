/*
 * Declares an enumerable list of payments that can be emptied and reloaded from payment keys under
 * a text filter.
 */
using System.Collections;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Payments (IPayment).</summary>
	public interface IPaymentCollection : IEnumerable
	{
		Result Clear();
		Result LoadPaymentDetails(ArrayList p_paymentKeys, string p_filter);
	}
}
