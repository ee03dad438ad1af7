// Stand-in for the Welririx framework (not the product): an applet method called back by the host.
using Welririx.Core;

namespace Welririx.UI.Web.Events
{
	public delegate Result EventDelegate(params object[] p_args);
}
