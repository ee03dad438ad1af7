/*
 * The states an account can be in: active, closed or destroyed.
 */
namespace Welririx.Billing
{
	public enum AccountStatus
	{
		Active,
		Closed,
		Destroyed
	}
}
