// Stand-in for the Welririx framework's UserControlContainer control (not the product): a panel the host loads a user control into.
namespace Welririx.UI.Web.Controls
{
	public class UserControlContainer : System.Web.UI.WebControls.Panel
	{
	}
}
