namespace Welririx.Billing
{
	/// <summary>An event formula; handler key 1: none.</summary>
	public class Formula
	{
		public int HandlerKey { get; set; }
	}
}
