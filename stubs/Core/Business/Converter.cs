// Stand-in for the Welririx framework (not the product): lenient conversions of stored and posted values.
using System;

namespace Welririx.Core.Business
{
	public static class Converter
	{
		/// <summary>Never null: null and DBNull give the string default.</summary>
		public static string CastToString(object p_value)
		{
			if (p_value == null || p_value is DBNull)
				return NullDefault.StringDefault;
			return p_value.ToString();
		}

		/// <summary>A value that is not a number gives the int default.</summary>
		public static int CastToInt(object p_value)
		{
			if (p_value == null || p_value is DBNull)
				return NullDefault.IntDefault;
			try
			{
				return Convert.ToInt32(p_value);
			}
			catch (FormatException)
			{
				return NullDefault.IntDefault;
			}
			catch (OverflowException)
			{
				return NullDefault.IntDefault;
			}
		}
	}
}
