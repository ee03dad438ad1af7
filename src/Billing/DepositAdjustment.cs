namespace Welririx.Billing
{
	/// <summary>A deposit adjustment.</summary>
	public class DepositAdjustment
	{
		public int DepositAdjustmentKey { get; set; }
	}
}
