using System;
using System.Data;
using System.Collections;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a collection of DbObject instances.
	/// </summary>
	public abstract class DbObjectCollection : ICollection
	{
		ArrayList list;
		DbObject owner;

		/// <summary>
		/// Owner may be null, as in the server list; Server then returns null.
		/// </summary>
		internal DbObjectCollection(DbObject owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Gets collection owner.
		/// </summary>
		protected DbObject Owner
		{
			get { return owner; }
		}

		/// <summary>
		/// Gets internal collection storage.
		/// </summary>
		protected virtual ArrayList InternalList
		{
			get { return list; }
			set { list = value; }
		}

		/// <summary>
		/// Creates ArrayList to store collection items.
		/// </summary>
		/// <returns>Empty ArrayList object.</returns>
		protected virtual ArrayList CreateList()
		{
			return new ArrayList();
		}

		/// <summary>
		/// Adds an item to the collection.
		/// </summary>
		/// <param name="value">The item to add.</param>
		protected void Add(DbObject value)
		{
			list.Add(value);
		}

		internal void Remove(DbObject value)
		{
			list.Remove(value);
		}

		public SqlServer Server
		{
			get
			{
				if (Owner != null)
				{
					return Owner.Server;
				}
				return null;
			}
		}

		/// <summary>
		/// Refreshes collection.
		/// </summary>
		public virtual void Refresh()
		{
			// The command is rebound to the server connection on each refresh because
			// ExecuteNonQuery clears the connection after use.
			AdfCommand cmd = GetCommand();
			cmd.Connection = Server.Connection;
			ArrayList values = new ArrayList();
			
			using (AdfDataReader reader = cmd.ExecuteReader())
			{
				while (reader.Read())
				{
					DbObject instance = CreateInstance(reader);
					values.Add(instance);
				}
				reader.Close();
			}

			// The list is replaced only after every row has been read, so a failing query leaves
			// the previous contents in place.
			list = CreateList();

			foreach (DbObject obj in values)
			{
				// Objects that fail Validate are dropped without raising an error.
				if (obj.InvokeValidate())
				{
					Add(obj);
				}
			}			
		}

		#region Protected Members
		/// <summary>
		/// Performs lazy collection initialization.
		/// </summary>
		protected internal void EnsureCollection()
		{
			if (InternalList == null)
			{
				Refresh();
			}
		}

		/// <summary>
		/// Forces collection to be re-initialized when it accessed.
		/// </summary>
		protected internal void Invalidate()
		{
			// Does not reload; the next access through EnsureCollection queries the server again.
			list = null;
		}
		#endregion Protected Members

		/// <summary>
		/// Gets an item from the collection.
		/// </summary>
		/// <param name="index">The index of item to get.</param>
		/// <returns>An item at specified index.</returns>
		public DbObject this[int index]
		{
			get
			{
				EnsureCollection();
				return (DbObject)InternalList[index];
			}
		}

		/// <summary>
		/// Gets item from collection by its name.
		/// </summary>
		/// <param name="name">The name of a collection itde.</param>
		/// <returns>DbObject if item with specifed name exists in collection, and <see langword="null"/> otherwise.</returns>
		public DbObject this[string name]
		{
			get
			{
				// Linear search with a case-insensitive match, returning the first hit; it loads
				// the collection if needed, and null is returned when nothing matches.
				for(int i = 0, count = Count; i < count; i++)
				{
					DbObject item = this[i];
					if (string.Compare(item.Name, name, true) == 0)
					{
						return item;
					}
				}
				return null;
			}
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public int Count
		{
			get 
			{
				EnsureCollection();
				return InternalList.Count;
			}
		}

		/// <summary>
		/// Does nothing, so copying this collection leaves the target array untouched.
		/// </summary>
		void ICollection.CopyTo(Array array, int index) {}

		public object SyncRoot { get { return this; } }

		public IEnumerator GetEnumerator()
		{
			EnsureCollection();
			return InternalList.GetEnumerator();
		}

		protected abstract AdfCommand GetCommand();

		protected abstract DbObject CreateInstance(IDataRecord record);
	}
}
