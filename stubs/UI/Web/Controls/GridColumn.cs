// Stand-in for the Welririx framework's GridColumn (not the product): a column of a Grid, declared in markup or added at run time.
using System.Globalization;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class GridColumn : Control
	{
		#region Constructors
		public GridColumn()
		{
			DecimalPlaces = 2;
		}

		public GridColumn(string p_id, string p_headerText, string p_bind) : this()
		{
			ID = p_id;
			HeaderText = p_headerText;
			Bind = p_bind;
		}
		#endregion

		#region Properties
		public string HeaderText { get; set; }

		/// <summary>A DataTable column, a property path of the row item, or a template "[A.B] [C.D]".</summary>
		public string Bind { get; set; }
		public string ToolTip { get; set; }
		public Unit Width { get; set; }
		public EditBox.TextFormats Format { get; set; }
		public int DecimalPlaces { get; set; }

		/// <summary>Applet method posted as ACTION$row when a cell of this column is clicked.</summary>
		public string ClickAction { get; set; }

		/// <summary>Declared in markup (so not kept in the grid's view state).</summary>
		internal bool FromMarkup { get; set; }
		#endregion

		#region View state
		internal object SaveState()
		{
			GridSubColumnBind sub = this as GridSubColumnBind;
			return new object[] { ID, HeaderText, Bind, ToolTip, Width.IsEmpty ? null : Width.ToString(CultureInfo.InvariantCulture),
				(int)Format, DecimalPlaces, ClickAction, sub == null ? null : sub.Columns.Select(p_column => p_column.SaveState()).ToArray() };
		}

		internal static GridColumn LoadState(object p_state)
		{
			object[] state = (object[])p_state;
			object[] subColumns = state[8] as object[];
			GridColumn column = subColumns == null ? new GridColumn() : new GridSubColumnBind();
			column.ID = (string)state[0];
			column.HeaderText = (string)state[1];
			column.Bind = (string)state[2];
			column.ToolTip = (string)state[3];
			if (state[4] != null)
				column.Width = Unit.Parse((string)state[4], CultureInfo.InvariantCulture);
			column.Format = (EditBox.TextFormats)(int)state[5];
			column.DecimalPlaces = (int)state[6];
			column.ClickAction = (string)state[7];
			if (subColumns != null)
				foreach (object subColumn in subColumns)
					((GridSubColumnBind)column).Columns.Add(LoadState(subColumn));
			return column;
		}
		#endregion
	}
}
