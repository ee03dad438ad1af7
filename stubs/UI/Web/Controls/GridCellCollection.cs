// Stand-in for the Welririx framework (not the product): the cells of a selected grid row, by column index or column Bind.
using System;
using System.Collections.Generic;

namespace Welririx.UI.Web.Controls
{
	public class GridCellCollection : List<GridCell>
	{
		#region Properties
		/// <summary>The cell of the column with this Bind; null if none.</summary>
		public GridCell this[string p_bind]
		{
			get { return Find(p_cell => string.Equals(p_cell.Bind, p_bind, StringComparison.OrdinalIgnoreCase)); }
		}
		#endregion
	}
}
