// Stand-in for the Welririx framework (not the product): the request pipeline of an applet's page (rebuild, first view, binding, events, commands).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using IBindableControl = Welririx.UI.Web.IBindableControl;
using Button = Welririx.UI.Web.Controls.Button;

namespace Welririx.UI.Common
{
	/// <summary>
	/// A page showing the applet kept in the session under the query's "aid". Events are posted as
	/// __EVENTTARGET (a control's UniqueID, "__dialog" or "__child") and __EVENTARGUMENT (an applet method,
	/// METHOD$row for a grid cell, the answer of a message box).
	/// </summary>
	public class AppletPage : System.Web.UI.Page, IRequiresSessionState
	{
		#region Fields
		private readonly Dictionary<Control, string> m_texts = new Dictionary<Control, string>();
		private Applet m_applet;
		private string m_error;
		#endregion

		#region Properties
		internal Applet CurrentApplet
		{
			get { return m_applet; }
		}
		#endregion

		#region Overridables
		/// <summary>Adds the controls of a page that has no markup.</summary>
		protected virtual void BuildPage()
		{
		}

		/// <summary>Runs the posted event: Previous/Next with the neighbouring key, else the applet method of that name.</summary>
		protected virtual Result RaiseEvent(string p_method)
		{
			InfoViewerApplet viewer = m_applet as InfoViewerApplet;
			if (viewer != null && (p_method == "InfoPreviousButtonClicked" || p_method == "InfoNextButtonClicked"))
				return viewer.Move(p_method == "InfoNextButtonClicked" ? 1 : -1);
			return m_applet.Invoke(p_method);
		}
		#endregion

