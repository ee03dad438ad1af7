using Welririx.Core;

namespace Welririx.Billing
{
	/// <summary>What changing the pending state of a line item does.</summary>
	public interface ILineItemPendingStates
	{
		Result GetBudgetBillingPendingStateAction(LineItemPendingStatus p_status, out LineItemPendingStateAction p_action);
	}
}
