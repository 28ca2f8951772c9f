/*
 * Maps a CLR type to a row shape. Each public instance field becomes a ColumnMetadata, an optional
 * TableAttribute supplies the name, and the public parameterless constructor is kept for creating
 * rows. Result processing uses Columns to read fields by column name, CreateInstance for each row
 * and CreateList to get a List<T> of the item type that collects them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;

namespace Garrotro.ProjectMate.Folder.Data {
	public class TypeMetadata {
		Type _itemType;
		TableAttribute _attribute;
		ColumnMetadata[] _columns;
		ConstructorInfo _constructor;

		internal TypeMetadata(Type itemType) {
			_itemType = itemType;
			// Null when the type has no public parameterless constructor, in which case
			// CreateInstance cannot produce rows.
			_constructor = itemType.GetConstructor(new Type[0]);
			TableAttribute[] attributes = (TableAttribute[])itemType.GetCustomAttributes(typeof(TableAttribute), false);
			if (attributes.Length > 0)
				_attribute = attributes[0];
			FieldInfo[] fields = itemType.GetFields(BindingFlags.Public | BindingFlags.Instance);
			if (fields.Length > 0) {
				_columns = new ColumnMetadata[fields.Length];
				for (int i = 0; i < fields.Length; i++) {
					_columns[i] = new ColumnMetadata(fields[i]);
				}
			}
		}

		public Type ItemType {
			get { return _itemType; }
		}

		public string Name {
			get {
				if (_attribute != null && !String.IsNullOrEmpty(_attribute.Name))
					return _attribute.Name;
				return _itemType.Name;
			}
		}

		/// <summary>
		/// Each call wraps the array in a new read-only view. A type with no public fields gets an
		/// empty array.
		/// </summary>
		public IList<ColumnMetadata> Columns {
			get {
				if (_columns != null)
					return new ReadOnlyCollection<ColumnMetadata>(_columns);
				return new ColumnMetadata[0];
			}
		}

		public object CreateInstance() {
			return _constructor.Invoke(new object[0]);
		}

		public IList CreateList() {
			return (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(_itemType));
		}
	}
}
