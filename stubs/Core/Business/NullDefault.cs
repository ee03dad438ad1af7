// Stand-in for the Welririx framework (not the product): the values that stand for "none".
using System;

namespace Welririx.Core.Business
{
	public static class NullDefault
	{
		public static readonly string StringDefault = string.Empty;
		public static readonly int IntDefault = 0;
		public static readonly decimal DecimalDefault = 0m;
		public static readonly DateTime DateTimeDefault = DateTime.MinValue;
		public static readonly bool BoolDefault = false;
	}
}
