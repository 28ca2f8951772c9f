// Stand-in for Janus.Windows.CalendarCombo.DateFormat (Janus.Windows.CalendarCombo assembly), written from the project's callers.
namespace Janus.Windows.CalendarCombo
{
	public enum DateFormat
	{
		ShortDate,
		LongDateTime,
		LongTime,
		MonthDay,
		Custom
	}
}
