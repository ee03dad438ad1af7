namespace Welririx.Billing
{
	/// <summary>The billing features that are switched on.</summary>
	public interface IFeatureSwitchesCollection
	{
		bool IsActivated(BillingFeatureSwitches p_switch);
	}
}
