namespace Welririx.Billing
{
	/// <summary>The correspondence process that prints the bills of a bill type.</summary>
	public class CorrespondenceProcessSetup
	{
		public int CorrespondenceProcessSetupKey { get; set; }
	}
}
