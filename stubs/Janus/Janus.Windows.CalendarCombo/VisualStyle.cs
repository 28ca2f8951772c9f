// Stand-in for Janus.Windows.CalendarCombo.VisualStyle (Janus.Windows.CalendarCombo assembly), written from the project's callers.
namespace Janus.Windows.CalendarCombo
{
	public enum VisualStyle
	{
		Office2003,
		Office2007,
		Office2010
	}
}
