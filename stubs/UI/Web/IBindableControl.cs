// Stand-in for the Welririx framework (not the product): a control whose text is bound to a component property.
namespace Welririx.UI.Web
{
	public interface IBindableControl
	{
		#region Properties
		/// <summary>"CompID.Property" in the applet's CompList.</summary>
		string Bind { get; }
		string Text { get; set; }
		#endregion
	}
}
