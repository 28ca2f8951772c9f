/*
 * Presents the values of one document as a bindable list, with one FieldValue for each field of
 * its DocumentMetadata. The constructor adds an entry for each field in field order, then reads
 * the stored values and converts them from invariant strings, which matches how FieldValue writes
 * them. Entries can be removed and edited in place but not added, replaced, sorted or searched.
 * Only Add and removals raise ListChanged.
 */
using System;
using System.Collections;
using System.ComponentModel;

using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.DocumentProperty
{
	internal class FieldValueCollection : ITypedList, IBindingList
	{
		private ListChangedEventHandler listChanged;
		private DocumentMetadata owner;
		private int documentId;
		private ArrayList values = new ArrayList();

		public FieldValueCollection(DocumentMetadata owner, int documentId)
		{
			this.owner = owner;
			this.documentId = documentId;

			foreach(UserField userField in owner.UserFields)
			{
				// Entries must exist before ReadValues, because SetValue only fills existing ones;
				// a field with no stored row keeps a null value. Add also stamps the class and
				// document id.
				this.Add(new FieldValue(userField));
			}

			ReadValues();
		}

		private void ReadValues()
		{
			using(AdfCommand cmd = App.DataManager.GetCommand("adfPropertyValueBrowse"))
			{
				cmd.Parameters["@Class"].Value = owner.Class;
				cmd.Parameters["@ID"].Value = documentId;

				using(AdfConnection cn = App.Session.CreateConnection())
				{
					cn.Open();
					cmd.Connection = cn;

					using(AdfDataReader reader = cmd.ExecuteReader())
					{
						int propertyIDIndex = reader.GetOrdinal("PropertyID");
						int valueIndex = reader.GetOrdinal("Value");

						// Rows whose PropertyID matches no field are skipped by SetValue; a
						// repeated PropertyID overwrites the earlier value.
						while(reader.Read())
						{
							SetValue(reader.GetInt32(propertyIDIndex), reader.GetString(valueIndex));
						}
					}
				}
			}
		}

		private void SetValue(int propertyID, string value)
		{
			// Linear search by field id; the first matching entry wins.
			foreach(FieldValue fv in values)
			{
				if(fv.Field.ID == propertyID)
				{
					TypeConverter converter = TypeDescriptor.GetConverter(fv.Field.Type.NativeType);
					fv.ValueInternal = converter.ConvertFromInvariantString(value);
					return;
				}
			}
		}

		public int Add(FieldValue item)
		{
			int index = values.Add(item);

			item.documentClass = owner.Class;
			item.documentId = documentId;

			// No handler can be attached while the constructor runs, so the initial entries raise
			// no events.
			if(listChanged != null)
				listChanged(this, new ListChangedEventArgs(ListChangedType.ItemAdded, index));

			return index;
		}

		public void Remove(UserField field)
		{
			int index = IndexOf(field);
			
			if(index >= 0)
				RemoveAt(index);
		}

		public void RemoveAt(int index)
		{
			values.RemoveAt(index);

			if(listChanged != null)
				listChanged(this, new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
		}

		public bool Contains(UserField item)
		{
			return IndexOf(item) >= 0;
		}

		public int IndexOf(UserField item)
		{
			for(int i = 0; i < Count; i++)
			{
				// Compares UserField references, so a field with the same id in a different
				// instance is not found.
				if(this[i].Field == item)
				{
					return i;
				}
			}

			return -1;
		}

		public FieldValue this[int index]
		{
			get { return (FieldValue)values[index]; }
			// Replacing entries is not supported; the IList indexer setter also ends here after
			// its cast.
			set { throw new NotSupportedException(); }
		}

		#region ITypedList

		public PropertyDescriptorCollection GetItemProperties(PropertyDescriptor[] listAccessors)
		{
			// Binding sees FieldValue's public properties, Field, Text and Name, so editing the
			// Text column goes through FieldValue's write-through setter.
			return TypeDescriptor.GetProperties(typeof(FieldValue));
		}

		public string GetListName(PropertyDescriptor[] listAccessors)
		{
			return "PropertyValue";
		}

		#endregion

		#region IList

		public bool IsReadOnly
		{
			get { return false; }
		}

		object System.Collections.IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (FieldValue)value; }
		}

		public void Insert(int index, object value)
		{
			throw new NotSupportedException();
		}

		public void Remove(object value)
		{
			FieldValue fieldValue = (FieldValue)value;
			// Removes by the entry's field, so it takes out the first entry for that field
			// instance, whichever FieldValue was passed.
			Remove(fieldValue.Field);
		}

		bool System.Collections.IList.Contains(object value)
		{
			return Contains(((FieldValue)value).Field);
		}

		public void Clear()
		{
			// Removing from the front raises ItemDeleted with index 0 for each entry.
			while(Count > 0)
			{
				RemoveAt(0);
			}
		}

		int System.Collections.IList.IndexOf(object value)
		{
			return IndexOf(((FieldValue)value).Field);
		}

		int System.Collections.IList.Add(object value)
		{
			return Add((FieldValue)value);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		#endregion

		#region ICollection

		public bool IsSynchronized
		{
			get { return false; }
		}

		public int Count
		{
			get { return values.Count; }
		}

		public void CopyTo(Array array, int index)
		{
			throw new NotSupportedException();
		}

		public object SyncRoot
		{
			get { return this; }
		}

		#endregion

		#region IEnumerable

		public System.Collections.IEnumerator GetEnumerator()
		{
			return values.GetEnumerator();
		}

		#endregion

		#region IBindingList

		public void AddIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		public bool AllowNew
		{
			get { return false; }
		}

		public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
		{
			throw new NotSupportedException();
		}

		public PropertyDescriptor SortProperty
		{
			get { return null; }
		}

		public int Find(PropertyDescriptor property, object key)
		{
			throw new NotSupportedException();
		}

		public bool SupportsSorting
		{
			get { return false; }
		}

		public bool IsSorted
		{
			get { return false; }
		}

		public bool AllowRemove
		{
			get { return true; }
		}

		public bool SupportsSearching
		{
			get { return false; }
		}

		public ListSortDirection SortDirection
		{
			get { throw new NotSupportedException(); }
		}

		public event ListChangedEventHandler ListChanged
		{
			add { this.listChanged += value; }
			remove { this.listChanged -= value; }
		}

		public bool SupportsChangeNotification
		{
			// True because Add and removals raise ListChanged; changes to a value raise nothing.
			get { return true; }
		}

		public void RemoveSort()
		{
			throw new NotSupportedException();
		}

		public object AddNew()
		{
			throw new NotSupportedException();
		}

		public bool AllowEdit
		{
			get { return true; }
		}

		public void RemoveIndex(PropertyDescriptor property)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
