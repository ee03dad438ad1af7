// Stand-in for the Welririx framework (not the product): the base of all applets, the server-side controller of one window.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.AccountInfo;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.Security.Authorization;
using Welririx.UI.Web;
using Welririx.UI.Web.Controls;
using IBindableControl = Welririx.UI.Web.IBindableControl;
using Welririx.UI.Web.Events;

namespace Welririx.UI
{
	public abstract class Applet
	{
		#region Types
		/// <summary>The values of the page's controls by ID or ClientID, as GetControlValue gives them.</summary>
		public sealed class ControlValueReader
		{
			private readonly Applet m_applet;

			internal ControlValueReader(Applet p_applet)
			{
				m_applet = p_applet;
			}

			public object this[string p_id]
			{
				get { return m_applet.GetControlValue(p_id); }
			}
		}
		#endregion

		#region Fields
		public const long NOTFOUNDApplet = 1;
		public const long NOTFOUNDMethod = 2;
		public const long NOTFOUNDControl = 3;
		private const string m_SESSIONKEY = "Welririx.Applet.";

		private readonly Dictionary<string, object> m_state = new Dictionary<string, object>();
		private readonly ComponentList m_compList = new ComponentList();
		private readonly CommandQueue m_commands = new CommandQueue();

		/// <summary>Controls to re-create on every request, in order: (parent UniqueID, control ID, factory).</summary>
		private readonly List<Tuple<string, string, Func<System.Web.UI.Page, Control>>> m_records = new List<Tuple<string, string, Func<System.Web.UI.Page, Control>>>();
		private System.Web.UI.Page m_webPage;
		private EventDelegate m_onDialog;
		private EventDelegate m_onChildClose;
		private string m_childSourceId;
		#endregion

		#region Properties
		protected User CurrentUser
		{
			get { return SignIn.CurrentUser; }
		}

		protected internal ComponentList CompList
		{
			get { return m_compList; }
		}

		/// <summary>The commands to run against the page before it renders.</summary>
		protected internal CommandQueue Page
		{
			get { return m_commands; }
		}

		protected string PagePath
		{
			get { return ConfigurationManager.AppSettings["PagePath"] ?? string.Empty; }
		}

		protected abstract string PageUrl { get; }

		protected ControlValueReader ControlValues
		{
			get { return new ControlValueReader(this); }
		}

		/// <summary>The window InitView opened ("~/..." allowed); null if none.</summary>
		internal string WindowUrl { get; private set; }
		internal int WindowWidth { get; private set; }
		internal int WindowHeight { get; private set; }

		/// <summary>"MONIKER (args)" of a child applet that is not part of this code, until it is closed.</summary>
		internal string ChildNotice { get; private set; }
		#endregion

		#region Overridables
		protected internal virtual Result SetDefaultValues()
		{
			return Result.Success;
		}

		protected virtual void CleanUpStateSettings()
		{
		}

		protected internal virtual Result InitialLoad()
		{
			return Result.Success;
		}

		public virtual Result InitView()
		{
			return Result.Success;
		}
		#endregion

		#region State and components
		protected void SaveStateValue(string p_key, object p_value)
		{
			m_state[p_key] = p_value;
		}

		protected object GetStateValue(string p_key)
		{
			object value;
			return m_state.TryGetValue(p_key, out value) ? value : null;
		}

		protected void ClearStateValue(string p_key)
		{
			m_state.Remove(p_key);
		}

		protected object NewComponent(string p_moniker, User p_user)
		{
			return ServerApplication.NewComponent(p_moniker, p_user);
		}

		protected string LoadLocalString(string p_id, params string[] p_args)
		{
			return ServerApplication.Strings.LoadLocalString(p_id, this, p_args);
		}

		protected Result LoadLocalString(ref string p_value, string p_id)
		{
			return ServerApplication.Strings.LoadLocalString(ref p_value, this, p_id);
		}
		#endregion

		#region Windows and controls
		protected Result OpenWindow(string p_url, int p_width, int p_height)
		{
			WindowUrl = p_url;
			WindowWidth = p_width;
			WindowHeight = p_height;
			return Result.Success;
		}

