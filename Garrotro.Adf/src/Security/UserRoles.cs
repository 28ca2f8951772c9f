/*
 * Defines roles that compare by id alone, and an insertion-ordered list of roles backed by an
 * ArrayList that also exposes the non-generic IList, ICollection and IEnumerable interfaces.
 * Lookups by id are linear scans over the list.
 */
using System;
using System.Collections;
using System.Globalization;

namespace Garrotro.Adf.Security
{
	public class Role
	{
		private string id;
		private string name;

        /// <summary>
        /// Shared instance with id and name both "Everyone"; any other Role built with that id is
        /// equal to it.
        /// </summary>
        public static readonly Role Everyone = new Role("Everyone", "Everyone");

		public Role(string id, string name)
		{
			this.id = id;
			this.name = name;
		}

		public override string ToString()
		{
			return this.name;
		}

		/// <summary>
		/// The name is ignored, so roles ("admin", "Admin") and ("admin", "Administrator") are
		/// equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			Role r = obj as Role;

			return r != null && this.id == r.id;
		}

		/// <summary>
		/// Hashes the id to stay consistent with Equals; a role with a null id throws
		/// NullReferenceException here.
		/// </summary>
		public override int GetHashCode()
		{
			return this.id.GetHashCode();
		}

		public string ID
		{
			get
			{
				return this.id;
			}
		}

		public string Name
		{
			get
			{
				return this.name;
			}
		}
	}

	public class RoleCollection : System.Collections.IList, System.Collections.ICollection
	{
		/// <summary>
		/// Add appends whatever it is given, so duplicate ids are kept.
		/// </summary>
		private ArrayList roles = new ArrayList();

		public RoleCollection()
		{
		}

		public int Add(Role value)
		{
			return this.roles.Add(value);
		}

		public int Count
		{
			get
			{
				return this.roles.Count;
			}
		}

		/// <summary>
		/// Returns the first role whose id matches, or null when none does.
		/// </summary>
		public Role this[string id]
		{
			get
			{
				foreach (Role r in this.roles)
					if (r.ID == id)
						return r;

				return null;
			}
		}

		/// <summary>
		/// An index outside 0..Count-1 makes the ArrayList throw ArgumentOutOfRangeException.
		/// </summary>
		public Role this[int index]
		{
			get
			{
				return (Role)this.roles[index];
			}
		}

		public override string ToString()
		{
			if (this.roles.Count > 0)
			{
				string[] s = new string[this.roles.Count - 1];

				for (int i = 0; i < s.Length; i++)
				{
                    Role r = this[i + 1];
					s[i] = r.ToString();
				}

				// Separator is the current culture's list separator plus a space, for example ", "
				// under en-US.
				return string.Join(CultureInfo.CurrentCulture.TextInfo.ListSeparator + " ", s);
			}

			return string.Empty;
		}

		#region IList Members

		/// <summary>
		/// Matches by id in the same way as Role.Equals; a null value throws when its ID is read.
		/// </summary>
		public bool Contains(Role value)
		{
			foreach (Role r in this.roles)
			{
				if (r.ID == value.ID)
					return true;
			}

			return false;
		}

		public bool Contains(string id)
		{
			foreach (Role r in this.roles)
			{
				if (r.ID == id)
					return true;
			}

			return false;
		}

		bool System.Collections.IList.IsReadOnly
		{
			get
			{
				return true;
			}
		}

		object System.Collections.IList.this[int index]
		{
			get
			{
				return this.roles[index];
			}
			set
			{
				throw new NotImplementedException();
			}
		}

		void System.Collections.IList.RemoveAt(int index)
		{
			throw new NotImplementedException();
		}

		void System.Collections.IList.Insert(int index, object value)
		{
			throw new NotImplementedException();
		}

		void System.Collections.IList.Remove(object value)
		{
			throw new NotImplementedException();
		}

		bool System.Collections.IList.Contains(object value)
		{
			// A non-Role argument throws InvalidCastException; null passes the cast and then
			// throws in Contains.
			return this.Contains((Role)value);
		}

		void System.Collections.IList.Clear()
		{
			throw new NotImplementedException();
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return 0;
		}

		int System.Collections.IList.Add(object value)
		{
			return this.Add((Role)value);
		}

		bool System.Collections.IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}

		#endregion

		#region ICollection Members

		bool System.Collections.ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		void System.Collections.ICollection.CopyTo(Array array, int index)
		{
			this.roles.CopyTo(array, index);
		}

		object System.Collections.ICollection.SyncRoot
		{
			get
			{
				// The collection itself serves as the lock object.
				return this;
			}
		}

		#endregion

		#region IEnumerable Members

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Uses the ArrayList enumerator, so adding a role while enumerating throws
			// InvalidOperationException.
			return this.roles.GetEnumerator();
		}

		#endregion
	}
}
