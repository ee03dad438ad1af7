// Stand-in for the Welririx framework's Grid control (not the product): a table of rows with a check box each, kept in ViewState.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;

namespace Welririx.UI.Web.Controls
{
	[ParseChildren(false)]
	public class Grid : WebControl, IPostBackDataHandler
	{
		#region Fields
		private static readonly Regex s_templatePart = new Regex(@"\[([^\]]+)\]");
		private readonly GridColumnCollection m_columns = new GridColumnCollection();
		private string[] m_checkedRows;
		#endregion

		#region Constructors
		public Grid()
		{
			ClickedRow = -1;
		}
		#endregion

		#region Properties
		/// <summary>Id in the applet's CompList of the collection the rows come from.</summary>
		public string Bind
		{
			get { return (string)ViewState["Bind"] ?? string.Empty; }
			set { ViewState["Bind"] = value; }
		}

		public bool FollowsBottomEdge { get; set; }

		public GridColumnCollection Columns { get { return m_columns; } }

		/// <summary>Row whose cell was clicked in this request; -1 if none.</summary>
		public int ClickedRow { get; set; }

		/// <summary>The clicked row, then the checked rows.</summary>
		public GridState State
		{
			get
			{
				GridState state = new GridState();
				object[] rows = Rows;
				string[] binds = CellColumns(m_columns).Select(p_column => p_column.Bind).ToArray();
				List<int> indexes = new List<int> { ClickedRow };
				string[] checkedRows = m_checkedRows ?? (Page != null && Page.IsPostBack ? Page.Request.Form.GetValues(UniqueID) : null);
				if (checkedRows != null)
					indexes.AddRange(checkedRows.Select(p_row => RowIndex(p_row)));
				foreach (int index in indexes.Distinct())
					if (index >= 0 && index < rows.Length)
						state.SelectedRows.Add(new GridState.GridRow((object[])((object[])rows[index])[0], binds));
				return state;
			}
		}

		/// <summary>Each row: { cells of the top-level columns, per GridSubColumnBind the cells of its sub rows }.</summary>
		private object[] Rows
		{
			get { return (object[])ViewState["Rows"] ?? new object[0]; }
			set { ViewState["Rows"] = value; }
		}
		#endregion

		#region Methods
		/// <summary>Shows the rows of a table: a cell is the row's value in the column named by the grid column's Bind.</summary>
		public Result AddData(DataTable p_table)
		{
			Result result = Result.Success;
			List<object> rows = new List<object>();
			if (p_table != null)
				foreach (DataRow row in p_table.Rows)
					if (row.RowState != DataRowState.Deleted)
						rows.Add(new object[] { Cells(m_columns, p_bind => p_table.Columns.Contains(p_bind) ? row[p_bind] : null), new object[0] });
			Rows = rows.ToArray();
			return result;
		}

		/// <summary>Shows one row per item: a cell is the value of the grid column's Bind on the item.</summary>
		public Result SetItems(IEnumerable p_items)
		{
			Result result = Result.Success;
			List<object> rows = new List<object>();
			if (p_items != null)
				foreach (object item in p_items)
				{
					List<object> subRows = new List<object>();
					foreach (GridSubColumnBind sub in m_columns.OfType<GridSubColumnBind>())
					{
						IEnumerable children = Eval(item, sub.Bind) as IEnumerable;
						List<object> cells = new List<object>();
						if (children != null && !(children is string))
							foreach (object child in children)
								cells.Add(Cells(sub.Columns, p_bind => Eval(child, p_bind)));
						subRows.Add(cells.ToArray());
					}
					rows.Add(new object[] { Cells(m_columns, p_bind => Eval(item, p_bind)), subRows.ToArray() });
				}
			Rows = rows.ToArray();
			return result;
		}

		private static List<GridColumn> CellColumns(IEnumerable<GridColumn> p_columns)
		{
			return p_columns.Where(p_column => !(p_column is GridSubColumnBind)).ToList();
		}

		private static object[] Cells(IEnumerable<GridColumn> p_columns, Func<string, object> p_value)
		{
			return CellColumns(p_columns).Select(p_column => Storable(p_column.Bind == null ? null : p_value(p_column.Bind))).ToArray();
		}

		/// <summary>A property path, or a template whose "[path]" parts are replaced by their values.</summary>
		private static object Eval(object p_item, string p_bind)
		{
			if (p_item == null || string.IsNullOrEmpty(p_bind))
				return null;
			if (p_bind.Contains("["))
				return s_templatePart.Replace(p_bind, p_match => Convert.ToString(Eval(p_item, p_match.Groups[1].Value), CultureInfo.CurrentCulture)).Trim();
			try
			{
				return DataBinder.Eval(p_item, p_bind);
			}
			catch (HttpException)
			{
				return null;
			}
			catch (ArgumentNullException)
			{
				return null;
			}
		}

