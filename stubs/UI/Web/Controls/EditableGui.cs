// Stand-in for the Welririx framework (not the product): how a control made by DynamicGUI takes part in editing.
namespace Welririx.UI.Web.Controls
{
	public enum EditableGui
	{
		TabStop
	}
}
