// Stand-in helper for the vendor's GridEX collections, written from the project's callers:
// a list that tells its owner when it changes.
using System;
using System.Collections.ObjectModel;

namespace Janus.Windows.GridEX
{
	public class GridEXItemCollection<T> : Collection<T>
	{
		internal event EventHandler Changed;

		public void AddRange(T[] items)
		{
			foreach (T item in items)
				Add(item);
		}

		protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
		protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
		protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
		protected override void ClearItems() { base.ClearItems(); OnChanged(); }

		void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }
	}
}
