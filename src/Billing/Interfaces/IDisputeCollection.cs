/*
 * The contract for a bill's unresolved disputes, indexed by position, plus a whole-bill dispute
 * check.
 */
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>Disputes (IDispute).</summary>
	public interface IDisputeCollection
	{
		IDispute this[int p_index] { get; }
		Result LoadBillByResolution(int p_billKey);
		Result CheckForBillDisputed(int p_billKey, out bool p_isDisputed);
	}
}
