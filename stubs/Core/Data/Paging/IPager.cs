// Stand-in for the Welririx framework (not the product): the pager of a paged collection.
namespace Welririx.Core.Data.Paging
{
	public interface IPager
	{
	}
}
