using System;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using Garrotro.Adf;

namespace Garrotro.Adf.Data {

	/// <summary>
	/// Represents a collection of categories in a data item.
	/// </summary>
	public abstract class CategoryCollectionBase : IList {

		/// <summary>
		/// Set to false by every Add so the next indexed read, IndexOf or enumeration re-sorts the
		/// list; Remove and RemoveAt keep order and leave it set.
		/// </summary>
		private bool sorted;
		private IDataItem dataItem;
		private ArrayList categories = new ArrayList();
		/// <summary>
		/// Categories removed since loading are kept here with the Deleted state, so GetXml can
		/// report them after they leave the visible list.
		/// </summary>
		private ArrayList deleted = new ArrayList();

		/// <summary>
		/// Initializes a new instance of the CategoryCollectionBase class.
		/// </summary>
		/// <param name="dataItem">The data item that holds a reference to the collection.</param>
		/// <exception cref="ArgumentNullException"><paramref name="dataItem"/> is null.</exception>
		protected CategoryCollectionBase(IDataItem dataItem) {
			if (dataItem == null)
				throw new ArgumentNullException("dataItem");
			this.dataItem = dataItem;
		}

		internal IDataItem DataItem {
			get { return this.dataItem; }
		}

		internal object ParentID {
			get {
				// An empty member name means the document has no parent column, and DBNull.Value
				// stands in for the parent key.
				String memberName = App.DocumentManager.Documents[this.dataItem.Guid].CategoryMember;
				if (memberName.Length == 0)
					return DBNull.Value;
				else
					return this.dataItem[memberName];
			}
		}

		internal Guid DocumentGuid {
			get { return this.dataItem.Guid; }
		}

		/// <summary>
		/// Initializes the collection.
		/// </summary>
		/// <param name="reader">An <see cref="IDataReader"/> that is positioned on the first item in the collection.</param>
		/// <exception cref="ArgumentNullException"><paramref name="reader"/> is null.</exception>
		protected void Initialize(IDataReader reader) {
			if (reader == null)
				throw new ArgumentNullException("reader", "reader cannot be null");
			// Only checked for presence: GetOrdinal throws if the reader has no ID column, though
			// the value is never read.
			reader.GetOrdinal("ID");
			int name = reader.GetOrdinal("Name");
			while(reader.Read()) {
				// Loaded categories start as Current, so only later changes are reported as Added
				// or Deleted.
				Category category = new Category(reader.GetString(name), CategoryState.Current);
				this.categories.Add(category);
			}
		}

		/// <summary>
		/// Adds a category to the collection.
		/// </summary>
		public void Add(Category category) {
			// Adding a category that is already present changes neither the list nor its state.
			if (!this.categories.Contains(category)) {
				this.categories.Add(category);
				category.State = CategoryState.Added;
			}
			// Re-adding a removed category takes it off the deleted list so it is not reported as
			// both added and deleted; its state stays Deleted if it was already in the list.
			if (this.deleted.Contains(category))
				this.deleted.Remove(category);
			this.sorted = false;
		}

		/// <summary>
		/// Removes the first occurrence of an object in the collection.
		/// </summary>
		/// <param name="category">The category to remove from the collection.</param>
		public void Remove(Category category) {
			// A category that is not present gives index -1, and RemoveAt then throws from the
			// indexer.
			int index = this.IndexOf(category);
			this.RemoveAt(index);
		}

		/// <summary>
		/// Removes all categories from the collection.
		/// </summary>
		public void Clear() {
			// Goes through RemoveAt one item at a time so each cleared category is recorded as
			// deleted.
			while (this.Count > 0)
				this.RemoveAt(0);
		}

		/// <summary>
		/// Determines whether the collection contains a specific category.
		/// </summary>
		public bool Contains(Category category) {
			return this.categories.Contains(category);
		}

