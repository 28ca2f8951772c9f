/*
 * Attribute that records a column name and an optional default value, both fixed at construction
 * and read-only afterwards; the one-argument constructor leaves the default as null.
 */
using System;

namespace Garrotro.Adf.Data
{
    public class DbObjectFieldAttribute : Attribute
    {
        private readonly string columnName;
        private readonly object defaultValue;

        public DbObjectFieldAttribute(string columnName)
            : this(columnName, null)
        {
        }

        public DbObjectFieldAttribute(string columnName, object defaultValue)
        {
            this.columnName = columnName;
            this.defaultValue = defaultValue;
        }

        public string ColumnName
        {
            get { return columnName; }
        }

        public object DefaultValue
        {
            get { return defaultValue; }
        }
    }
}
