using System;
using System.Collections;
using System.Data;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Core.Data;

namespace Welririx.Billing
{
	/// <summary>Reading stored values: a missing row or a null column gives the null default.</summary>
	internal static class BillingData
	{
		#region Methods
		internal static string Text(DataRow p_row, string p_column)
		{
			return p_row == null ? NullDefault.StringDefault : Converter.CastToString(p_row[p_column]);
		}

		internal static int Int(DataRow p_row, string p_column)
		{
			return p_row == null ? NullDefault.IntDefault : Converter.CastToInt(p_row[p_column]);
		}

		internal static decimal Money(DataRow p_row, string p_column)
		{
			return p_row == null || p_row[p_column] is DBNull ? NullDefault.DecimalDefault : Convert.ToDecimal(p_row[p_column]);
		}

		internal static DateTime Date(DataRow p_row, string p_column)
		{
			return p_row == null || p_row[p_column] is DBNull ? NullDefault.DateTimeDefault : (DateTime)p_row[p_column];
		}

		internal static bool Flag(DataRow p_row, string p_column)
		{
			return p_row != null && p_row[p_column] is bool && (bool)p_row[p_column];
		}

		/// <summary>An enum stored by name; an unknown name gives the enum's first value.</summary>
		internal static T Enum<T>(DataRow p_row, string p_column) where T : struct
		{
			T value;
			return System.Enum.TryParse(Text(p_row, p_column), true, out value) ? value : default(T);
		}

		/// <summary>A date to store: the null default is stored as null.</summary>
		internal static object Stored(DateTime p_date)
		{
			return p_date == NullDefault.DateTimeDefault ? (object)DBNull.Value : p_date;
		}

		/// <summary>Keys for "= ANY(@p0)".</summary>
		internal static int[] Keys(ArrayList p_keys)
		{
			int[] keys = new int[p_keys == null ? 0 : p_keys.Count];
			for (int index = 0; index < keys.Length; index++)
				keys[index] = Converter.CastToInt(p_keys[index]);
			return keys;
		}

		/// <summary>The value of a settings row; the string default when there is none.</summary>
		internal static Result Setting(string p_name, out string p_value)
		{
			Result result = Result.Success;
			object value;
			result += Db.Scalar("SELECT Value FROM Setting WHERE Name = @p0", out value, p_name);
			p_value = Converter.CastToString(value).Trim();
			return result;
		}
		#endregion
	}
}
