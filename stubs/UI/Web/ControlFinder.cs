// Stand-in for the Welririx framework (not the product): finds controls of a page by ID or ClientID.
using System;
using System.Web.UI;

namespace Welririx.UI.Web
{
	public static class ControlFinder
	{
		#region Methods
		/// <summary>The first control in the tree whose ID or ClientID equals p_id; null if none.</summary>
		public static Control Find(Control p_root, string p_id)
		{
			return Walk(p_root, p_id, p_control => p_control.ID == p_id || p_control.ClientID == p_id);
		}

		/// <summary>The control whose ClientID equals p_text, else the first whose ClientID contains it; null if none.</summary>
		public static Control FindContaining(Control p_root, string p_text)
		{
			return Walk(p_root, p_text, p_control => p_control.ClientID == p_text)
				?? Walk(p_root, p_text, p_control => p_control.ClientID.Contains(p_text));
		}

		private static Control Walk(Control p_root, string p_text, Func<Control, bool> p_match)
		{
			if (p_root == null || string.IsNullOrEmpty(p_text))
				return null;
			if (p_root.ID != null && p_match(p_root))
				return p_root;
			foreach (Control child in p_root.Controls)
			{
				Control found = Walk(child, p_text, p_match);
				if (found != null)
					return found;
			}
			return null;
		}
		#endregion
	}
}
