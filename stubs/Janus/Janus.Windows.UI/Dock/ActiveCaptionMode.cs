// Stand-in for Janus.Windows.UI.Dock.ActiveCaptionMode (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public enum ActiveCaptionMode
	{
		Never,
		OutsideTopRow
	}
}
