// Stand-in for Janus.Windows.UI.Dock.PanelGroupStyle (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public enum PanelGroupStyle
	{
		Tab,
		OutlookNavigator,
		VerticalTiles,
		HorizontalTiles
	}
}
