// Stand-in for the vendor's GridEXCellCollection, written from the project's callers.
using System.Collections;
using System.Collections.Generic;

namespace Janus.Windows.GridEX
{
	public class GridEXCellCollection : IEnumerable
	{
		readonly GridEXRow row;
		readonly Dictionary<GridEXColumn, GridEXCell> cells = new Dictionary<GridEXColumn, GridEXCell>();

		internal GridEXCellCollection(GridEXRow row) { this.row = row; }

		public GridEXCell this[GridEXColumn column]
		{
			get
			{
				if (column == null)
					return null;
				GridEXCell cell;
				if (!cells.TryGetValue(column, out cell))
					cells[column] = cell = new GridEXCell(row, column);
				return cell;
			}
		}

		public GridEXCell this[string key] { get { return this[row.Table.Columns[key]]; } }

		public GridEXCell this[int index] { get { return this[row.Table.Columns[index]]; } }

		public int Count { get { return row.Table.Columns.Count; } }

		public IEnumerator GetEnumerator()
		{
			foreach (GridEXColumn column in row.Table.Columns)
				yield return this[column];
		}
	}
}
