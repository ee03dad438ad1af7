// Stand-in for the Welririx framework (not the product): the columns of a Grid.
using System;
using System.Collections.ObjectModel;

namespace Welririx.UI.Web.Controls
{
	public class GridColumnCollection : Collection<GridColumn>
	{
		#region Methods
		/// <summary>A column added at run time replaces an earlier run-time column of the same type and ID (one restored from view state).</summary>
		protected override void InsertItem(int p_index, GridColumn p_column)
		{
			for (int i = Count - 1; i >= 0; i--)
				if (!p_column.FromMarkup && !this[i].FromMarkup && this[i].GetType() == p_column.GetType() && this[i].ID == p_column.ID)
					RemoveAt(i);
			base.InsertItem(Math.Min(p_index, Count), p_column);
		}
		#endregion
	}
}
