// Stand-in for the Welririx framework (not the product): one where-condition of a search, "Table.Column" compared with a value.
namespace Welririx.Core.Data
{
	public class IDOperativeByCommonID
	{
		#region Constructors
		public IDOperativeByCommonID(string p_module, string p_field, ComparisonOperator p_operator, object p_value)
		{
			Module = p_module;
			Field = p_field;
			Operator = p_operator;
			Value = p_value;
		}
		#endregion

		#region Properties
		public string Module { get; private set; }

		/// <summary>"Table.Column".</summary>
		public string Field { get; private set; }
		public ComparisonOperator Operator { get; private set; }
		public object Value { get; private set; }
		#endregion
	}
}
