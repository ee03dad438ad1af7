namespace Welririx.Billing
{
	/// <summary>A message printed on a bill.</summary>
	public interface IBillMessages
	{
		BillTypeMessageSetup BillTypeMessageSetupKey { get; }
	}
}
