// Stand-in for Janus.Windows.CalendarCombo.Office2007ColorScheme (Janus.Windows.CalendarCombo assembly), written from the project's callers.
namespace Janus.Windows.CalendarCombo
{
	public enum Office2007ColorScheme
	{
		Default,
		Blue,
		Silver,
		Black,
		DarkGray,
		DarkSilver,
		Custom
	}
}
