/*
 * Each value's name forms the settings key "FeatureSwitch.<name>".
 */
namespace Welririx.Billing
{
	public enum BillingFeatureSwitches
	{
		BudgetBilling
	}
}
