// Stand-in for the Welririx framework's SearchRange control (not the product): a from/to pair of search fields.
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Welririx.UI.Web.Controls
{
	public class SearchRange : WebControl, IPostBackDataHandler
	{
		#region Fields
		private readonly SearchRangeItem[] m_items = { new SearchRangeItem(), new SearchRangeItem() };
		#endregion

		#region Properties
		/// <summary>Items[0] is the start of the range, Items[1] its end.</summary>
		public SearchRangeItem[] Items { get { return m_items; } }

		public string Caption
		{
			get { return (string)ViewState["Caption"] ?? string.Empty; }
			set { ViewState["Caption"] = value; }
		}
		#endregion

		#region Post data
		public bool LoadPostData(string p_postDataKey, NameValueCollection p_postCollection)
		{
			m_items[0].Value = p_postCollection[UniqueID + "$from"] ?? m_items[0].Value;
			m_items[1].Value = p_postCollection[UniqueID + "$to"] ?? m_items[1].Value;
			return false;
		}

		public void RaisePostDataChangedEvent()
		{
		}

		protected override void OnPreRender(System.EventArgs p_args)
		{
			base.OnPreRender(p_args);
			if (Page != null)
				Page.RegisterRequiresPostBack(this);
		}
		#endregion

		#region View state
		protected override object SaveViewState()
		{
			ViewState["Items"] = new string[] { m_items[0].Bind, m_items[0].Value, m_items[1].Bind, m_items[1].Value };
			return base.SaveViewState();
		}

		protected override void LoadViewState(object p_state)
		{
			base.LoadViewState(p_state);
			string[] items = ViewState["Items"] as string[];
			if (items == null)
				return;
			m_items[0].Bind = items[0];
			m_items[0].Value = items[1];
			m_items[1].Bind = items[2];
			m_items[1].Value = items[3];
		}
		#endregion

		#region Rendering
		protected override void Render(HtmlTextWriter p_writer)
		{
			p_writer.Write("<span id=\"" + ClientID + "\">" + HttpUtility.HtmlEncode(Caption) + " "
				+ Input("from", m_items[0].Value) + " - " + Input("to", m_items[1].Value) + "</span>");
		}

		private string Input(string p_end, string p_value)
		{
			return "<input type=\"text\" id=\"" + ClientID + "_" + p_end + "\" name=\"" + UniqueID + "$" + p_end + "\" value=\"" + HttpUtility.HtmlAttributeEncode(p_value) + "\" />";
		}
		#endregion
	}
}
