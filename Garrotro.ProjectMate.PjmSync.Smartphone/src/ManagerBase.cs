/*
 * Keeps Pocket Outlook items in step with rows read from the server. PimItemManager holds static
 * state shared by every manager: a lazily filled ClearItemsID table, and one cached command that
 * records, per device and item, which server document an Outlook item is linked to.
 * ManagerBase<TItem> works on _ItemsTable. Update walks the existing Outlook items, updating or
 * deleting each matched one and dropping its row. CreateNewItems walks the rows, adding items or
 * clearing links. Processed rows raise ItemsChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Data.SqlClient;

namespace Garrotro.ProjectMate.PjmSync
{
    public abstract class PimItemManager : IDisposable
    {
        /// <summary>
        /// Cached for the life of the process along with the connection it holds open; it is reset
        /// only after a SqlException in UpdateExternalLink.
        /// </summary>
        static SqlCommand _externalLinkCommand = null;
        static DataTable _ClearItemsID;

        protected PimItemManager() { }

        /// <summary>
        /// Filled from PjmSyncClearItemsID on first read and reused until InvalidateClearItemsID
        /// disposes it; the next read then queries the server again.
        /// </summary>
        public static DataTable ClearItemsID
        {
            get
            {
                if (_ClearItemsID == null)
                {
                    FillClearItemsID();
                }
                return _ClearItemsID;
            }
        }
        public static void InvalidateClearItemsID()
        {
            if (_ClearItemsID != null)
            {
                _ClearItemsID.Dispose();
                _ClearItemsID = null;
            }
        }
        /// <summary>
        /// Built on first use with its own opened connection, which stays open between calls.
        /// ExecuteExternalLinkUpdateCommand sets the four parameter values on each call.
        /// </summary>
        public static SqlCommand ExternalLinkUpdateCommand
        {
            get
            {
                if (_externalLinkCommand == null)
                {
                    SqlConnection con = Common.CreateConnection();
                    SqlCommand comm = Common.CreateCommand("PjmSyncUpdateExternalLink", con);
                    comm.Parameters.Add("@DeviceID", SqlDbType.VarChar, 40);
                    comm.Parameters.Add("@ItemID", SqlDbType.VarChar, 32);
                    comm.Parameters.Add("@DocumentClass", SqlDbType.SmallInt);
                    comm.Parameters.Add("@DocumentID", SqlDbType.Int);
                    _externalLinkCommand = comm;
                }
                return _externalLinkCommand;
            }
        }
        static void ExecuteExternalLinkUpdateCommand(DataRow row, string itemId)
        {
            SqlCommand comm = ExternalLinkUpdateCommand;
            comm.Parameters["@DeviceID"].Value = Common.GetDevID();
            comm.Parameters["@ItemID"].Value = itemId;
            // A null row writes DBNull for class and document ID, which unlinks the item;
            // otherwise the row's Class and ID columns name the linked document.
            if (row == null)
            {
                comm.Parameters["@DocumentClass"].Value = DBNull.Value;
                comm.Parameters["@DocumentID"].Value = DBNull.Value;
            }
            else
            {
                comm.Parameters["@DocumentClass"].Value = row["Class"];
                comm.Parameters["@DocumentID"].Value = row["ID"];
            }
            TextLog.LogSqlCommandBeforeExec(comm);
            comm.ExecuteNonQuery();
        }
        /// <summary>
        /// On a SqlException the cached command and its connection are disposed and the field is
        /// cleared, so the retry rebuilds both through ExternalLinkUpdateCommand. The retry runs
        /// once, and an exception from it reaches the caller.
        /// </summary>
        public static void UpdateExternalLink(DataRow row, string itemId)
        {
            try
            {
                ExecuteExternalLinkUpdateCommand(row, itemId);
            }
            catch (SqlException)
            {
                if (_externalLinkCommand != null)
                {
                    _externalLinkCommand.Connection.Dispose();
                    _externalLinkCommand.Dispose();
                    _externalLinkCommand = null;
                }
                ExecuteExternalLinkUpdateCommand(row, itemId);
            }
        }
        /// <summary>
        /// The device ID and the three Current* settings select the rows the procedure returns; the
        /// result becomes the new _ClearItemsID.
        /// </summary>
        static void FillClearItemsID()
        {
            using (SqlConnection con = Common.CreateConnection())
            {
                using (SqlCommand comm = Common.CreateCommand("PjmSyncClearItemsID", con))
                {
                    comm.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    comm.Parameters.AddWithValue("@Contact", Settings.Instance.CurrentContact);
                    comm.Parameters.AddWithValue("@Task", Settings.Instance.CurrentTask);
                    comm.Parameters.AddWithValue("@Calendar", Settings.Instance.CurrentCalendar);
                    TextLog.LogSqlCommandBeforeExec(comm);
                    using (SqlDataAdapter da = new SqlDataAdapter(comm))
                    {
                        _ClearItemsID = new DataTable("ClearItemsID");
                        da.Fill(_ClearItemsID);
                    }
                }
            }
        }
        public static void ResetDeletedContact(string itemId)
        {
            using (SqlConnection con = Common.CreateConnection())
            {
                using (SqlCommand comm = Common.CreateCommand("PjmSyncResetDeletedContact", con))
                {
                    comm.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    comm.Parameters.AddWithValue("@ItemID", itemId);
                    TextLog.LogSqlCommandBeforeExec(comm);
                    comm.ExecuteNonQuery();
                }
            }
        }
        public void Dispose()
        {
        }
    }

    public abstract partial class ManagerBase<TItem> : PimItemManager where TItem : PimItem, new()
    {
        public DataTable _ItemsTable;
        public static DataTable _DeletedItemsID;
        int _pbCount;
        Dictionary<string, DataRow> _rowFromItemId;
        OutlookSession _session;

        public abstract void Initialize();
        protected abstract PimItemCollection ItemCollection { get; }
        protected abstract void SetProperties(TItem item, DataRow row);

        protected ManagerBase(OutlookSession session)
        {
            _session = session;
        }
        public int ProgressBarCount { get { return _pbCount; } set { _pbCount = value; } }
        public int ItemsCount { get { return _ItemsTable.Rows.Count; } }

        /// <summary>
        /// The dictionary is built from _ItemsTable on the first call only, and rows without an
        /// ItemID are skipped. A duplicate ItemID makes Dictionary.Add throw. Rows later removed
        /// from _ItemsTable stay in the dictionary.
        /// </summary>
        DataRow GetRowByItemId(string itemId)
        {
            if (_rowFromItemId == null)
            {
                _rowFromItemId = new Dictionary<string, DataRow>(_ItemsTable.Rows.Count);
                foreach (DataRow row in _ItemsTable.Rows)
                {
                    object value = row["ItemID"];
                    if (value != DBNull.Value)
                        _rowFromItemId.Add((string)value, row);
                }
            }

            DataRow matchingRow;
            if (_rowFromItemId.TryGetValue(itemId, out matchingRow))
            {
                return matchingRow;
            }
            return null;
        }
        /// <summary>
        /// cancel is checked before each row; once it is true, the rows left are not processed.
        /// </summary>
        public void CreateNewItems(ref bool cancel)
        {
            TItem item;
            foreach (DataRow row in _ItemsTable.Rows)
            {
                if (cancel)
                    break;

                // A row with an ItemID and a negative ID only clears that item's link. A row
                // without an ItemID, or any other row when CreateDeleted is set, gets a new
                // Outlook item filled by SetProperties and linked to the row's document. Example:
                // ItemID present, ID 5, CreateDeleted false, so nothing is created and only the
                // timestamp is recorded.
                if ((row["ItemID"] != DBNull.Value) && ((int)row["ID"] < 0))
                {
                    UpdateExternalLink(null, row["ItemID"].ToString());
                }
                else if ((row["ItemID"] == DBNull.Value) || (Settings.Instance.CreateDeleted))
                {

                    item = new TItem();
                    SetProperties(item, row);
                    ItemCollection.Add(item);

                    UpdateExternalLink(row, item.ItemId.ToString());
                }

                // Runs for every row reached, whether or not an item was created.
                UpdateTimestamp(row);
                OnItemsChanged(ItemsChangedEventArgs.Empty);
            }
        }
        protected OutlookSession Session { get { return _session; } }
        /// <summary>
        /// The items are copied into a list first because DeleteItem removes from ItemCollection,
        /// which would disturb an enumeration of the collection itself.
        /// </summary>
        public void Update(ref bool cancel)
        {
            List<TItem> pushedItems = new List<TItem>();
            foreach (PimItem pimItem in ItemCollection)
            {
                pushedItems.Add((TItem)pimItem);
            }

            foreach (TItem item in pushedItems)
            {
                if (cancel)
                    break;

                // An item with no matching row gets null and is left as it is. A matched row is
                // removed from _ItemsTable, so a later CreateNewItems call skips it.
                DataRow row = GetRowByItemId(item.ItemId.ToString());
                TryToUpdate(item, row);
                if (row != null)
                {
                    UpdateTimestamp(row);
                    _ItemsTable.Rows.Remove(row);
                }
            }
        }
        protected virtual void TryToUpdate(TItem item, DataRow row)
        {
            if (row != null)
            {
                // A negative ID deletes the Outlook item and clears its link; otherwise the row's
                // values overwrite the item and it is saved.
                if ((int)row["ID"] < 0)
                    DeleteItem(item);
                else
                {
                    SetProperties(item, row);
                    item.Update();
                }
                OnItemsChanged(ItemsChangedEventArgs.Empty);
            }
        }
        protected virtual void UpdateTimestamp(DataRow row)
        {
            // Rows with a null TimeStamp are skipped, and the value is read as a long.
            if (row["TimeStamp"] != DBNull.Value)
                UpdateTimestampAdvanced((long)row["TimeStamp"]);
        }
        void DeleteItem(TItem item)
        {
            // The ItemId is read before Remove so the link can still be cleared afterwards.
            string itemId = item.ItemId.ToString();
            ItemCollection.Remove(item);
            UpdateExternalLink(null, itemId);
        }

        public void OnItemsChanged(ItemsChangedEventArgs e)
        {
            if (ItemsChanged != null)
            {
                ItemsChanged(this, e);
            }
        }
        public event EventHandler<ItemsChangedEventArgs> ItemsChanged;
    }
    public sealed class ItemsChangedEventArgs : EventArgs
    {
        /// <summary>
        /// A shared instance with ItemAdded false; new hides EventArgs.Empty so handlers receive
        /// this type.
        /// </summary>
        public static readonly new ItemsChangedEventArgs Empty = new ItemsChangedEventArgs();
        bool _itemAdded;

        public ItemsChangedEventArgs() : this(false) { }

        public ItemsChangedEventArgs(bool itemAdded)
        {
            _itemAdded = itemAdded;
        }

        public bool ItemAdded { get { return _itemAdded; } }
    }
}