		/// <summary>The first control of the page whose ID or ClientID is p_id.</summary>
		protected Control FindControl(string p_id)
		{
			return ControlFinder.Find(m_webPage, p_id);
		}

		protected T FindControl<T>(string p_id) where T : Control
		{
			return FindControl(p_id) as T;
		}

		/// <summary>ClientID of the control whose ID is p_id, else of the first whose ClientID contains it; null if none.</summary>
		protected string GetDecoratedName(string p_id)
		{
			Control control = ControlFinder.Find(m_webPage, p_id) ?? ControlFinder.FindContaining(m_webPage, p_id);
			return control == null ? null : control.ClientID;
		}

		protected object GetControlValue(string p_id)
		{
			return ValueOf(FindControl(p_id));
		}

		protected object GetControlValueContaining(string p_id)
		{
			return ValueOf(ControlFinder.FindContaining(m_webPage, p_id));
		}

		protected Result SetControlValue(string p_id, object p_value)
		{
			return SetValue(FindControl(p_id), p_value);
		}

		protected Result SetControlValueContaining(string p_id, object p_value)
		{
			return SetValue(ControlFinder.FindContaining(m_webPage, p_id), p_value);
		}

		/// <summary>Sets "enabled" of a control.</summary>
		protected Result SetControlAttribute(string p_id, string p_attribute, bool p_value)
		{
			Result result = Result.Success;
			WebControl control = FindControl(p_id) as WebControl;
			if (control != null && string.Equals(p_attribute, "enabled", StringComparison.OrdinalIgnoreCase))
				control.Enabled = p_value;
			return result;
		}

		/// <summary>Every shown, enabled date edit box that is filled in must hold a date.</summary>
		protected internal bool ValidatePageControls()
		{
			bool valid = true;
			foreach (EditBox box in All(m_webPage).OfType<EditBox>())
			{
				string text = box.Text.Trim();
				DateTime date;
				if (!box.Visible || !box.Enabled || box.Format != EditBox.TextFormats.Date || text.Length == 0 || DateTime.TryParse(text, out date))
					continue;
				box.ValidationMessage = "Not a date.";
				valid = false;
			}
			return valid;
		}

		private static object ValueOf(Control p_control)
		{
			IBindableControl bindable = p_control as IBindableControl;
			Grid grid = p_control as Grid;
			if (bindable != null)
				return bindable.Text;
			return grid != null ? grid.State : (object)p_control;
		}

		private static Result SetValue(Control p_control, object p_value)
		{
			Result result = Result.Success;
			IBindableControl bindable = p_control as IBindableControl;
			if (bindable != null)
				bindable.Text = Converter.CastToString(p_value);
			return result;
		}
		#endregion

		#region Dialogs and child applets
		/// <summary>Opens the applet if this code holds it, else shows a notice naming it; closing the notice calls p_onClose without arguments.</summary>
		protected Result CallChildApplet(string p_moniker, EventDelegate p_onClose, params object[] p_args)
		{
			Result result = Result.Success;
			p_args = p_args ?? new object[0];
			Type type = ServerApplication.FindType(p_moniker);
			if (type != null && typeof(Applet).IsAssignableFrom(type))
			{
				Applet child;
				result += Open(p_moniker, null, p_args, out child);
				if (result.IsSuccess && child.WindowUrl != null)
					result += m_commands.AddCommand(new CmdOpenChildBrowser(child.Register(), child.WindowWidth, child.WindowHeight));
			}
			else
			{
				ChildNotice = p_moniker + " (" + string.Join(", ", p_args.Select(Converter.CastToString)) + ")";
				m_onChildClose = p_onClose;
				m_childSourceId = VContext.SourceID;
			}
			return result;
		}

		protected Result OpenMessageBox(string p_text, CmdShowMessageBox.MessageBoxType p_type)
		{
			return OpenMessageBox(p_text, p_type, null, CmdShowMessageBox.MessageBoxButton.OK);
		}

