// Stand-in for the vendor's GridEXGroup, written from the project's callers. Groups order the
// rows by their columns ahead of the sort keys.
namespace Janus.Windows.GridEX
{
	public class GridEXGroup
	{
		public GridEXGroup(GridEXColumn column) : this(column, SortOrder.Ascending) { }

		public GridEXGroup(GridEXColumn column, SortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridEXColumn Column { get; set; }
		public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
		public GroupInterval GroupInterval { get; set; }
		public string GroupPrefix { get; set; }
		public string HeaderCaption { get; set; }
	}

	public class GridEXGroupCollection : GridEXItemCollection<GridEXGroup>
	{
		/// <summary>Index of the group on the column with the given key or data member, or -1.</summary>
		public int IndexOf(string column)
		{
			for (int i = 0; i < Count; i++)
				if (this[i].Column != null && (this[i].Column.Key == column || this[i].Column.DataMember == column))
					return i;
			return -1;
		}

		public GridEXGroup Add(GridEXColumn column)
		{
			GridEXGroup group = new GridEXGroup(column);
			Add(group);
			return group;
		}
	}
}
