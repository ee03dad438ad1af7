namespace Welririx.Billing
{
	/// <summary>The budget billing plan of a bill; key 1: none.</summary>
	public class BudgetBillingPlan
	{
		public int BudgetBillingPlanKey { get; set; }
	}
}
