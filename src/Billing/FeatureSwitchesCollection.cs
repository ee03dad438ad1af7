namespace Welririx.Billing
{
	/// <summary>The billing feature switches, from the settings rows "FeatureSwitch.&lt;name&gt;" ("true": on).</summary>
	public class FeatureSwitchesCollection : IFeatureSwitchesCollection
	{
		public bool IsActivated(BillingFeatureSwitches p_switch)
		{
			string value;
			return BillingData.Setting("FeatureSwitch." + p_switch, out value).IsSuccess
				&& value.Equals("true", System.StringComparison.OrdinalIgnoreCase);
		}
	}
}
