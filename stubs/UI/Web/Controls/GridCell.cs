// Stand-in for the Welririx framework (not the product): one cell of a selected grid row.
namespace Welririx.UI.Web.Controls
{
	public class GridCell
	{
		#region Constructors
		public GridCell(object p_value, string p_bind)
		{
			Value = p_value;
			Bind = p_bind;
		}
		#endregion

		#region Properties
		public object Value { get; private set; }

		/// <summary>Bind of the cell's column.</summary>
		public string Bind { get; private set; }
		#endregion
	}
}
