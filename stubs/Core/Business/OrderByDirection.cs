// Stand-in for the Welririx framework (not the product): sort order of a collection load.
namespace Welririx.Core.Business
{
	public enum OrderByDirection
	{
		Ascending,
		Descending
	}
}
