// Stand-in for the Welririx framework's GridSubColumnBind (not the product): sub rows under each grid row, from a collection property of the row item.
using System.Web.UI;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false)]
	public class GridSubColumnBind : GridColumn
	{
		#region Fields
		private readonly GridColumnCollection m_columns = new GridColumnCollection();
		#endregion

		#region Properties
		/// <summary>Columns of the sub rows; Bind (inherited) names the row item's collection property.</summary>
		public GridColumnCollection Columns { get { return m_columns; } }
		#endregion

		#region Methods
		protected override void AddParsedSubObject(object p_object)
		{
			GridColumn column = p_object as GridColumn;
			if (column == null)
				return;
			column.FromMarkup = true;
			m_columns.Add(column);
		}
		#endregion
	}
}
