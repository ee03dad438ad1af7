/*
 * The contract for line items loaded by key. It includes the AfterPage event, which
 * LineItemCollection never raises.
 */
using System;
using System.Collections;
using Welririx.Core;
using Welririx.Core.Data.Paging;

namespace Welririx.Billing
{
	/// <summary>Line items (ILineItem), with their transactions.</summary>
	public interface ILineItemCollection : IEnumerable
	{
		int Count { get; }
		event EventHandler<PagerEventArgs> AfterPage;
		Result Clear();
		Result LoadLineItems(ArrayList p_lineItemKeys);
	}
}
