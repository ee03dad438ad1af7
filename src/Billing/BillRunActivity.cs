using System;

namespace Welririx.Billing
{
	/// <summary>A step of a bill run.</summary>
	public class BillRunActivity : IBillRunActivity
	{
		public DateTime StartDateTime { get; internal set; }
	}
}
