// Stand-in for the Welririx framework (not the product): severity of a Result.
namespace Welririx.Core
{
	public enum ResultSeverity
	{
		Information,
		Warning,
		Error
	}
}
