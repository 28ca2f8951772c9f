// Stand-in for the vendor's GridEXColumnCollection, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Janus.Windows.GridEX
{
	public class GridEXColumnCollection : GridEXItemCollection<GridEXColumn>
	{
		readonly GridEXTable table;
		readonly List<GridEXColumn> order = new List<GridEXColumn>();

		internal GridEXColumnCollection(GridEXTable table)
		{
			this.table = table;
			Changed += delegate { table.GridEX?.OnColumnsChanged(); };
		}

		/// <summary>The column with the given key, or null.</summary>
		public GridEXColumn this[string key]
		{
			get
			{
				return this.FirstOrDefault(c => c.Key == key)
					?? this.FirstOrDefault(c => string.Equals(c.Key, key, StringComparison.OrdinalIgnoreCase));
			}
		}

		public GridEXColumn Add(string key, ColumnType columnType, EditType editType)
		{
			GridEXColumn column = new GridEXColumn(key, columnType, editType);
			Add(column);
			return column;
		}

		public bool Contains(string key) { return this[key] != null; }

		/// <summary>Columns in display order.</summary>
		internal IEnumerable<GridEXColumn> Ordered { get { return order; } }

		internal int GetPosition(GridEXColumn column) { return order.IndexOf(column); }

		internal void SetPosition(GridEXColumn column, int position)
		{
			if (!order.Remove(column))
				return;
			order.Insert(Math.Max(0, Math.Min(position, order.Count)), column);
			table.OnStructureChanged();
		}

		protected override void InsertItem(int index, GridEXColumn item)
		{
			item.Table = table;
			int position = item.StoredPosition;
			order.Insert(position >= 0 && position <= order.Count ? position : order.Count, item);
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			order.Remove(this[index]);
			this[index].Table = null;
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			foreach (GridEXColumn column in this)
				column.Table = null;
			order.Clear();
			base.ClearItems();
		}
	}
}