		/// <summary>
		/// Searches for the specified categoty and returns the zero-based index of the first occurrence within the entire collection.
		/// </summary>
		public int IndexOf(Category category) {
			this.EnsureSorted();
			return this.categories.IndexOf(category);
		}

		/// <summary>
		/// Removes the category at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index of the category to remove.</param>
		public void RemoveAt(int index) {
			// Read through the indexer first, which sorts, so the index refers to the same sorted
			// order that RemoveAt then removes from.
			Category category = this[index];
			this.categories.RemoveAt(index);
			// A category removed twice is recorded only once.
			if (!this.deleted.Contains(category)) {
				category.State = CategoryState.Deleted;
				this.deleted.Add(category);
			}
		}

		/// <summary>
		/// Returns a reference to the <see cref="Category"/> at the specified index. (Overrides the default parameterized property.)
		/// </summary>
		/// <param name="index">The zero-based index of the value to get or set.</param>
		public Category this[int index] {
			get {
				this.EnsureSorted();
				return (Category)this.categories[index];
			}
		}

		/// <summary>
		/// Gets a value indicating whether the IList is read-only.
		/// </summary>
		public bool IsReadOnly {
			get { return false; }
		}

		object IList.this[int index] {
			get { return this[index]; }
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Not supported.
		/// </summary>
		public void Insert(int index, object value) {
			throw new NotSupportedException();
		}

		void IList.Remove(object value) {
			this.Remove((Category)value);
		}

		bool IList.Contains(object value) {
			return this.Contains((Category)value);
		}

		int IList.IndexOf(object value) {
			return this.IndexOf((Category)value);
		}

		int IList.Add(object value) {
			this.Add((Category)value);
			// Returns the position after sorting, not the position where the item was appended.
			return this.IndexOf((Category)value);
		}

		/// <summary>
		/// Gets a value indicating whether the IList has a fixed size.
		/// </summary>
		public bool IsFixedSize {
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether the ICollection is synchronized.
		/// </summary>
		public bool IsSynchronized {
			get { return false; }
		}

		/// <summary>
		/// Gets the number of elements contained in the ICollection.
		/// </summary>
		public int Count {
			get { return this.categories.Count; }
		}

		/// <summary>
		/// Copies the elements of the ICollection to an Array, starting at a particular Array index.
		/// </summary>
		public void CopyTo(Array array, int index) {
			this.categories.CopyTo(array, index);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the ICollection.
		/// </summary>
		public object SyncRoot {
			get { return this; }
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the ICollection.
		/// </summary>
		public IEnumerator GetEnumerator() {
			this.EnsureSorted();
			return this.categories.GetEnumerator();
		}

		private void EnsureSorted() {
			if (this.sorted)
				return;
			// Uses the default comparer of Category, so each element must be comparable with the
			// others or the sort throws.
			this.categories.Sort();
			this.sorted = true;
		}

		/// <summary>
		/// Emits current categories with their state, then the deleted ones, as a DataSet named
		/// List with one Item row per category.
		/// </summary>
		public string GetXml() {
 			DataSet ds = new DataSet("List");
			DataTable items = ds.Tables.Add("Item");
			items.Columns.Add("Name", typeof(string));
			items.Columns.Add("State", typeof(int));
			foreach (Category category in this.categories) {
				items.Rows.Add(new object[]{category.Name, (int)category.State});
			}
			foreach (Category category in this.deleted) {
				items.Rows.Add(new object[]{category.Name, (int)category.State});
			}
			return ds.GetXml();
		}

		/// <summary>
		/// Returns a <see cref="String"/> that represents the current <see cref="CategoryCollectionBase"/>.
		/// </summary>
		/// <returns>A <see cref="String"/> that represents the current <see cref="CategoryCollectionBase"/>.</returns>
		public override String ToString() {
			String[] list = new String[this.categories.Count];
			for (int i = 0; i < this.categories.Count; i++)
				list[i] = this[i].Name;
			return String.Join("; ", list);
		}
	}
}
