// Stand-in for the Welririx framework's DropDownBox control (not the product): a select list kept in ViewState.
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Welririx.UI.Web.Controls.Data;

namespace Welririx.UI.Web.Controls
{
	public class DropDownBox : WebControl, IPostBackDataHandler, IBindableControl
	{
		#region Fields
		private readonly List<DropDownItem> m_items = new List<DropDownItem>();
		#endregion

		#region Properties
		public List<DropDownItem> Items { get { return m_items; } }

		public string Bind
		{
			get { return (string)ViewState["Bind"] ?? string.Empty; }
			set { ViewState["Bind"] = value; }
		}

		/// <summary>ID of the chosen item; the first item's until one is chosen.</summary>
		public string Text
		{
			get { return (string)ViewState["Text"] ?? (m_items.Count > 0 ? m_items[0].ID : string.Empty); }
			set { ViewState["Text"] = value; }
		}
		#endregion

		#region Post data
		public bool LoadPostData(string p_postDataKey, NameValueCollection p_postCollection)
		{
			string posted = p_postCollection[p_postDataKey];
			if (posted != null)
				Text = posted;
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}
		#endregion

		#region View state
		protected override object SaveViewState()
		{
			string[] items = new string[m_items.Count * 2];
			for (int i = 0; i < m_items.Count; i++)
			{
				items[i * 2] = m_items[i].ID;
				items[i * 2 + 1] = m_items[i].Value;
			}
			ViewState["Items"] = items;
			return base.SaveViewState();
		}

		protected override void LoadViewState(object p_state)
		{
			base.LoadViewState(p_state);
			string[] items = ViewState["Items"] as string[];
			if (items == null)
				return;
			m_items.Clear();
			for (int i = 0; i + 1 < items.Length; i += 2)
				m_items.Add(new DropDownItem(items[i], items[i + 1], null));
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter p_writer)
		{
			p_writer.Write("<select id=\"" + ClientID + "\" name=\"" + UniqueID + "\">");
			foreach (DropDownItem item in m_items)
				p_writer.Write("<option value=\"" + HttpUtility.HtmlAttributeEncode(item.ID) + "\""
					+ (item.ID == Text ? " selected=\"selected\">" : ">") + HttpUtility.HtmlEncode(item.Value) + "</option>");
			p_writer.Write("</select>");
		}
		#endregion
	}
}
