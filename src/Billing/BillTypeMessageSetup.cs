namespace Welririx.Billing
{
	/// <summary>A message set up for a bill type.</summary>
	public class BillTypeMessageSetup
	{
		public Message Message { get; set; } = new Message();
	}
}
