/*
 * The name of each value forms the key "BudgetBillingPendingStateAction.<status>" in the settings.
 */
namespace Welririx.Billing
{
	public enum LineItemPendingStatus
	{
		Active,
		Disputed
	}
}
