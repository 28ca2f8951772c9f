using System;
using System.Collections.Generic;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Data;
using System.Data.SqlClient;

namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// Base class for managers of synchronizing Outlook Items through stored procedures of SQL server.
    /// </summary>
    public abstract class PimItemManager : IDisposable
    {
        #region ExternalLink

        /// <summary>
        /// Link item uid(GUID) form Outlook through table ExternalLink with ProjectMate document.
        /// </summary>
        private static SqlCommand _externalLinkCommand;

        /// <summary>
        /// Create command for updating table ExternalLink.
        /// </summary>
        public static SqlCommand ExternalLinkUpdateCommand
        {
            get
            {
                // The command and its open connection are created once and shared by every later
                // link update until a SQL error discards them.
                if (_externalLinkCommand == null)
                {
                    SqlConnection _connection = Common.CreateConnection();
                    SqlCommand _command = Common.CreateCommand("PjmSyncUpdateExternalLink", _connection);

                    // parameters setting
                    _command.Parameters.Add("@DeviceID", SqlDbType.VarChar, 40);
                    // Item ids are sent as strings of at most 32 characters.
                    _command.Parameters.Add("@ItemID", SqlDbType.VarChar, 32);
                    _command.Parameters.Add("@DocumentClass", SqlDbType.SmallInt);
                    _command.Parameters.Add("@DocumentID", SqlDbType.Int);

                    _externalLinkCommand = _command;
                }

                return _externalLinkCommand;
            }
        }

        private static void ExecuteExternalLinkUpdateCommand(DataRow row, string itemId)
        {
            SqlCommand _command = ExternalLinkUpdateCommand;

            // parameters setting
            _command.Parameters["@DeviceID"].Value = Common.GetDevID();
            _command.Parameters["@ItemID"].Value = itemId;
            // A null row writes a link with no document, which marks the device item as unlinked
            // or deleted on the server.
            if (row == null)
            {
                _command.Parameters["@DocumentClass"].Value = DBNull.Value;
                _command.Parameters["@DocumentID"].Value = DBNull.Value;
            }
            else
            {
                _command.Parameters["@DocumentClass"].Value = row["Class"];
                _command.Parameters["@DocumentID"].Value = row["ID"];
            }

            TextLog.LogSqlCommandBeforeExec(_command);
            _command.ExecuteNonQuery();
        }

        public static void UpdateExternalLink(DataRow row, string itemId)
        {
            try
            {
                ExecuteExternalLinkUpdateCommand(row, itemId);
            }
            catch (SqlException)
            {
                // On a SQL error the cached command and connection are dropped and rebuilt once,
                // which recovers from a dropped connection; if the retry also fails, its exception
                // reaches the caller.
                if (_externalLinkCommand != null)
                {
                    _externalLinkCommand.Connection.Dispose();
                    _externalLinkCommand.Dispose();
                    _externalLinkCommand = null;
                }

                ExecuteExternalLinkUpdateCommand(row, itemId);
            }
        }

        #endregion

        #region ClearItemsID

        private static DataTable _ClearItemsID;

        public static DataTable ClearItemsID
        {
            get
            {
                // The table is loaded lazily on first use and kept until InvalidateClearItemsID is
                // called.
                if (_ClearItemsID == null)
                {
                    FillClearItemsID();
                }

                return _ClearItemsID;
            }
        }

        /// <summary>
        /// The method resets the cached _ClearItemsID table.
        /// </summary>
        public static void InvalidateClearItemsID()
        {
            if (_ClearItemsID != null)
            {
                // After disposal the next read of ClearItemsID queries the server again.
                _ClearItemsID.Dispose();
                _ClearItemsID = null;
            }
        }

        private static void FillClearItemsID()
        {
            using (SqlConnection _connection = Common.CreateConnection())
            {
                using (SqlCommand _command = Common.CreateCommand("PjmSyncClearItemsID", _connection))
                {
                    _command.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    _command.Parameters.AddWithValue("@Contact", Settings.Instance.CurrentContact);
                    _command.Parameters.AddWithValue("@Task", Settings.Instance.CurrentTask);
                    _command.Parameters.AddWithValue("@Calendar", Settings.Instance.CurrentCalendar);

                    TextLog.LogSqlCommandBeforeExec(_command);
                    using (SqlDataAdapter _adapter = new SqlDataAdapter(_command))
                    {
                        // A new table is assigned only here, so a failed query leaves the cache
                        // null and the next access tries again.
                        DataTable _table = new DataTable("ClearItemsID");
                        _adapter.Fill(_table);
                        _ClearItemsID = _table;
                    }
                }
            }
        }

        #endregion

        #region Contacts

        /// <summary>
        /// Reset flag of deleted contact.
        /// </summary>
        /// <param name="itemId">gUid item of Outlook contact</param>
        public static void ResetDeletedContact(string itemId)
        {
            using (SqlConnection _connection = Common.CreateConnection())
            {
                using (SqlCommand _command = Common.CreateCommand("PjmSyncResetDeletedContact", _connection))
                {
                    _command.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    _command.Parameters.AddWithValue("@ItemID", itemId);

                    TextLog.LogSqlCommandBeforeExec(_command);
                    _command.ExecuteNonQuery();
                }
            }
        }

        #endregion

        protected PimItemManager()
        {
        }

        #region
        public void Dispose() { }
        #endregion

    }// end of PimItemManager Class

    /// <summary>
    /// Base class for managers of synchronizing items from different sources through
    /// stored procedures of SQL Server.
    /// </summary>
    /// <typeparam name="TItem">Type of PimItem, or derived from PimItem</typeparam>
    public abstract class ManagerBase<TItem>: PimItemManager
        where TItem : PimItem, new()
    {
        private int _pbCount;
        /// <summary>
        /// This data set is filled by call procedure PjmSyncGetPocketEvents
        /// or another procedure with same structure for another type of Item Manager.
        /// </summary>
        public DataTable _ItemsTable;

        public static DataTable _DeletedItemsID;

        private Dictionary<string, DataRow> _rowFromItemId;
        private OutlookSession _session;

        public abstract void Initialize();

        protected abstract PimItemCollection ItemCollection { get; }

        protected abstract void SetProperties(TItem item, DataRow row);

        protected ManagerBase(OutlookSession session)
        {
            _session = session;
        }

        public int ProgressBarCount
        {
            get { return _pbCount; }
            set { _pbCount = value; }
        }

        public int ItemsCount
        {
            get { return _ItemsTable.Rows.Count; }
        }

        private DataRow GetRowByItemId(string itemId)
        {
            if (_rowFromItemId == null)
            {
                // The lookup is built once from the rows as they are at the first call. Update
                // removes rows from the table but never from this dictionary, and lookups stay
                // keyed by item id. Rows without an ItemID are skipped. A duplicate ItemID makes
                // Add throw.
                _rowFromItemId = new Dictionary<string, DataRow>(_ItemsTable.Rows.Count);
                foreach (DataRow row in _ItemsTable.Rows)
                {
                    object value = row["ItemID"];
                    if (value != DBNull.Value) _rowFromItemId.Add((string)value, row);
                }
            }
            {
                DataRow row;
                if (_rowFromItemId.TryGetValue(itemId, out row)) return row;
                else return null;
            }
        }

        public void CreateNewItems(ref bool cancel)
        {
            TItem item;
            foreach (DataRow row in _ItemsTable.Rows)
            {
                if (cancel) break;

                // External item, that is deleted before synchronization -
                // make omission in PJM_Link_Mobile_Pocket table.
                if (row["ItemID"] != DBNull.Value && (int)row["ID"] < 0)
                {
                    PimItemManager.UpdateExternalLink(null, row["ItemID"].ToString());
                }
                else

                    // create event if:
                    // - event is created on PjmSyncManager; or
                    // - event, that is deleted before synchronization and createDeleted is on (true).
                    if (row["ItemID"] == DBNull.Value || Settings.Instance.CreateDeleted)
                    {
                        item = new TItem();

                        SetProperties(item, row);
                        ItemCollection.Add(item);

                        // The link is written after Add so that the item id assigned by the device
                        // is stored against the server document.
                        PimItemManager.UpdateExternalLink(row, item.ItemId.ToString());
                    }

                // The timestamp advances for every processed row, including skipped and
                // unlink-only rows.
                UpdateTimestamp(row);
                OnItemsChanged(ItemsChangedEventArgs.Empty);
            }
        }

        protected OutlookSession Session
        {
            get { return _session; }
        }

        public void Update(ref bool cancel)
        {
            // copy event items to separate collection
            // with the possibility of removing the current
            // item in the foreach loop below.
            List<TItem> list = new List<TItem>();
            {
                // Items are copied to a list first because TryToUpdate may remove items from
                // ItemCollection, which would break enumeration of the live collection.
                foreach (PimItem pimItem in ItemCollection)
                {
                    list.Add((TItem)pimItem);
                }
            }

            DataRow row;
            foreach (TItem item in list)
            {
                if (cancel) break;

                // A null row means the server sent nothing for this device item, and the item is
                // left unchanged.
                row = GetRowByItemId(item.ItemId.ToString());

                TryToUpdate(item, row);

                if (row != null)
                {
                    // Processed rows are removed from the table, so after Update the table holds
                    // only rows that no device item matched. These are the rows CreateNewItems
                    // then turns into new items.
                    UpdateTimestamp(row);

                    // dispose processing row
                    _ItemsTable.Rows.Remove(row);
                }
            }
        }

        /// <summary>
        /// Method updates, or deletes the item according to row
        /// in _ItemsTable table.
        /// </summary>
        /// <param name="item">item for update</param>
        /// <param name="row">Information from _ItemsTable</param>
        protected virtual void TryToUpdate(TItem item, DataRow row)
        {
            if (row != null)
            {
                // A negative ID is the server's signal to delete the matching device item.
                if ((int)row["ID"] < 0)
                    // record's identifier in _ItemsTable table is less than 0.
                    // Action: remove such item
                    DeleteItem(item);
                else
                {
                    // change all corresponding item properties.
                    SetProperties(item, row);
                    // and save changes
                    item.Update();
                }
                OnItemsChanged(ItemsChangedEventArgs.Empty);
            }
        }

        protected virtual void UpdateTimestamp(DataRow row)
        {
            // A null TimeStamp is skipped. Otherwise the column must hold a 64-bit integer, or the
            // cast throws.
            if (row["TimeStamp"] != DBNull.Value)
                UpdateTimestampAdvanced((long)row["TimeStamp"]);
        }

        /// <summary>
        /// Does nothing here. Derived managers override it to record the latest server timestamp.
        /// </summary>
        protected virtual void UpdateTimestampAdvanced(long timeStamp)
        {
        }

      

        private void DeleteItem(TItem item)
        {
            // The id is read before removal so the link can still be cleared afterwards.
            string itemId = item.ItemId.ToString();

            // delete item
            ItemCollection.Remove(item);

            PimItemManager.UpdateExternalLink(null, itemId);
        }

        public event EventHandler<ItemsChangedEventArgs> ItemsChanged;

        public void OnItemsChanged(ItemsChangedEventArgs e)
        {
            if (ItemsChanged != null)
                ItemsChanged(this, e);
        }

    }// end of ManagerBase<TItem> Class
}


#region EventArgs

namespace Garrotro.ProjectMate.PjmSync
{
    /// <summary>
    /// Arguments for item manager events.
    /// </summary>
    public sealed class ItemsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Hides EventArgs.Empty so that callers get an instance of this type, with ItemAdded set
        /// to false.
        /// </summary>
        public readonly static new ItemsChangedEventArgs Empty = new ItemsChangedEventArgs();

        bool _itemAdded;

        public ItemsChangedEventArgs()
            : this(false)
        {
        }

        public ItemsChangedEventArgs(bool itemAdded)
        {
            _itemAdded = itemAdded;
        }

        public bool ItemAdded 
        {
            get { return _itemAdded; }
        }
    }
}

#endregion
