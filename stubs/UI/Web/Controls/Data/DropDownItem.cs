// Stand-in for the Welririx framework (not the product): one entry of a DropDownBox.
namespace Welririx.UI.Web.Controls.Data
{
	public class DropDownItem
	{
		#region Constructors
		/// <summary>p_id is the option's value, p_value its text; p_toolTip is not used by this stand-in.</summary>
		public DropDownItem(string p_id, string p_value, string p_toolTip)
		{
			ID = p_id ?? string.Empty;
			Value = p_value ?? string.Empty;
		}
		#endregion

		#region Properties
		public string ID { get; private set; }
		public string Value { get; private set; }
		#endregion
	}
}
