// Stand-in for Excel's Range: a block of cells of a worksheet (1-based rows and columns within the block).
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Excel
{
	public class Range : IEnumerable
	{
		private readonly Dictionary<(int, int), string> cells;
		private readonly int top, left, rows, columns;
		private readonly int count;

		internal Range(Dictionary<(int, int), string> cells, int top, int left, int rows, int columns, int count = -1)
		{
			this.cells = cells;
			this.top = top;
			this.left = left;
			this.rows = rows;
			this.columns = columns;
			this.count = count < 0 ? rows * columns : count;
		}

		public Range Cells { get { return this; } }

		public Range Columns { get { return new Range(cells, top, left, rows, columns, columns); } }

		public Range Rows { get { return new Range(cells, top, left, rows, columns, rows); } }

		public int Count { get { return count; } }

		/// <summary>
		/// The text of the block's first cell.
		/// </summary>
		public object Text
		{
			get
			{
				string text;
				return cells.TryGetValue((top, left), out text) ? text : string.Empty;
			}
		}

		public object this[object RowIndex, object ColumnIndex]
		{
			get { return new Range(cells, top + (int)RowIndex - 1, left + (int)ColumnIndex - 1, 1, 1); }
		}

		public IEnumerator GetEnumerator()
		{
			for (int row = 0; row < rows; row++)
				for (int column = 0; column < columns; column++)
					yield return this[row + 1, column + 1];
		}
	}
}
