#region Dependencies

using System;
using System.Data;
using System.Xml;
using System.Collections;

using Garrotro.Adf;

#endregion

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Represents a collection of contacts associated with a document.
	/// </summary>
	public class DocumentContactList : IList
	{
		private IDataItem dataItem = null;
		private ArrayList contacts = new ArrayList();

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentContactList"/> class.
		/// </summary>
		/// <param name="dataItem">The <see cref="IDataItem"/> to which this list applies.</param>
		public DocumentContactList(IDataItem dataItem)
		{
			this.dataItem = dataItem;
			// Only saved documents (State not 0) have stored contact links to browse.
			if(dataItem.State != DataItemState.New)
			{
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();

					using (AdfCommand command = App.DataManager.GetCommand("adfDocumentContactBrowse"))
					{
						command.Connection = conn;
						command.Parameters["@DocumentID"].Value = dataItem["ID"];
						command.Parameters["@DocumentClass"].Value = dataItem["Class"];

						using (AdfDataReader reader = command.ExecuteReader())
						{
							this.Initialize(reader);
						}
					}
				}
			}
		}

		private void Initialize(IDataReader reader)
		{
			if (reader == null)
				throw new ArgumentNullException("reader", "reader cannot be null");

			while (reader.Read())
			{
				// Each reader row becomes one DocumentRecord; its columns must match what that
				// constructor expects.
				DocumentRecord contact = new DocumentRecord(reader);
				this.Add(contact);
			}
			
        }

		private string GetXml()
		{
			// Produces XML with a List root and one Item element for each contact, each holding ID
			// and Class. An empty list gives a root with no items.
			DataSet ds = new DataSet("List");
			DataTable dt = ds.Tables.Add("Item");
			dt.Columns.Add("ID",typeof(int));
			dt.Columns.Add("Class", typeof(short));

			// Duplicates are not removed, so a contact added twice is written twice.
			foreach (DocumentRecord contact in this.contacts)
			{
				dt.Rows.Add(new object[] {contact.ID, contact.Class});
			}

			return ds.GetXml();
		}

		/// <summary>
		/// Saves this instance.
		/// </summary>
        public void Save()
		{
			// The stored links are keyed by the document's ID and Class, so the document must be
			// saved before its contact list can be.
			if (dataItem.State == DataItemState.New)
				throw new InvalidOperationException(Properties.Resources.DocumentHasToBeSaved);

			using (AdfConnection conn = App.Session.CreateConnection())
			{
				conn.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfDocumentContactUpdate"))
				{
					command.Connection = conn;
					command.Parameters["@DocumentID"].Value = dataItem["ID"];
					command.Parameters["@DocumentClass"].Value = dataItem["Class"];
					command.Parameters["@Xml"].Value = GetXml();
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Adds the specified <see cref="DocumentRecord"/> to the end of the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <param name="value">A <see cref="DocumentRecord"/> to append to the end of the <see cref="DocumentContactList"/>.</param>
		/// <returns>The position at which the value has been inserted.</returns>
		public int Add(DocumentRecord value)
		{
			return this.contacts.Add(value);
		}

		/// <summary>
		/// Removes the first occurrance of a specific <see cref="DocumentRecord"/> from the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <param name="value">A <see cref="DocumentRecord"/> to be removed from the <see cref="DocumentContactList"/>.</param>
		public void Remove(DocumentRecord value)
		{
			// A value that is not in the list gives index -1, and RemoveAt then throws
			// ArgumentOutOfRangeException.
			this.RemoveAt(this.IndexOf(value));
		}

		/// <summary>
		/// Removes the <see cref="DocumentRecord"/> at a specified position in the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <param name="index">The zero-based index of the <see cref="DocumentRecord"/> to be removed from the <see cref="DocumentContactList"/>.</param>
		public void RemoveAt(int index)
		{
			this.contacts.RemoveAt(index);
		}

		/// <summary>
		/// Determines whether a <see cref="DocumentRecord"/> is in the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <param name="value">The <see cref="DocumentRecord"/> to locate in the <see cref="DocumentContactList"/>.</param>
		/// <returns><b>true</b> if the <see cref="DocumentRecord"/> is found in the <see cref="DocumentContactList"/>; otherwise, <b>false</b>.</returns>
		public bool Contains(DocumentRecord value)
		{
			return (this.IndexOf(value) >= 0);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrance of a <see cref="DocumentRecord"/> in the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <param name="value">The <see cref="DocumentRecord"/> to locate on the <see cref="DocumentContactList"/>.</param>
		/// <returns>The zero-based index position of <c>value</c> if found in the <see cref="DocumentContactList"/>; otherwise, -1.</returns>
		public int IndexOf(DocumentRecord value)
		{
			// Matching uses DocumentRecord.Equals, so it finds equal records as well as the same
			// instance.
			return this.contacts.IndexOf(value);
		}

		/// <summary>
		/// Removes all elements from the <see cref="DocumentContactList"/>.
		/// </summary>
		public void Clear()
		{
			while (this.Count > 0)
			{ 
				this.RemoveAt(0);
			}
		}

		/// <summary>
		/// Gets the number of <see cref="DocumentRecord"/> items contained in the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <value>The number of items contained in the <see cref="DocumentContactList"/>. Retrieving the value of this property is an O(1) operation.</value>
		public int Count
		{
			get { return contacts.Count; }
		}

		/// <summary>
		/// Gets or sets the document record at the specified index.
		/// </summary>
		public DocumentRecord this[int index]
		{
			get { return (DocumentRecord)this.contacts[index]; }
			// Replacing an item is not supported; only Add and Remove change the list.
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="IList"/> is read-only.
		/// </summary>
		/// <value><b>true</b> if the <see cref="DocumentContactList"/> is read-only.</value>
		public bool IsReadOnly
		{
			get { return false; }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			// The cast is checked first, so a value of the wrong type throws InvalidCastException
			// before NotSupportedException.
			set { this[index] = (DocumentRecord)value; }
		}

		/// <summary>
		/// Inserts an element into the <see cref="DocumentContactList"/> at the specified index.
		/// </summary>
		/// <param name="index">The zero-based index at which <c>value</c> should be inserted.</param>
		/// <param name="value">The <see cref="T:System.Object"></see> to insert into the <see cref="DocumentContactList"/>.</param>
		public void Insert(int index, object value)
		{
			// Items can only be appended, so insertion at a position always throws.
			throw new NotSupportedException();
		}

		void IList.Remove(object value)
		{
			// These casts throw InvalidCastException for values that are not DocumentRecord,
			// instead of returning false or -1.
			this.Remove((DocumentRecord)value);
		}

		bool IList.Contains(object value)
		{
			return this.Contains((DocumentRecord)value);
		}

		int IList.IndexOf(object value)
		{
			return this.IndexOf((DocumentRecord)value);
		}

		int IList.Add(object value)
		{
			return this.Add((DocumentRecord)value);
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="DocumentContactList"/> has a fixed size.
		/// </summary>
		/// <value>Always returns <b>false</b> since the <see cref="DocumentContactList"/> has no fixed size.</value>
		public bool IsFixedSize
		{
			get { return false; }
		}

		/// <summary>
		/// Gets a value indicating whether access to the <see cref="ICollection"/> is synchronized (thread safe).
		/// </summary>
		/// <value><b>false</b> since the <see cref="DocumentContactList"/> is not synchronized.</value>
		public bool IsSynchronized
		{
			get { return false; }
		}

		/// <summary>
		/// Copies the entire <see cref="DocumentContactList"/> to a compatible one-dimensional <see cref="Array"/>, starting at the specified index of the target array.
		/// </summary>
		/// <param name="array">The one-dimensional Array that is the destination of the elements copied from the <see cref="ICollection"/>. The Array must have zero-based indexing.</param>
		/// <param name="index">The zero-based index in array at which copying begins.</param>
		public void CopyTo(Array array, int index)
		{
			contacts.CopyTo(array, index);
		}

		/// <summary>
		/// Gets an object that can be used to synchronize access to the <see cref="ICollection"/>.
		/// </summary>
		/// <value>The <b>DocumentContactList</b> instance itself.</value>
		public object SyncRoot
		{
			get { return this; }
		}

		/// <summary>
		/// Returns an enumerator that can iterate through the <see cref="DocumentContactList"/>.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> for the entire <see cref="DocumentContactList"/>.</returns>
		public IEnumerator GetEnumerator()
		{
			return this.contacts.GetEnumerator();
		}
	}
}
