/*
 * Describes one field of a mapped type as a result column. The column name and database type come
 * from an optional ColumnAttribute on the field, with the field's own name as the fallback and
 * null as the type when no attribute supplies one.
 */
using System;
using System.Reflection;

namespace Garrotro.ProjectMate.Folder.Data {
	public class ColumnMetadata {
		private FieldInfo _field;
		private ColumnAttribute _attribute;

		internal ColumnMetadata(FieldInfo field) {
			_field = field;
			_attribute = (ColumnAttribute)Attribute.GetCustomAttribute(field, typeof(ColumnAttribute), false);
		}

		public FieldInfo Field {
			get { return _field; }
		}

		public string Name {
			get {
				if (_attribute != null && !String.IsNullOrEmpty(_attribute.Name))
					return _attribute.Name;
				return _field.Name;
			}
		}

		public string DBType {
			get {
				if (_attribute != null && !String.IsNullOrEmpty(_attribute.DBType))
					return _attribute.DBType;
				return null;
			}
		}
	}
}
