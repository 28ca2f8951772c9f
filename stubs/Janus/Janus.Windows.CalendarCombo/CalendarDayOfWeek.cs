// Stand-in for Janus.Windows.CalendarCombo.CalendarDayOfWeek (Janus.Windows.CalendarCombo assembly), written from the project's callers.
namespace Janus.Windows.CalendarCombo
{
	public enum CalendarDayOfWeek
	{
		Default
	}
}
