namespace Welririx.Billing
{
	/// <summary>An account adjustment.</summary>
	public class Adjustment
	{
		public int AdjustmentKey { get; set; }
	}
}
