/*
 * Keeps an ordered list of definitions for one GridLayoutManager, plus a hashtable from non-empty
 * keys to items, so keys stay unique and can be turned into positions. Adds, inserts and removes
 * go through methods that update both structures, set or clear the item's parent, and raise
 * CollectionChanged. Bulk adds and Clear wrap their work in the owner's
 * FreezeControls/UnfreezeControls pair. ColumnDefinitionCollection adds typed wrappers over the
 * same methods.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	public class DefinitionBaseCollection: IList
	{
		private GridLayoutManager owner;
		private ArrayList items= new ArrayList();
		/// <summary>
		/// Only non-empty keys are indexed, so any number of items may have an empty key.
		/// </summary>
		private Hashtable itemsByKey= new Hashtable();
		private CollectionChangeEventHandler collectionChanged;

		protected DefinitionBaseCollection(GridLayoutManager owner)
		{
			this.owner= owner;
		}

		protected GridLayoutManager Owner
		{
			get { return owner; }
		}

		protected virtual void OnCollectionChanged(CollectionChangeEventArgs e)
		{
			if(collectionChanged != null)
			{
				collectionChanged(this, e);
			}
		}

		public event CollectionChangeEventHandler CollectionChanged
		{
			add { collectionChanged += value; }
			remove { collectionChanged -= value; }
		}

		/// <summary>
		/// A null key counts as empty, and an unchanged key returns early. A duplicate throws
		/// before anything changes. For example, renaming "A" to "B" drops the "A" entry, stores
		/// "B" on the item, then indexes it under "B".
		/// </summary>
		internal void Rename(DefinitionBase item, string newKey)
		{
			if (newKey == null) newKey= string.Empty;
			if (item.KeyInternal == newKey) return;
			if (itemsByKey.ContainsKey(newKey)) throw new ArgumentException("key must be unique", newKey);
			if (item.KeyInternal.Length != 0)
				itemsByKey.Remove(item.Key);
			item.KeyInternal= newKey;
			if (newKey.Length > 0)
				itemsByKey.Add(newKey, item);
		}

		/// <summary>
		/// Hashtable.Add throws on a duplicate key before the item is appended, so a failed add
		/// leaves the list as it was. The return value is the position from ArrayList.Add.
		/// </summary>
		internal int AddInternal(DefinitionBase item)
		{
			if (item.KeyInternal.Length > 0)
				itemsByKey.Add(item.KeyInternal, item);
			int n= items.Add(item);
			item.ParentInternal= owner;
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
			return n;
		}

		/// <summary>
		/// Each item raises its own Add event. If an item fails partway, the items before it stay
		/// added, and the finally block still unfreezes the owner.
		/// </summary>
		internal void AddRangeInternal(DefinitionBase[] value)
		{
			Owner.FreezeControls();
			try
			{
				foreach (DefinitionBase i in value)
					AddInternal(i);
			}
			finally
			{
				Owner.UnfreezeControls();
			}
		}

		internal void InsertInternal(int index, DefinitionBase item)
		{
			if (item.KeyInternal.Length > 0)
				itemsByKey.Add(item.KeyInternal, item);
			items.Insert(index, item);
			item.ParentInternal= owner;
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Add, item));
		}

		internal int IndexOfInternal(DefinitionBase item)
		{
			return items.IndexOf(item);
		}

		public bool ContainsKey(string key)
		{
			if (key == null || key.Length == 0) return false;
			return itemsByKey.ContainsKey(key);
		}

		/// <summary>
		/// Returns -1 for a null, empty or unknown key.
		/// </summary>
		public int KeyToIndex(string key)
		{
			if (! ContainsKey(key)) return -1;
			return IndexOfInternal((DefinitionBase) itemsByKey[key]);
		}

		/// <summary>
		/// Returns an empty string for an out-of-range index such as -1, rather than throwing.
		/// </summary>
		public string IndexToKey(int index)
		{
			if (index < 0 || index >= Count) return string.Empty;
			return GetItemAt(index).Key;
		}

		public void RemoveAt(int index)
		{
			if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index", index, "index is out of range");
			DefinitionBase item= (DefinitionBase) items[index];
			items.RemoveAt(index);
			if (item.KeyInternal.Length > 0)
				itemsByKey.Remove(item.KeyInternal);
			item.ParentInternal= null;
			OnCollectionChanged(new CollectionChangeEventArgs(CollectionChangeAction.Remove, item));
		}

		/// <summary>
		/// Removing from the front one item at a time gives each item its own Remove event and
		/// clears its parent.
		/// </summary>
		public void Clear()
		{
			owner.FreezeControls();
			try
			{
				while(Count > 0)
				{
					RemoveAt(0);
				}
			}
			finally
			{
				owner.UnfreezeControls();
			}
		}

		public int Count
		{
			get { return items.Count; }
		}

		internal DefinitionBase GetItemAt(int index)
		{
			if (index < 0 || index >= Count) throw new ArgumentOutOfRangeException("index", index, "index is out of range");
			return (DefinitionBase) items[index];
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get { return GetItemAt(index); }
			// Items cannot be replaced in place; use a remove followed by an insert.
			set { throw new NotSupportedException(); }
		}

		void IList.Insert(int index, object value)
		{
			InsertInternal(index, (DefinitionBase) value);
		}

		/// <summary>
		/// A value that is not in the list gives index -1, which RemoveAt rejects with
		/// ArgumentOutOfRangeException.
		/// </summary>
		void IList.Remove(object value)
		{
			RemoveAt(IndexOfInternal((DefinitionBase) value));
		}

		bool IList.Contains(object value)
		{
			return IndexOfInternal((DefinitionBase) value) >= 0;
		}

		int IList.IndexOf(object value)
		{
			return IndexOfInternal((DefinitionBase) value);
		}

		int IList.Add(object value)
		{
			return AddInternal((DefinitionBase) value);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public void CopyTo(Array array, int index)
		{
			items.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// This enumerates the underlying ArrayList, so changing the collection during a foreach
		/// throws InvalidOperationException.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	public class ColumnDefinitionCollection : DefinitionBaseCollection
	{
		internal ColumnDefinitionCollection(GridLayoutManager owner): base(owner) { }
		public int Add(ColumnDefinition item)
		{
			return AddInternal(item);
		}
		public void AddRange(ColumnDefinition[] value)
		{
			AddRangeInternal(value);
		}
		public void Insert(int index, ColumnDefinition item)
		{
			InsertInternal(index, item);
		}
		public int IndexOf(ColumnDefinition item)
		{
			return IndexOfInternal(item);
		}
		public bool Contains(ColumnDefinition item)
		{
			return IndexOfInternal(item) >= 0;
		}
		public void Remove(ColumnDefinition item)
		{
			RemoveAt(IndexOfInternal(item));
		}
		public ColumnDefinition this[int index]
		{
			get { return (ColumnDefinition) GetItemAt(index); }
			set { throw new NotSupportedException(); }
		}
	}
}
