// Stand-in for Janus.Windows.UI.Dock.PanelActionEventHandler (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public delegate void PanelActionEventHandler(object sender, PanelActionEventArgs e);
}
