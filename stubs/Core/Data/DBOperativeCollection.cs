// Stand-in for the Welririx framework (not the product): the extra where-conditions of a search.
using System.Collections.Generic;

namespace Welririx.Core.Data
{
	public class DBOperativeCollection : List<IDOperativeByCommonID>
	{
	}
}
