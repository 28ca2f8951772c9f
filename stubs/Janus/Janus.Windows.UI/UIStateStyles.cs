// Stand-in for the state styles of the Janus.Windows.UI assembly, written from the project's callers.
namespace Janus.Windows.UI
{
	/// <summary>The format styles of a control's normal and selected states.</summary>
	public class UIStateStyles
	{
		public UIFormatStyle FormatStyle { get; } = new UIFormatStyle();
		public UIFormatStyle SelectedFormatStyle { get; } = new UIFormatStyle();
	}
}
