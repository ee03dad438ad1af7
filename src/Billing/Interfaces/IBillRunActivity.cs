using System;

namespace Welririx.Billing
{
	/// <summary>A step of a bill run.</summary>
	public interface IBillRunActivity
	{
		DateTime StartDateTime { get; }
	}
}
