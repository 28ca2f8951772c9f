// Stand-in for Janus.Windows.TimeLine.TimeLineField (Janus.Windows.TimeLine assembly), written from the project's callers.
namespace Janus.Windows.TimeLine
{
	public class TimeLineField
	{
		public string Key { get; set; }
	}
}
