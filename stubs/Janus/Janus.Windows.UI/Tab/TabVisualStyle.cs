// Stand-in for Janus.Windows.UI.Tab.TabVisualStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Tab
{
	public enum TabVisualStyle
	{
		ListView,
		Office2007
	}
}
