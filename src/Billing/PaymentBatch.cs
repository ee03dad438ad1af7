namespace Welririx.Billing
{
	/// <summary>A batch of payments.</summary>
	public class PaymentBatch
	{
		public string Number { get; set; } = "";
		public System.DateTime PostedDateTime { get; set; }
	}
}
