// Stand-in for the vendor's GridEXSelectedItemCollection, written from the project's callers: the
// rows selected in the grid when it was read.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Janus.Windows.GridEX
{
	public class GridEXSelectedItemCollection : ReadOnlyCollection<GridEXSelectedItem>
	{
		readonly GridEX grid;

		internal GridEXSelectedItemCollection(GridEX grid, IEnumerable<GridEXRow> rows)
			: base(rows.Select(r => new GridEXSelectedItem(r)).ToList())
		{
			this.grid = grid;
		}

		public void Clear() { grid.ClearSelection(); }

		/// <summary>Selects the row at the position.</summary>
		public void Add(int position) { grid.SelectRow(position); }
	}
}
