/*
 * The kinds of bill run activity to load; Bill is the only value.
 */
namespace Welririx.Billing
{
	public enum BillRunActivityType
	{
		Bill
	}
}
