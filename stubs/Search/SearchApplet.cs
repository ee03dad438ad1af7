// Stand-in for the Welririx framework (not the product): the base of a search applet; builds the search's SQL from the binds of its search control.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI;
using Welririx.Core;
using Welririx.Core.Data;
using Welririx.UI;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using IBindableControl = Welririx.UI.Web.IBindableControl;

namespace Welririx.Search
{
	public abstract class SearchApplet : Applet
	{
		#region Fields
		public const long FAILEDSearch = 10;
		private const string m_SEARCHPAGE = "~/Search.axd";
		private const string m_SEARCHCONTROL = "SearchCombo";
		private const string m_VIEWERMoniker = "Welririx.Billing.BillInfoViewerApplet";
		private static readonly Regex s_column = new Regex(@"^([A-Za-z_]\w*)\.[A-Za-z_]\w*$");
		private DataTable m_results;
		#endregion

		#region Properties
		/// <summary>The user control with the search fields and the result grid.</summary>
		internal string ControlUrl { get; private set; }
		#endregion

		#region Methods
		/// <summary>Opens the search page with the search control p_controlUrl; p_option is not used by this stand-in.</summary>
		public Result InitView(bool p_option, string p_controlUrl)
		{
			ControlUrl = p_controlUrl;
			return OpenWindow(m_SEARCHPAGE, 900, 700);
		}

		public abstract Result PerformSearch();

		/// <summary>
		/// Selects the result grid's column binds from the table of the first column, joining every other table named
		/// (JOIN T ON T.TKey = Main.TKey), where each filled-in bound field equals its text, each bound range end bounds
		/// its date, and each operative's field differs from its value; ordered by the first column. The rows go into the result grid.
		/// </summary>
		public Result PerformSearchAddingWhereOps(DBOperativeCollection p_whereOps)
		{
			Result result = Result.Success;
			Control search = FindControl(m_SEARCHCONTROL);
			Grid grid = All(search).OfType<Grid>().FirstOrDefault();
			List<string> columns = grid == null ? new List<string>()
				: grid.Columns.Where(p_column => p_column.Bind != null && s_column.IsMatch(p_column.Bind)).Select(p_column => p_column.Bind).ToList();
			if (columns.Count == 0)
				return new Result(this, FAILEDSearch, ResultSeverity.Error, "The search control has no result grid with bound columns.");

			string main = Table(columns[0]);
			HashSet<string> tables = new HashSet<string>(columns.Select(Table), StringComparer.OrdinalIgnoreCase);
			List<string> where = new List<string>();
			List<object> args = new List<object>();
			Action<string, string, object> condition = (p_bind, p_test, p_value) =>
			{
				where.Add(string.Format(p_test, p_bind, "@p" + args.Count));
				args.Add(p_value);
				tables.Add(Table(p_bind));
			};
			foreach (Control control in All(search).Where(p_control => p_control.Visible))
			{
				IBindableControl bindable = control as IBindableControl;
				SearchRange range = control as SearchRange;
				if (bindable != null && s_column.IsMatch(bindable.Bind) && bindable.Text.Trim().Length > 0)
					condition(bindable.Bind, "CAST({0} AS text) = {1}", bindable.Text.Trim());
				for (int end = 0; range != null && end < 2; end++)
				{
					SearchRangeItem item = range.Items[end];
					DateTime date;
					if (item.Bind == null || !s_column.IsMatch(item.Bind) || string.IsNullOrWhiteSpace(item.Value))
						continue;
					if (!DateTime.TryParse(item.Value, out date))
						return new Result(this, FAILEDSearch, ResultSeverity.Error, "Not a date: " + item.Value);
					condition(item.Bind, end == 0 ? "{0} >= {1}" : "{0} < {1}", end == 0 ? date.Date : date.Date.AddDays(1));
				}
			}
			foreach (IDOperativeByCommonID operative in p_whereOps.Where(p_operative => s_column.IsMatch(p_operative.Field ?? string.Empty)))
				condition(operative.Field, "{0} <> {1}", operative.Value);

			string sql = "SELECT " + string.Join(", ", columns.Select(p_column => p_column + " AS \"" + p_column + "\"")) + " FROM " + main
				+ string.Concat(tables.Where(p_table => !p_table.Equals(main, StringComparison.OrdinalIgnoreCase))
					.Select(p_table => " JOIN " + p_table + " ON " + p_table + "." + p_table + "Key = " + main + "." + p_table + "Key"))
				+ (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : string.Empty)
				+ " ORDER BY " + columns[0];
			DataTable table;
			result += Db.Fill(sql, out table, args.ToArray());
			if (result.IsSuccess)
			{
				m_results = table;
				result += grid.AddData(table);
			}
			return result;
		}

		/// <summary>
		/// Opens the bill viewer on the selected (clicked) result row, stepping through the keys (first column) of all
		/// result rows; p_url gets its window, null if none opened.
		/// </summary>
		internal Result OpenSelected(out string p_url)
		{
			Result result = Result.Success;
			Grid grid = All(FindControl(m_SEARCHCONTROL)).OfType<Grid>().FirstOrDefault();
			object key = grid == null ? null : grid.State.SelectedKey;
			Applet viewer;
			p_url = null;
			if (key == null || m_results == null)
				return result;
			result += Open(m_VIEWERMoniker, m_results.Rows.Cast<DataRow>().Select(p_row => p_row[0]).ToList(), new object[] { key }, out viewer);
			if (result.IsSuccess && viewer.WindowUrl != null)
				p_url = viewer.Register();
			else if (viewer != null)
				foreach (Command command in viewer.Page.Commands)
					result += Page.AddCommand(command);
			return result;
		}

		private static string Table(string p_bind)
		{
			return s_column.Match(p_bind).Groups[1].Value;
		}
		#endregion
	}
}
