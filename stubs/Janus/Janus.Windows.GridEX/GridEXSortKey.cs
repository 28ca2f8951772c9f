// Stand-in for the vendor's GridEXSortKey, written from the project's callers.
namespace Janus.Windows.GridEX
{
	public class GridEXSortKey
	{
		public GridEXSortKey(GridEXColumn column, SortOrder sortOrder)
		{
			Column = column;
			SortOrder = sortOrder;
		}

		public GridEXColumn Column { get; set; }
		public SortOrder SortOrder { get; set; } = SortOrder.Ascending;
	}

	public class GridEXSortKeyCollection : GridEXItemCollection<GridEXSortKey>
	{
		public GridEXSortKey Add(GridEXColumn column, SortOrder sortOrder)
		{
			GridEXSortKey key = new GridEXSortKey(column, sortOrder);
			Add(key);
			return key;
		}
	}
}
