// Stand-in for Janus.Windows.Schedule.Office2007ColorScheme (Janus.Windows.Schedule assembly), written from the project's callers.
namespace Janus.Windows.Schedule
{
	public enum Office2007ColorScheme
	{
		Silver
	}
}
