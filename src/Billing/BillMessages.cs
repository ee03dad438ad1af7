namespace Welririx.Billing
{
	/// <summary>A message printed on a bill.</summary>
	public class BillMessages : IBillMessages
	{
		public BillMessages()
		{
			BillTypeMessageSetupKey = new BillTypeMessageSetup();
		}

		public BillTypeMessageSetup BillTypeMessageSetupKey { get; private set; }
	}
}
