// Stand-in for the Welririx framework (not the product): the base of an info viewer's WebForms page.
using Welririx.UI.Common;

namespace Welririx.UI.Web.Dialog
{
	/// <summary>A page showing an InfoViewerApplet; the request pipeline is AppletPage's.</summary>
	public class InfoViewerPage : AppletPage
	{
	}
}
