// Stand-in for Janus.Windows.CalendarCombo.DayOfWeekAbbreviation (Janus.Windows.CalendarCombo assembly), written from the project's callers.
namespace Janus.Windows.CalendarCombo
{
	public enum DayOfWeekAbbreviation
	{
		Default
	}
}
