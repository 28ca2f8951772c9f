/*
 * Pulls this device's contact rows from a SQL Server stored procedure into a DataTable and copies
 * them onto Pocket Outlook contacts through the base-class hooks SetProperties and
 * UpdateTimestamp. Initialize must run first, because it builds the _ItemsTable whose column
 * layout SetProperties walks. Separately, InitializeDeletedContacts loads the item IDs the server
 * holds for this device and keeps only those with no matching contact on the device.
 * ResetDeletedContacts then hands each of those IDs to PimItemManager.ResetDeletedContact.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Garrotro.ProjectMate.PjmSync
{
	class ContactManager : ManagerBase<Contact>
	{
        private DataTable _selectedItemsTable;
        public List<string> _selectedItemsList = null;
        public int DeletedContactsCount = 0;
        
        public ContactManager(OutlookSession session)
            : base(session)
        {
        }

        public override void Initialize()
        {
            using (SqlConnection conn = Common.CreateConnection())
            {
                using (SqlCommand cmd = Common.CreateCommand("PjmSyncExportContact", conn))
                {
                    cmd.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    cmd.Parameters.AddWithValue("@TimeStampEmployee", Settings.Instance.TimeStampEmployee);
                    cmd.Parameters.AddWithValue("@TimeStampCompany", Settings.Instance.TimeStampCompany);
                    cmd.Parameters.AddWithValue("@ContactSelector", Settings.Instance.ContactSelector);
                    // True only when AutoImport is off and CreateDeleted is on; with AutoImport
                    // on, false is always sent whatever CreateDeleted holds.
                    cmd.Parameters.AddWithValue("@CreateDeleted", !Settings.Instance.AutoImport && Settings.Instance.CreateDeleted);

                    TextLog.LogSqlCommandBeforeExec(cmd);

                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        base._ItemsTable = new DataTable("Contacts");
                        adapter.Fill(base._ItemsTable);
                    }
                }
            }
        }

        /// <summary>
        /// Fills _selectedItemsList and DeletedContactsCount, which ResetDeletedContacts and
        /// callers depend on.
        /// </summary>
        public void InitializeDeletedContacts()
        {
            // Runs only when deleted items are not recreated by the server feed; otherwise the
            // list stays null and DeletedContactsCount stays 0.
            if (!(!Settings.Instance.AutoImport && Settings.Instance.CreateDeleted))
            {
                using (SqlConnection conn = Common.CreateConnection())
                {
                    using (SqlCommand cmd = Common.CreateCommand("PjmSyncSelectContactItemsID", conn))
                    {
                        cmd.Parameters.AddWithValue("@DeviceID", Common.GetDevID());

                        TextLog.LogSqlCommandBeforeExec(cmd);

                        using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                        {
                            _selectedItemsTable = new DataTable("Items");
                            adapter.Fill(_selectedItemsTable);
                        }
                    }
                }
                GetDeletedContactsId();
                // GetDeletedContactsId always assigns a new list, so Count is safe here.
                DeletedContactsCount = _selectedItemsList.Count;
            }
        }

        /// <summary>
        /// Starts from every server ID in the first column, then removes each one that equals a
        /// device contact's ItemId string; what is left are server IDs with no local contact.
        /// </summary>
        private void GetDeletedContactsId()
        {
            _selectedItemsList = new List<string>();

            foreach (DataRow row in _selectedItemsTable.Rows)
            {
                // The cast requires the first column to hold a string; a DBNull there throws
                // InvalidCastException.
                _selectedItemsList.Add((string)row[0]);
            }

            foreach(Contact contact in ItemCollection)
            {
                if(_selectedItemsList.Contains(contact.ItemId.ToString()))
                {
                    _selectedItemsList.Remove(contact.ItemId.ToString());
                }
            }
        }

		protected override PimItemCollection ItemCollection
		{
			get { return Session.Contacts.Items; }
		}

        protected override void SetProperties(Contact contact, DataRow row)
        {
            // Skips the first three and the last two columns; with 10 columns only indexes 3
            // through 7 are copied.
            for(int i = 3; i < _ItemsTable.Columns.Count - 2; i++)
            {
                string column = _ItemsTable.Columns[i].ColumnName;
                
                if (row[i] != DBNull.Value)
                {
                    // The column name is used directly as the contact property key.
                    contact.Properties[column] = row[i];
                }
                else
                {
                    // Null cells clear string properties and set DateTime properties to
                    // 4501-01-01; properties of any other type keep their current value.
                    if(contact.Properties[column] is string)
                        contact.Properties[column] = null;
                    else if(contact.Properties[column] is DateTime)
                        contact.Properties[column] = new DateTime(4501,1,1);
                }
            }
        }

        protected override void UpdateTimestamp(DataRow row)
        {
            if (row["TimeStampCompany"] != DBNull.Value)
            {
                // Math.Max keeps the stored stamps from going backwards: stored 500 and row 300
                // leaves 500. The employee stamp is cast without a null check, so it must be
                // non-null whenever the company stamp is.
                Settings.Instance.TimeStampCompany = Math.Max(Settings.Instance.TimeStampCompany, (long)row["TimeStampCompany"]);
                Settings.Instance.TimeStampEmployee = Math.Max(Settings.Instance.TimeStampEmployee, (long)row["TimeStampEmployee"]);
            }
        }

        /// <summary>
        /// Needs InitializeDeletedContacts to have built the list; if it was skipped the list is
        /// null and the foreach throws. cancel is checked before each ID, and IDs already reset
        /// stay reset.
        /// </summary>
        public void ResetDeletedContacts(ref bool cancel)
        {
            foreach (string itemId in _selectedItemsList)
            {
                if (cancel)
                {
                    break;
                }

                PimItemManager.ResetDeletedContact(itemId);
                // Raised once per reset ID, so listeners see one change event per item.
                OnItemsChanged(ItemsChangedEventArgs.Empty);
            }
        }
	}
}
