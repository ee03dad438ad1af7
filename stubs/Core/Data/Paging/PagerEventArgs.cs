// Stand-in for the Welririx framework (not the product): arguments of a collection's AfterPage event.
using System;

namespace Welririx.Core.Data.Paging
{
	public class PagerEventArgs : EventArgs
	{
	}
}
