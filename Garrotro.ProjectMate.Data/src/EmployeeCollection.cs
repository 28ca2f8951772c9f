/*
 * Keeps a company's employees in an ArrayList and ties each one to its owner: adding an employee
 * sets its parent and removing one clears it.
 */
using System.Collections;

namespace Garrotro.ProjectMate.Data.Import
{
	public class EmployeeCollection: IList
	{
		private Company owner;
		private ArrayList items = new ArrayList();
		
		internal EmployeeCollection(Company owner)
		{
			this.owner = owner;
		}
		
		public int Add(Employee item)
		{
			int id = items.Add(item);
			item.ParentInternal = owner;
			return id;
		}

		public int Count
		{
			get { return items.Count; }
		}
		
		/// <summary>
		/// Replacing an item throws, as do Insert and IList.Remove, so Add is the only way in and
		/// every stored item keeps owner as its parent.
		/// </summary>
		public Employee this[int index]
		{
			get { return (Employee)items[index]; }
			set { throw new System.NotSupportedException(); }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			// The cast runs first and then the typed setter throws, so this never changes the
			// list.
			set { this[index] = (Employee)value; }
		}

		public void RemoveAt(int index)
		{
			Employee item = this[index];
			items.RemoveAt(index);
			item.ParentInternal = null;
		}

		public void Insert(int index, object value)
		{
			throw new System.NotSupportedException();
		}

		void IList.Remove(object value)
		{
			throw new System.NotSupportedException();
		}

		bool IList.Contains(object value)
		{
			return items.Contains(value);
		}

		/// <summary>
		/// Removes from the front one item at a time, so each removed employee has its parent
		/// cleared.
		/// </summary>
		public void Clear()
		{
			while (this.Count > 0)
			{
				RemoveAt(0);
			}
		}

		int IList.IndexOf(object value)
		{
			return items.IndexOf(value);
		}

		/// <summary>
		/// A value that is not an Employee fails the cast and throws InvalidCastException.
		/// </summary>
		int IList.Add(object value)
		{
			return Add((Employee)value);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public void CopyTo(System.Array array, int index)
		{
			items.CopyTo(array, index);
		}

		public object SyncRoot
		{
			get { return this; }
		}

		public System.Collections.IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
		
	}
}
