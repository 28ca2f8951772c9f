// Stand-in for Janus.Windows.TimeLine.TimeLine (Janus.Windows.TimeLine assembly), written from the project's callers.
using System.Collections.ObjectModel;
using System.Windows.Forms;

namespace Janus.Windows.TimeLine
{
	/// <summary>A time line control: its fields, the grouping levels over them and whether groups show expanded.</summary>
	public class TimeLine : Control
	{
		public Collection<TimeLineField> Fields { get; } = new Collection<TimeLineField>();
		public Collection<TimeLineGroup> Groups { get; } = new Collection<TimeLineGroup>();
		public GroupMode GroupMode { get; set; }

		public void ExpandGroups()
		{
			GroupMode = GroupMode.Expand;
			Invalidate();
		}

		public void CollapseGroups()
		{
			GroupMode = GroupMode.Collapse;
			Invalidate();
		}
	}
}