		/// <summary>Shows the text with OK or Yes/No; p_onClose gets the answer "Yes" or "No".</summary>
		protected Result OpenMessageBox(string p_text, CmdShowMessageBox.MessageBoxType p_type, EventDelegate p_onClose, CmdShowMessageBox.MessageBoxButton p_defaultButton)
		{
			m_onDialog = p_onClose;
			return m_commands.AddCommand(new CmdShowMessageBox(p_text, p_type, p_defaultButton));
		}

		/// <summary>Asks the applet's string p_id with Yes/No.</summary>
		protected Result OpenQuestionBox(string p_id, EventDelegate p_onClose)
		{
			Result result = Result.Success;
			string text = p_id;
			result += LoadLocalString(ref text, p_id);
			if (result.IsSuccess)
				result += OpenMessageBox(text, CmdShowMessageBox.MessageBoxType.MsgboxYesNo, p_onClose, CmdShowMessageBox.MessageBoxButton.No);
			return result;
		}
		#endregion

		#region Host
		/// <summary>Creates the applet of the moniker, gives it its key list, sets its defaults and calls the InitView that takes p_args.</summary>
		internal static Result Open(string p_moniker, IList<object> p_keys, object[] p_args, out Applet p_applet)
		{
			Result result = Result.Success;
			p_applet = ServerApplication.NewComponent(p_moniker, SignIn.CurrentUser) as Applet;
			if (p_applet == null)
				return new Result(typeof(Applet), NOTFOUNDApplet, ResultSeverity.Error, "Unknown applet " + p_moniker + ".");
			InfoViewerApplet viewer = p_applet as InfoViewerApplet;
			if (viewer != null && p_keys != null)
				viewer.Keys.AddRange(p_keys);
			result += p_applet.SetDefaultValues();
			if (result.IsSuccess)
				result += p_applet.CallInitView(p_args);
			return result;
		}

		/// <summary>The applet kept in the session under the id; null if none.</summary>
		internal static Applet Find(string p_id)
		{
			HttpSessionState session = HttpContext.Current.Session;
			return p_id == null || session == null ? null : session[m_SESSIONKEY + p_id] as Applet;
		}

		/// <summary>Keeps the applet in the session under a new id; gives the URL of its window.</summary>
		internal string Register()
		{
			HttpSessionState session = HttpContext.Current.Session;
			int next = (session[m_SESSIONKEY] as int? ?? 0) + 1;
			string id = next.ToString(CultureInfo.InvariantCulture);
			session[m_SESSIONKEY] = next;
			session[m_SESSIONKEY + id] = this;
			return (WindowUrl.StartsWith("~") ? VirtualPathUtility.ToAbsolute(WindowUrl) : WindowUrl) + "?aid=" + id;
		}

		internal void BeginRequest(System.Web.UI.Page p_page)
		{
			m_webPage = p_page;
		}

		/// <summary>Calls a public event method by name; a params object[] parameter gets an empty array.</summary>
		internal Result Invoke(string p_method)
		{
			MethodInfo method = GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(p_info => p_info.Name == p_method
				&& p_info.ReturnType == typeof(Result) && (p_info.GetParameters().Length == 0
				|| (p_info.GetParameters().Length == 1 && p_info.GetParameters()[0].ParameterType == typeof(object[]) && p_info.GetParameters()[0].IsDefined(typeof(ParamArrayAttribute), false))));
			if (method == null)
				return new Result(this, NOTFOUNDMethod, ResultSeverity.Error, GetType().FullName + " has no event method " + p_method + ".");
			return Call(method, method.GetParameters().Length == 0 ? null : new object[] { new object[0] });
		}

		/// <summary>Calls the public InitView whose parameters take p_args.</summary>
		internal Result CallInitView(object[] p_args)
		{
			foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
			{
				ParameterInfo[] parameters = method.GetParameters();
				if (method.Name == "InitView" && method.ReturnType == typeof(Result) && parameters.Length == p_args.Length
					&& parameters.Select((p_parameter, p_index) => p_args[p_index] == null ? !p_parameter.ParameterType.IsValueType : p_parameter.ParameterType.IsInstanceOfType(p_args[p_index])).All(p_fits => p_fits))
					return Call(method, p_args);
			}
			return new Result(this, NOTFOUNDMethod, ResultSeverity.Error, GetType().FullName + " has no InitView for " + p_args.Length + " arguments.");
		}

