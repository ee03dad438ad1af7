/*
 * The kinds of penalty run: actual, projected, or waiving the penalty.
 */
namespace Welririx.Billing
{
	public enum PenaltyRunType
	{
		Actual,
		Projected,
		WaivePenalty
	}
}
