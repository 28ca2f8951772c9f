// Stand-in for Janus.Windows.TimeLine.TimeLineGroup (Janus.Windows.TimeLine assembly), written from the project's callers.
namespace Janus.Windows.TimeLine
{
	/// <summary>A grouping level of a TimeLine: the field its items are grouped by and the order of the groups.</summary>
	public class TimeLineGroup
	{
		public TimeLineGroup(TimeLineField field, SortOrder sortOrder)
		{
			Field = field;
			SortOrder = sortOrder;
		}

		public TimeLineField Field { get; }
		public SortOrder SortOrder { get; set; }
		public string GroupPrefix { get; set; }
	}
}
