/*
 * The outcome of a pending state change; Allow is the fallback when the setting doesn't parse.
 */
namespace Welririx.Billing
{
	public enum LineItemPendingStateAction
	{
		Allow,
		Warning,
		Disallow
	}
}
