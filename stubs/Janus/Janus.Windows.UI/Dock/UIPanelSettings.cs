// Stand-in for the default panel settings of Janus.Windows.UI.Dock.UIPanelManager (Janus.Windows.UI assembly), written from the project's callers.
namespace Janus.Windows.UI.Dock
{
	public class UIPanelSettings
	{
		public ActiveCaptionMode ActiveCaptionMode { get; set; }
		public bool CloseButtonVisible { get; set; }
		public UIFormatStyle CaptionFormatStyle { get; } = new UIFormatStyle();
		public UIFormatStyle InnerContainerFormatStyle { get; } = new UIFormatStyle();
		public UIStateStyles TabStateStyles { get; } = new UIStateStyles();
	}
}
