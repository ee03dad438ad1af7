// Stand-in for the Welririx framework (not the product): adds controls to a page at run time; the host re-creates them on later requests.
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.Core;
using Welririx.UI.Common;

namespace Welririx.UI.Web.Controls
{
	public class DynamicGUI
	{
		#region Fields
		private readonly Control m_root;
		private readonly Applet m_applet;
		private Control m_parent;
		#endregion

		#region Constructors
		/// <summary>Controls are added to p_root until SetParent names another parent.</summary>
		public DynamicGUI(Control p_root)
		{
			AppletPage page = p_root.Page as AppletPage;
			m_root = m_parent = p_root;
			m_applet = page == null ? null : page.CurrentApplet;
		}
		#endregion

		#region Methods
		/// <summary>p_option is not used by this stand-in.</summary>
		public Result AddTextTemplate(string p_id, string p_format, int p_width, bool p_option)
		{
			return Add(p_id, p_page => new TextTemplate { ID = p_id, Format = p_format, Width = Unit.Pixel(p_width) });
		}

		public Result AddLabel(string p_id, string p_text)
		{
			return AddLabel(p_id, p_text, string.Empty, true);
		}

		/// <summary>A label posting p_clickAction when clicked (none if empty); p_option is not used by this stand-in.</summary>
		public Result AddLabel(string p_id, string p_text, string p_clickAction, bool p_option)
		{
			return Add(p_id, p_page => new Label { ID = p_id, Text = p_text, ClickAction = p_clickAction });
		}

		/// <summary>An edit box; the p_option arguments are not used by this stand-in.</summary>
		public Result AddEditBox(string p_id, string p_value, bool p_enabled, int p_maxLength, string p_option5, string p_bind,
			EditBox.TextFormats p_format, bool p_option8, bool p_option9, int p_width, string p_option11, string p_option12,
			string p_option13, string p_option14, string p_option15, string p_toolTip, int p_option17, bool p_option18,
			int p_option19, EditableGui p_editable, int p_tabIndex)
		{
			return Add(p_id, p_page => new EditBox
			{
				ID = p_id,
				Text = p_value,
				Enabled = p_enabled,
				MaxLength = p_maxLength,
				Bind = p_bind,
				Format = p_format,
				Width = Unit.Pixel(p_width),
				ToolTip = p_toolTip,
				TabIndex = (short)p_tabIndex
			});
		}

		/// <summary>Later controls go into the page's control with this ID (or ClientID); the root if there is none.</summary>
		public void SetParent(string p_id)
		{
			m_parent = ControlFinder.Find(m_root.Page ?? m_root, p_id) ?? m_root;
		}

		public void SetToDefaultParent()
		{
			m_parent = m_root;
		}

		/// <summary>Adds the control to the parent, instead of one with the same ID there, and records it in the applet.</summary>
		private Result Add(string p_id, Func<System.Web.UI.Page, Control> p_create)
		{
			Result result = Result.Success;
			Control old = m_parent.Controls.Cast<Control>().FirstOrDefault(p_control => p_control.ID == p_id);
			if (old != null)
			{
				if (m_applet != null)
					m_applet.Forget(old, true);
				m_parent.Controls.Remove(old);
			}
			m_parent.Controls.Add(p_create(m_root.Page));
			if (m_applet != null)
				m_applet.Record(m_parent, p_id, p_create);
			return result;
		}
		#endregion
	}
}
