// Stand-in for the Welririx framework's GridSubColumnBind (not the product): sub rows under each grid row, from a collection property of the row item.
namespace Welririx.UI.Web.Controls
{
	public class GridSubColumnBind : GridColumn
	{
		#region Fields
		private readonly GridColumnCollection m_columns = new GridColumnCollection();
		#endregion

		#region Properties
		/// <summary>Columns of the sub rows; Bind (inherited) names the row item's collection property.</summary>
		public GridColumnCollection Columns { get { return m_columns; } }
		#endregion
	}
}