		private Result Call(MethodInfo p_method, object[] p_args)
		{
			try
			{
				return (Result)p_method.Invoke(this, p_args) ?? Result.Success;
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>Passes a message box's answer to its callback; OK only closes the box.</summary>
		internal Result AnswerDialog(string p_answer)
		{
			EventDelegate onClose = m_onDialog;
			m_onDialog = null;
			return onClose == null || p_answer == "OK" ? Result.Success : onClose(p_answer);
		}

		/// <summary>Closes the child notice: the child closed without a result.</summary>
		internal Result CloseChild()
		{
			EventDelegate onClose = m_onChildClose;
			ChildNotice = null;
			m_onChildClose = null;
			VContext.SourceID = m_childSourceId;
			return onClose == null ? Result.Success : onClose();
		}

		/// <summary>Loads the user control into the container, instead of what the container held.</summary>
		internal Result Fill(Control p_container, string p_url)
		{
			Result result = Result.Success;
			string id = Path.GetFileNameWithoutExtension(p_url);
			Func<System.Web.UI.Page, Control> load = p_page =>
			{
				Control control = p_page.LoadControl(p_url);
				control.ID = id;
				return control;
			};
			if (p_container == null || m_webPage == null)
				return new Result(this, NOTFOUNDControl, ResultSeverity.Error, "No container on the page to load " + p_url + " into.");
			Forget(p_container, false);
			p_container.Controls.Clear();
			try
			{
				p_container.Controls.Add(load(m_webPage));
				Record(p_container, id, load);
			}
			catch (HttpException e)
			{
				result += new Result(this, NOTFOUNDControl, ResultSeverity.Error, "Cannot load " + p_url + ": " + e.Message);
			}
			return result;
		}

		/// <summary>Remembers a control added to p_parent so that later requests re-create it.</summary>
		internal void Record(Control p_parent, string p_id, Func<System.Web.UI.Page, Control> p_create)
		{
			m_records.Add(Tuple.Create(p_parent.UniqueID, p_id, p_create));
		}

		/// <summary>Forgets the controls added inside p_control (and p_control itself if p_itself).</summary>
		internal void Forget(Control p_control, bool p_itself)
		{
			if (m_webPage == null)
				return;
			m_records.RemoveAll(p_record =>
			{
				Control parent = FindUnique(m_webPage, p_record.Item1);
				return parent == null || IsWithin(parent, p_control) || (p_itself && parent == p_control.Parent && p_record.Item2 == p_control.ID);
			});
		}

		/// <summary>Re-creates the remembered controls in the page, in the order they were added.</summary>
		internal void Rebuild(bool p_fresh)
		{
			if (p_fresh)
				m_records.Clear();
			foreach (Tuple<string, string, Func<System.Web.UI.Page, Control>> record in m_records.ToArray())
			{
				Control parent = FindUnique(m_webPage, record.Item1);
				if (parent == null)
					m_records.Remove(record);
				else
					parent.Controls.Add(record.Item3(m_webPage));
			}
		}

		/// <summary>p_root and every control below it.</summary>
		internal static IEnumerable<Control> All(Control p_root)
		{
			if (p_root == null)
				yield break;
			yield return p_root;
			foreach (Control child in p_root.Controls)
				foreach (Control control in All(child))
					yield return control;
		}

		internal static Control FindUnique(Control p_root, string p_uniqueId)
		{
			return All(p_root).FirstOrDefault(p_control => p_control.ID != null && p_control.UniqueID == p_uniqueId);
		}

		private static bool IsWithin(Control p_control, Control p_ancestor)
		{
			for (Control control = p_control; control != null; control = control.Parent)
				if (control == p_ancestor)
					return true;
			return false;
		}
		#endregion
	}
}
