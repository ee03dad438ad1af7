// Stand-in for the Welririx framework's NavigationBar control (not the product): a panel holding a window's buttons.
namespace Welririx.UI.Web.Controls
{
	public class NavigationBar : System.Web.UI.WebControls.Panel
	{
	}
}
