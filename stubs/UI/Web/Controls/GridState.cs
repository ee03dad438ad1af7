// Stand-in for the Welririx framework's GridState (not the product): the selected rows of a Grid.
using System.Collections.Generic;

namespace Welririx.UI.Web.Controls
{
	public class GridState
	{
		#region Types
		public class GridRow
		{
			public GridRow(object[] p_values, string[] p_binds)
			{
				Cells = new GridCellCollection();
				for (int i = 0; i < p_values.Length; i++)
					Cells.Add(new GridCell(p_values[i], i < p_binds.Length ? p_binds[i] : null));
			}

			public GridCellCollection Cells { get; private set; }
		}
		#endregion

		#region Constructors
		public GridState()
		{
			SelectedRows = new List<GridRow>();
		}
		#endregion

		#region Properties
		/// <summary>The clicked row first, then the checked rows.</summary>
		public List<GridRow> SelectedRows { get; private set; }

		/// <summary>First cell of the first selected row; null if none.</summary>
		public object SelectedKey
		{
			get { return SelectedRows.Count > 0 && SelectedRows[0].Cells.Count > 0 ? SelectedRows[0].Cells[0].Value : null; }
		}
		#endregion
	}
}
