using System;
using System.Data;
using System.Reflection;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Fills the fields marked with DbObjectField from the columns of a data row; a missing column
	/// or a database null gives the attribute's default value.
	/// </summary>
	internal static class DbObjectReader
	{
		public static void ReadObject(DbObject obj, DataRow row)
		{
			for (Type type = obj.GetType(); type != typeof(DbObject); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
				{
					object[] attrs = field.GetCustomAttributes(typeof(DbObjectFieldAttribute), false);
					if (attrs.Length == 0)
						continue;
					DbObjectFieldAttribute attr = (DbObjectFieldAttribute)attrs[0];
					object value = row.Table.Columns.Contains(attr.ColumnName) ? row[attr.ColumnName] : DBNull.Value;
					if (value == DBNull.Value)
						value = attr.DefaultValue;
					else if (!field.FieldType.IsInstanceOfType(value))
						value = Convert.ChangeType(value, Nullable.GetUnderlyingType(field.FieldType) ?? field.FieldType);
					if (value != null || !field.FieldType.IsValueType)
						field.SetValue(obj, value);
				}
			}
		}
	}
}
