/*
 * The kinds a line item setup can have, from service to discount.
 */
namespace Welririx.Billing
{
	public enum LineItemSetupTypeIndicator
	{
		Service,
		Deposit,
		UtilityServiceDemand,
		UtilityServiceService,
		EarlyPaymentDiscount
	}
}
