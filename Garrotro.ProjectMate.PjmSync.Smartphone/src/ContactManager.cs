/*
 * Pulls contact rows for this device from the server and writes them into Pocket Outlook contacts.
 * It also finds contacts the server holds for the device but the phone no longer has. Initialize
 * fills the item table used by the base class and SetProperties. InitializeDeletedContacts loads
 * the server's item IDs, keeps those missing locally and records their count. ResetDeletedContacts
 * then processes that list. Employee and company timestamps advance from each applied row.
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
        public List<string> _selectedItemsList;

        public int DeletedContactsCount;

        public ContactManager(OutlookSession session)
            : base(session)
        {
        }


        public override void Initialize()
        {
            using (SqlConnection con = Common.CreateConnection())
            using (SqlCommand com = Common.CreateCommand("PjmSyncExportContact", con))
            {
                com.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                com.Parameters.AddWithValue("@TimeStampEmployee", Settings.Instance.TimeStampEmployee);
                com.Parameters.AddWithValue("@TimeStampCompany", Settings.Instance.TimeStampCompany);
                com.Parameters.AddWithValue("@ContactSelector", Settings.Instance.ContactSelector);
                com.Parameters.AddWithValue("@CreateDeleted", !Settings.Instance.AutoImport && Settings.Instance.CreateDeleted);
                TextLog.LogSqlCommandBeforeExec(com);
                using (SqlDataAdapter adap = new SqlDataAdapter(com))
                {
                    _ItemsTable = new DataTable("Contacts");
                    adap.Fill(_ItemsTable);
                }
            }
        }

        public void InitializeDeletedContacts()
        {
            // Runs exactly when the CreateDeleted flag sent by Initialize is false. Otherwise
            // _selectedItemsList is not built, so ResetDeletedContacts must only follow a call
            // that took this branch.
            if (!(!Settings.Instance.AutoImport && Settings.Instance.CreateDeleted))
            {
                using (SqlConnection con = Common.CreateConnection())
                using (SqlCommand com = Common.CreateCommand("PjmSyncSelectContactItemsID", con))
                {
                    com.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    TextLog.LogSqlCommandBeforeExec(com);
                    using (SqlDataAdapter adap = new SqlDataAdapter(com))
                    {
                        _selectedItemsTable = new DataTable("Items");
                        adap.Fill(_selectedItemsTable);
                    }
                }
                GetDeletedContactsId();
                DeletedContactsCount = _selectedItemsList.Count;
            }
        }


        /// <summary>
        /// Reads the first column of each server row as a string ID, then drops every ID still
        /// found among the local contacts. Remove takes out a single occurrence, so an ID listed
        /// twice by the server is still kept once.
        /// </summary>
        private void GetDeletedContactsId()
        {
            _selectedItemsList = new List<string>();
            foreach (DataRow row in _selectedItemsTable.Rows)
            {
                _selectedItemsList.Add((string)row[0]);
            }
            foreach (Contact contact in this.ItemCollection)
            {
                if (_selectedItemsList.Contains(contact.ItemId.ToString()))
                {
                    _selectedItemsList.Remove(contact.ItemId.ToString());
                }
            }
        }
        

        protected override PimItemCollection ItemCollection
        {
            get { return this.Session.Contacts.Items; }
        }


        protected override void SetProperties(Contact contact, DataRow row)
        {
            // Column names are used directly as property names, with no enum parsing. DBNull is
            // handled as for appointments: strings are cleared, DateTime values get 4501-01-01,
            // and other types are left unchanged.
            for (int i = 3; i < _ItemsTable.Columns.Count - 2; i++) //one for PjmSync one for TimestampCompany 
            {
                string columnName = _ItemsTable.Columns[i].ColumnName;
                if (row[i] != DBNull.Value)
                {
                    contact.Properties[columnName] = row[i];
                }
                else
                {
                    if (contact.Properties[columnName] is string)
                    {
                        contact.Properties[columnName] = null;
                    }
                    else if (contact.Properties[columnName] is DateTime)
                    {
                        contact.Properties[columnName] = new DateTime(4501, 1, 1);
                    }
                }
            }
        }


        protected override void UpdateTimestamp(DataRow row)
        {
            // Once TimeStampCompany is set, TimeStampEmployee must also be non-null, or the cast
            // to long throws. Max keeps both stored values from moving backwards.
            if (row["TimeStampCompany"] != DBNull.Value)
            {
                Settings.Instance.TimeStampCompany = Math.Max(Settings.Instance.TimeStampCompany, (long)row["TimeStampCompany"]);
                Settings.Instance.TimeStampEmployee = Math.Max(Settings.Instance.TimeStampEmployee, (long)row["TimeStampEmployee"]);
            }
        }



        /// <summary>
        /// cancel is passed by reference and checked before each ID, so the loop stops after the
        /// current item once it is set. ItemsChanged is raised once per reset ID.
        /// </summary>
        public void ResetDeletedContacts(ref Boolean cancel)
        {
            foreach (string itemID in _selectedItemsList)
            {
                if (cancel) { break; }
                PimItemManager.ResetDeletedContact(itemID);
                // Register changed
                this.OnItemsChanged(ItemsChangedEventArgs.Empty);
            }

        }

    }
}
