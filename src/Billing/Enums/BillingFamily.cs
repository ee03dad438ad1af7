namespace Welririx.Billing
{
	public enum BillingFamily
	{
		None,
		/// <summary>Consumption billing: the bills show their billing period.</summary>
		C
	}
}