		/// <summary>A value that view state can carry.</summary>
		private static object Storable(object p_value)
		{
			if (p_value == null || p_value is DBNull)
				return null;
			if (p_value is string || p_value is DateTime || p_value is decimal || p_value.GetType().IsPrimitive)
				return p_value;
			return Convert.ToString(p_value, CultureInfo.CurrentCulture);
		}

		private static int RowIndex(string p_text)
		{
			int value;
			return int.TryParse(p_text, out value) ? value : -1;
		}
		#endregion

		#region Post data
		public bool LoadPostData(string p_postDataKey, NameValueCollection p_postCollection)
		{
			m_checkedRows = p_postCollection.GetValues(p_postDataKey);
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}
		#endregion

		#region View state
		protected override object SaveViewState()
		{
			object[] added = m_columns.Where(p_column => !p_column.FromMarkup).Select(p_column => p_column.SaveState()).ToArray();
			if (added.Length > 0 || ViewState["Columns"] != null)
				ViewState["Columns"] = added;
			return base.SaveViewState();
		}

		protected override void LoadViewState(object p_state)
		{
			base.LoadViewState(p_state);
			object[] added = ViewState["Columns"] as object[];
			if (added != null)
				foreach (object column in added)
					m_columns.Add(GridColumn.LoadState(column));
		}

		protected override void AddParsedSubObject(object p_object)
		{
			GridColumn column = p_object as GridColumn;
			if (column == null)
				return;
			column.FromMarkup = true;
			m_columns.Add(column);
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter p_writer)
		{
			List<GridColumn> columns = CellColumns(m_columns);
			List<GridSubColumnBind> subs = m_columns.OfType<GridSubColumnBind>().ToList();
			object[] rows = Rows;
			p_writer.Write("<table id=\"" + ClientID + "\" class=\"wxGrid\">");
			p_writer.Write("<tr><th></th>");
			RenderHeader(p_writer, columns);
			for (int i = 0; i < rows.Length; i++)
			{
				object[] row = (object[])rows[i];
				p_writer.Write("<tr><td><input type=\"checkbox\" name=\"" + UniqueID + "\" value=\"" + i + "\" /></td>");
				RenderCells(p_writer, columns, (object[])row[0], i);
				object[] subRows = (object[])row[1];
				for (int k = 0; k < subs.Count && k < subRows.Length; k++)
				{
					object[] cells = (object[])subRows[k];
					if (cells.Length == 0)
						continue;
					List<GridColumn> subColumns = CellColumns(subs[k].Columns);
					p_writer.Write("<tr class=\"wxSubRows\"><td></td><td colspan=\"" + columns.Count + "\"><table class=\"wxSubGrid\"><tr>");
					RenderHeader(p_writer, subColumns);
					foreach (object subCells in cells)
					{
						p_writer.Write("<tr>");
						RenderCells(p_writer, subColumns, (object[])subCells, -1);
					}
					p_writer.Write("</table></td></tr>");
				}
			}
			p_writer.Write("</table>");
		}

		private static void RenderHeader(HtmlTextWriter p_writer, List<GridColumn> p_columns)
		{
			foreach (GridColumn column in p_columns)
				p_writer.Write("<th title=\"" + HttpUtility.HtmlAttributeEncode(column.ToolTip) + "\""
					+ (column.Width.IsEmpty ? ">" : " style=\"width:" + column.Width.ToString(CultureInfo.InvariantCulture) + "\">")
					+ HttpUtility.HtmlEncode(column.HeaderText) + "</th>");
			p_writer.Write("</tr>");
		}

		/// <summary>Writes the cells of a row and ends it; p_row &lt; 0 (sub rows) renders no click links.</summary>
		private void RenderCells(HtmlTextWriter p_writer, List<GridColumn> p_columns, object[] p_cells, int p_row)
		{
			for (int k = 0; k < p_columns.Count; k++)
			{
				GridColumn column = p_columns[k];
				string text = HttpUtility.HtmlEncode(EditBox.FormatValue(k < p_cells.Length ? p_cells[k] : null, column.Format, column.DecimalPlaces));
				if (p_row >= 0 && !string.IsNullOrEmpty(column.ClickAction))
					text = "<a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, column.ClickAction + "$" + p_row) + "\">" + text + "</a>";
				p_writer.Write("<td>" + text + "</td>");
			}
			p_writer.Write("</tr>");
		}
		#endregion
	}
}
