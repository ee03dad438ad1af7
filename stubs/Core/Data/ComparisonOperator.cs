// Stand-in for the Welririx framework (not the product): how a search condition compares.
namespace Welririx.Core.Data
{
	public enum ComparisonOperator
	{
		NotEqual
	}
}
