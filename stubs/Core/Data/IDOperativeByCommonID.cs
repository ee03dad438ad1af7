// Stand-in for the Welririx framework (not the product): one where-condition of a search, "Table.Column" compared with a value.
namespace Welririx.Core.Data
{
	public class IDOperativeByCommonID
	{
		#region Constructors
		/// <summary>p_module and p_operator are not used by this stand-in: the search's only condition is NotEqual.</summary>
		public IDOperativeByCommonID(string p_module, string p_field, ComparisonOperator p_operator, object p_value)
		{
			Field = p_field;
			Value = p_value;
		}
		#endregion

		#region Properties
		/// <summary>"Table.Column".</summary>
		public string Field { get; private set; }
		public object Value { get; private set; }
		#endregion
	}
}