		#region Life cycle
		protected override void OnInit(EventArgs e)
		{
			m_applet = Applet.Find(Request.QueryString["aid"]);
			if (m_applet != null)
				m_applet.BeginRequest(this);
			BuildPage();
			if (m_applet != null)
				m_applet.Rebuild(!IsPostBack);
			else
				m_error = "This window's applet is not open (any more); open it again from its start URL.";
			base.OnInit(e);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			if (m_applet == null)
				return;
			foreach (Control control in Applet.All(this).Where(p_control => p_control is IBindableControl))
				m_texts[control] = ((IBindableControl)control).Text;

			Result result = Result.Success;
			if (!IsPostBack)
			{
				result += m_applet.InitialLoad();
				TabPane pane = Applet.All(this).OfType<TabPane>().FirstOrDefault();
				TabPage tab = pane == null ? null : pane.Controls.OfType<TabPage>().FirstOrDefault(p_tab => p_tab.ID == pane.SelectedTab);
				if (result.IsSuccess && tab != null && tab.ClickAction.Length > 0)
					result += m_applet.Invoke(tab.ClickAction);
			}
			else
			{
				BindIn();
				result += Dispatch(Request.Form["__EVENTTARGET"] ?? string.Empty, Request.Form["__EVENTARGUMENT"] ?? string.Empty);
			}
			// A failure shows its message; so does an information or warning that has one, such as a refusal.
			if (!result.IsSuccess || (result.Message.Length > 0 && !result.IsNoDataFound))
				m_error = result.Message;
		}

		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);
			Control area = Form ?? (Control)this;
			if (m_applet != null)
			{
				BindOut();
				Command[] commands = m_applet.Page.Commands.ToArray();
				m_applet.Page.Commands.Clear();
				foreach (Command command in commands)
					command.Execute(this);
				if (m_applet.ChildNotice != null)
					area.Controls.Add(new LiteralControl("<div id=\"wxChild\">Child applet: " + HttpUtility.HtmlEncode(m_applet.ChildNotice)
						+ " <input type=\"button\" value=\"Close\" onclick=\"__doPostBack('__child','Close')\" /></div>"));
			}
			if (m_error != null)
				area.Controls.Add(new LiteralControl("<div id=\"wxError\">" + HttpUtility.HtmlEncode(m_error) + "</div>"));
			ClientScript.GetPostBackEventReference(this, string.Empty);
		}
		#endregion

		#region Methods
		private Result Dispatch(string p_target, string p_argument)
		{
			if (p_target == "__dialog")
				return m_applet.AnswerDialog(p_argument);
			if (p_target == "__child")
				return m_applet.CloseChild();
			Control source = Applet.FindUnique(this, p_target);
			WebControl control = source as WebControl;
			Grid grid = source as Grid;
			Button button = source as Button;
			int row;
			int split = p_argument.LastIndexOf('$');
			string method = p_argument;
			if (p_argument.Length == 0 || (control != null && !control.Enabled))
				return Result.Success;
			VContext.SourceID = source == null ? p_target : source.ClientID;
			if (grid != null && split > 0 && int.TryParse(p_argument.Substring(split + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out row))
			{
				method = p_argument.Substring(0, split);
				grid.ClickedRow = row;
			}
			if (button != null && button.ValidatesPageControls && !m_applet.ValidatePageControls())
				return Result.Success;
			return RaiseEvent(method);
		}

		/// <summary>Writes the posted text of enabled edit boxes bound to "CompID.Property" into that component.</summary>
		private void BindIn()
		{
			foreach (EditBox box in Applet.All(this).OfType<EditBox>())
			{
				object owner = null;
				PropertyInfo property = box.Enabled && box.Visible && Request.Form[box.UniqueID] != null ? BoundProperty(box.Bind, out owner) : null;
				object value = property != null && property.GetSetMethod() != null ? Parse(box.Text.Trim(), property.PropertyType) : null;
				if (value != null)
					property.SetValue(owner, value, null);
			}
		}

		/// <summary>Shows the bound values in the controls the applet did not set in this request, and the bound collections in grids.</summary>
		private void BindOut()
		{
			foreach (Control control in Applet.All(this).ToList())
			{
				Grid grid = control as Grid;
				IEnumerable items = grid == null ? null : m_applet.CompList.GetByID(grid.Bind) as IEnumerable;
				IBindableControl bindable = control as IBindableControl;
				string before;
				object owner;
				if (items != null)
					grid.SetItems(items);
				if (bindable == null || (m_texts.TryGetValue(control, out before) ? before != bindable.Text : bindable.Text.Length > 0))
					continue;
				PropertyInfo property = BoundProperty(bindable.Bind, out owner);
				if (property != null)
					bindable.Text = Format(property.GetValue(owner, null), control as EditBox);
			}
		}

		/// <summary>The property that "CompID.Path" names, and the object holding it; null if the path leads nowhere.</summary>
		private PropertyInfo BoundProperty(string p_bind, out object p_owner)
		{
			string[] parts = (p_bind ?? string.Empty).Split('.');
			p_owner = parts.Length > 1 ? m_applet.CompList.GetByID(parts[0]) : null;
			for (int i = 1; p_owner != null; i++)
			{
				PropertyInfo property = p_owner.GetType().GetProperty(parts[i]);
				if (property == null || i == parts.Length - 1)
					return property;
				p_owner = property.GetValue(p_owner, null);
			}
			return null;
		}

		private static object Parse(string p_text, Type p_type)
		{
			DateTime date;
			if (p_type == typeof(string))
				return p_text;
			return p_type == typeof(DateTime) && DateTime.TryParse(p_text, out date) ? (object)date : null;
		}

		private static string Format(object p_value, EditBox p_box)
		{
			EditBox.TextFormats format = p_box == null ? EditBox.TextFormats.Text : p_box.Format;
			if (format == EditBox.TextFormats.Date && p_value is DateTime)
				return (DateTime)p_value == DateTime.MinValue ? string.Empty : ((DateTime)p_value).ToShortDateString();
			if (format == EditBox.TextFormats.Currency && p_value is decimal)
				return ((decimal)p_value).ToString("N2");
			return Converter.CastToString(p_value);
		}
		#endregion
	}
}
