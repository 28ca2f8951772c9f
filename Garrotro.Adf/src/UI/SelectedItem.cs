/*
 * Wraps one DataRow as a read-only IDataItem. The constructor copies every column value into a
 * dictionary keyed by column name and the primary-key values into an array, and all later reads
 * use that copy, so later edits to the row are not seen. Name, the audit fields and the indexer
 * read from the dictionary, while CreatedBy and ModifiedBy turn stored user IDs into display names
 * through the app's user list. Members that would save, undo or requery throw
 * NotSupportedException, as does subscribing to or unsubscribing from the events.
 */
namespace Garrotro.Adf.UI
{
    using Garrotro.Adf;
    using Garrotro.Adf.Data;
    using System;
    using System.Collections.Specialized;
    using System.ComponentModel;
    using System.Data;

    public class SelectedItem : IDataItem, IValueMap, IDisposable
    {
        /// <summary>
        /// Maps column name to value. ListDictionary's default comparer is case-sensitive, so a
        /// name must match the column's exact casing, unlike a DataRow name lookup.
        /// </summary>
        private ListDictionary row;
        /// <summary>
        /// Holds the primary-key values in the table's PrimaryKey column order, and is a
        /// zero-length array when the table has no primary key.
        /// </summary>
        private object[] id;

        event CancelEventHandler IDataItem.Saving
        {
            add
            {
                throw new NotSupportedException();
            }
            remove
            {
                throw new NotSupportedException();
            }
        }

        event EventHandler IDataItem.Saved
        {
            add
            {
                throw new NotSupportedException();
            }
            remove
            {
                throw new NotSupportedException();
            }
        }

        event EventHandler IDataItem.RequeryCompleted
        {
            add
            {
                throw new NotSupportedException();
            }
            remove
            {
                throw new NotSupportedException();
            }
        }

        public SelectedItem(DataRow row)
        {
            this.row = new ListDictionary();
            foreach (DataColumn column in row.Table.Columns)
            {
                this.row.Add(column.ColumnName, row[column]);
            }
            DataColumn[] primaryKey = row.Table.PrimaryKey;
            int length = primaryKey.Length;
            this.id = new object[length];
            for (int i = 0; i < length; i++)
            {
                this.id[i] = row[primaryKey[i].ColumnName];
            }
        }

        public override string ToString()
        {
            return this.Name;
        }

        void IDisposable.Dispose()
        {
        }

        void IDataItem.Undo()
        {
            throw new NotSupportedException();
        }

        bool IDataItem.Save(bool forced)
        {
            throw new NotSupportedException();
        }

        void IDataItem.Requery()
        {
            throw new NotSupportedException();
        }

        public DateTime Created
        {
            get
            {
                // If the column is missing, the lookup returns null and unboxing it throws
                // NullReferenceException, while a DBNull value throws InvalidCastException. State,
                // Guid and Modified behave the same way.
                return (DateTime)this.row["Created"];
            }
        }

        public string ModifiedBy
        {
            get
            {
                // With a stored ID of 7 the filter is "[ID]=7", and the DisplayName found in the
                // user list is returned as text.
                string filter = string.Format("[ID]={0}", this.row["ModifiedBy"]);
                return App.ComboDataSources.LookUp(ComboDataSource.UserList, "DisplayName", filter).ToString();
            }
        }

        public object[] ID
        {
            get
            {
                // A State of 0 hides the key, so callers get null instead of the stored values.
                if (this.State == 0)
                {
                    return null;
                }
                return this.id;
            }
        }

        public int State
        {
            get
            {
                return (int)this.row["State"];
            }
        }

        public Guid Guid
        {
            get
            {
                return (Guid)this.row["Guid"];
            }
        }

        public DateTime Modified
        {
            get
            {
                return (DateTime)this.row["Modified"];
            }
        }

        public string Name
        {
            get
            {
                // FileAs is used whenever that column exists, whatever its value. With neither
                // FileAs nor Name present, ToString on the null lookup throws.
                if (this.Contains("FileAs"))
                {
                    return this.row["FileAs"].ToString();
                }
                return this.row["Name"].ToString();
            }
        }

        public string CreatedBy
        {
            get
            {
                string filter = string.Format("[ID]={0}", this.row["CreatedBy"]);
                return App.ComboDataSources.LookUp(ComboDataSource.UserList, "DisplayName", filter).ToString();
            }
        }

        public string Comments
        {
            get
            {
                return this.row["Comments"].ToString();
            }
        }

        public object this[string propertyName]
        {
            get
            {
                // An unknown name throws ArgumentException instead of returning null, so test it
                // with Contains first. Every write throws.
                if (this.row.Contains(propertyName))
                {
                    return this.row[propertyName];
                }
                throw new ArgumentException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        DataSet IDataItem.DataSet
        {
            get
            {
                // No owning DataSet is kept, so this always reports null.
                return null;
            }
        }
        public bool Contains(string key)
        {
            return row.Contains(key);
        } 
    }
}
