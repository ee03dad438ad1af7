// Stand-in for the Welririx framework (not the product): one end of a SearchRange.
namespace Welririx.UI.Web.Controls
{
	public class SearchRangeItem
	{
		#region Properties
		/// <summary>"Table.Column" searched.</summary>
		public string Bind { get; set; }
		public string Value { get; set; }
		#endregion
	}
}
