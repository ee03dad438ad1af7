using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>What moving a budget-billed line item into a pending state does, from the settings row
	/// "BudgetBillingPendingStateAction.&lt;status&gt;" (Allow, Warning or Disallow; Allow when there is none).</summary>
	public class LineItemPendingStates : ILineItemPendingStates
	{
		public Result GetBudgetBillingPendingStateAction(LineItemPendingStatus p_status, out LineItemPendingStateAction p_action)
		{
			Result result = Result.Success;
			string value;
			result += BillingData.Setting("BudgetBillingPendingStateAction." + p_status, out value);
			if (!System.Enum.TryParse(value, true, out p_action))
				p_action = LineItemPendingStateAction.Allow;
			return result;
		}
	}
}
