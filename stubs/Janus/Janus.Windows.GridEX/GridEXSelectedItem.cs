// Stand-in for the vendor's GridEXSelectedItem, written from the project's callers.
namespace Janus.Windows.GridEX
{
	public class GridEXSelectedItem
	{
		readonly GridEXRow row;

		internal GridEXSelectedItem(GridEXRow row) { this.row = row; }

		public int Position { get { return row.Position; } }
		public RowType RowType { get { return row.RowType; } }

		public GridEXRow GetRow() { return row; }
	}
}
