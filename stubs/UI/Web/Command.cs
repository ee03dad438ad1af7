// Stand-in for the Welririx framework (not the product): the base of the page commands that applets queue.
namespace Welririx.UI.Web
{
	/// <summary>A page command, run by the host against the page once the applet's event is done.</summary>
	public abstract class Command
	{
		#region Methods
		public abstract void Execute(System.Web.UI.Page p_page);
		#endregion
	}
}
