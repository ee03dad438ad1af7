using System;
using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>A dispute of a bill or of a payment.</summary>
	public interface IDispute
	{
		int DisputeKey { get; }
		DisputeCode DisputeCode { get; }
		DateTime DisputeDateTime { get; }
		Employee AssignedTo { get; }
		DateTime AssignedDateTime { get; }
		Result CopyFrom(IDispute p_dispute);
		Result LoadByKey();
	}
}
