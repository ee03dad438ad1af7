/*
 * The contract for one payment: its batch, trace number and amount, loading by batch and trace
 * number, and building payments-grid rows for a list of keys.
 */
using System;
using System.Collections;
using System.Data;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>A payment received in a payment batch.</summary>
	public interface IPayment
	{
		int PaymentKey { get; }
		PaymentBatch PaymentBatch { get; }
		int TraceNumber { get; set; }
		decimal TransactionAmount { get; set; }
		DateTime ResolvedDateTime { get; }
		Resolution Resolution { get; }
		Result LoadByID();
		Result LoadPaymentDetails(ArrayList p_paymentKeys, out DataTable p_table);
	}
}
