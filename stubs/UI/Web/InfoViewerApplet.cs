// Stand-in for the Welririx framework (not the product): the base of an applet that shows one record at a time, with tabs and Previous/Next.
using System.Collections.Generic;
using System.Linq;
using Welririx.Core;
using Welririx.Core.Business;
using Welririx.UI.Web.Controls;

namespace Welririx.UI.Web
{
	public abstract class InfoViewerApplet : Applet
	{
		#region Fields
		private readonly List<object> m_keys = new List<object>();
		private object m_currentKey;
		#endregion

		#region Properties
		public bool PerformToWindow { get; set; }

		/// <summary>The keys that Previous and Next step through.</summary>
		internal List<object> Keys
		{
			get { return m_keys; }
		}
		#endregion

		#region Methods
		/// <summary>Records the key shown; it is the whole key list unless one was given.</summary>
		protected Result InitInfoViewer(object p_key, string p_compListId)
		{
			Result result = Result.Success;
			m_currentKey = p_key;
			if (m_keys.Count == 0)
				m_keys.Add(p_key);
			return result;
		}

		/// <summary>Loads the user control into the tab page and selects that tab.</summary>
		protected Result FillTab(string p_tabControlId, string p_tabPageId, string p_url)
		{
			TabPane pane = FindControl(p_tabControlId) as TabPane;
			TabPage page = pane == null ? null : ControlFinder.Find(pane, p_tabPageId) as TabPage;
			if (page != null)
			{
				// The pane holds the content of the page it shows only
				pane.SelectedTab = page.ID;
				foreach (TabPage other in pane.Controls.OfType<TabPage>().Where(p_other => p_other != page))
				{
					Forget(other, false);
					other.Controls.Clear();
				}
			}
			return Fill(page, p_url);
		}

		/// <summary>Loads the user control into the container (by ID or ClientID).</summary>
		protected Result SwapView(string p_containerId, string p_url)
		{
			return Fill(FindControl(p_containerId), p_url);
		}

		public virtual Result InfoPreviousButtonClicked(object p_key, bool p_bWindowClosed)
		{
			m_currentKey = p_key;
			return Result.Success;
		}

		public virtual Result InfoNextButtonClicked(object p_key, bool p_bWindowClosed)
		{
			m_currentKey = p_key;
			return Result.Success;
		}

		/// <summary>Shows the neighbouring key of the list (p_step -1 or 1); nothing at either end.</summary>
		internal Result Move(int p_step)
		{
			Result result = Result.Success;
			int index = m_keys.FindIndex(p_key => Converter.CastToString(p_key) == Converter.CastToString(m_currentKey));
			if (index < 0 || index + p_step < 0 || index + p_step >= m_keys.Count)
				return result;
			object key = m_keys[index + p_step];
			result += p_step < 0 ? InfoPreviousButtonClicked(key, false) : InfoNextButtonClicked(key, false);
			return result;
		}
		#endregion
	}
}
