/*
 * Pulls appointment rows for this device from the server, writes them into Pocket Outlook
 * appointments, and sends qualifying local appointments that have no server row back as time
 * entries. Initialize fills a DataSet whose first table becomes the item table read by
 * SetProperties, and whose second table is linked to it by a "Recipients" relation. TryToUpdate
 * hands matched rows to the base class and routes unmatched local items to ExportTimeEntry. Both
 * the import and the export path set a custom boolean "PjmSync" property on the item. Server
 * timestamps only ever move the stored calendar timestamp forward.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.WindowsMobile.PocketOutlook;


namespace Garrotro.ProjectMate.PjmSync
{
    class AppointmentManager : ManagerBase<Appointment>
    {
        /// <summary>
        /// Holds both result sets of the export procedure; only Tables[0] is exposed through
        /// _ItemsTable.
        /// </summary>
        DataSet _ItemsDataSet; 

        public AppointmentManager(OutlookSession session)
            : base(session)
        {
        }


        public override void Initialize()
        {
            using (SqlConnection con = Common.CreateConnection())
            using (SqlCommand com = Common.CreateCommand("PjmSyncExportAppointment", con))
            {
                com.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                com.Parameters.AddWithValue("@DaysBeforeThis", Settings.Instance.DaysBeforeToday);
                com.Parameters.AddWithValue("@TimeStamp", Settings.Instance.TimeStampCalendar);
                // True only when automatic import is off and the CreateDeleted setting is on.
                com.Parameters.AddWithValue("@CreateDeleted", !Settings.Instance.AutoImport && Settings.Instance.CreateDeleted);
                TextLog.LogSqlCommandBeforeExec(com);
                using (SqlDataAdapter adap = new SqlDataAdapter(com))
                {
                    _ItemsDataSet = new DataSet();
                    adap.Fill(_ItemsDataSet);
                }
                _ItemsTable = _ItemsDataSet.Tables[0];
                // The relation uses the composite key (ID, Class). Tables[1] must exist, and by
                // default the relation also adds constraints, so (ID, Class) must be unique in the
                // item table and every recipient row must have a matching item row, or Add throws.
                this._ItemsDataSet.Relations.Add("Recipients",
                        new DataColumn[] { _ItemsDataSet.Tables[0].Columns["ID"], _ItemsDataSet.Tables[0].Columns["Class"] },
                        new DataColumn[] { _ItemsDataSet.Tables[1].Columns["ID"], _ItemsDataSet.Tables[1].Columns["Class"] } );
            }
        }


        protected override PimItemCollection ItemCollection
        {
            get { return this.Session.Appointments.Items; }
        }

        /// <summary>
        /// A null row means the server returned nothing for this local appointment. It is exported
        /// only when time-entry export is enabled and the item has no "PjmSync" value, so anything
        /// already imported or exported is skipped.
        /// </summary>
        protected override void TryToUpdate(Appointment item, DataRow row)
        {
            if (row != null)
            {
                base.TryToUpdate(item, row);
            }
            else
            {
                if (Settings.Instance.ExportTimeEntry)
                {
                    if (!item.Properties.Contains("PjmSync") || item.Properties["PjmSync"] == null)
                    {
                        if (HasCategory(item))
                        {
                            ExportTimeEntry(item);
                            // Raised even when ExportTimeEntry made no database call because the
                            // appointment did not qualify, since the item is still marked in that
                            // case.
                            OnItemsChanged(new ItemsChangedEventArgs(true));
                        }
                    }
                }
            }
        }

        private bool HasCategory(Appointment item)
        {
            return true;
        }


        /// <summary>
        /// Copies columns from index 3 up to, but not including, the last one; with 7 columns, i
        /// takes the values 3, 4 and 5. Each column name is parsed case-insensitively into
        /// AppointmentProperty, so a column with no matching member makes Enum.Parse throw.
        /// </summary>
        protected override void SetProperties(Appointment calendar, DataRow row)
        {
            for (int i = 3; i < _ItemsTable.Columns.Count - 1; i++)
            {
                string columnName = _ItemsTable.Columns[i].ColumnName;
                AppointmentProperty cp = (AppointmentProperty)Enum.Parse(typeof(AppointmentProperty), columnName, true);
                if (row[i] != DBNull.Value)
                {
                    switch (cp)
                    {
                        case AppointmentProperty.ReminderIsSet:
                            // The value arrives as a string and must read "True" or "False" in any
                            // case, otherwise bool.Parse throws.
                            calendar.ReminderSet = bool.Parse((string)row[i]);
                            break;
                        case AppointmentProperty.ReminderMinutesBeforeStart:
                            // The cell must hold a boxed int; any other numeric type fails the
                            // cast.
                            calendar.ReminderMinutesBeforeStart = (int)row[i];
                            break;
                        default:
                            calendar.Properties[columnName] = row[i];
                            break;
                    }
                }
                else
                {
                    // On DBNull, string properties are cleared and DateTime properties get the
                    // fixed date 4501-01-01; properties of other types keep their current value.
                    if (calendar.Properties[columnName] is string)
                    {
                        calendar.Properties[columnName] = null;
                    }
                    else if (calendar.Properties[columnName] is DateTime)
                    {
                        calendar.Properties[columnName] = new DateTime(4501, 1, 1);
                    }
                }
            }

            // The mark stops TryToUpdate from exporting this appointment back as a time entry
            // later.
            if (!calendar.Properties.Contains("PjmSync"))
            {
                calendar.Properties.Add("PjmSync", typeof(bool), PimPropertyFlags.Other);
            }
            calendar.Properties["PjmSync"] = true;
        }

        protected override void UpdateTimestampAdvanced(long timeStamp)
        {
            // For example, with a stored value of 120 and an incoming 100, the stored value stays
            // 120.
            Settings.Instance.TimeStampCalendar = Math.Max(Settings.Instance.TimeStampCalendar, timeStamp);
        }


        SqlCommand _exportTimeEntryCommand;
        public SqlCommand ExportTimeEntryCommand
        {
            get
            {
                if (_exportTimeEntryCommand == null)
                {
                    SqlConnection con = Common.CreateConnection();
                    SqlCommand com = Common.CreateCommand("PjmSyncTimeEntryExport", con);
                    com.Parameters.Add("@DeviceID", SqlDbType.VarChar, 40);
                    com.Parameters.Add("@ItemID", SqlDbType.VarChar, 32);
                    com.Parameters.Add("@FileAs", SqlDbType.NVarChar, 1024);
                    com.Parameters.Add("@StartTime", SqlDbType.DateTime);
                    com.Parameters.Add("@EndTime", SqlDbType.DateTime);
                    com.Parameters.Add("@Reminder", SqlDbType.Bit);
                    com.Parameters.Add("@Categories", SqlDbType.NVarChar);
                    com.Parameters.Add("@Comments", SqlDbType.NVarChar);
                    com.Parameters.Add("@TimeStamp", SqlDbType.BigInt);
                    com.Parameters["@TimeStamp"].Direction = ParameterDirection.Output;

                    _exportTimeEntryCommand = com;
                }
                return _exportTimeEntryCommand;
            }
        }

        void ExportTimeEntry(Appointment calendar)
        {
            // Qualifies only if it has no recipients, starts and ends on the same date, and ends
            // recently enough. The end date is compared with the current time minus
            // DaysBeforeToday. For example, at 15:00 on the 10th with a setting of 7, an
            // appointment ending on the 3rd has End.Date 3rd 00:00, which is below 3rd 15:00, so
            // it is excluded.
            if (calendar.Recipients.Count == 0 && calendar.Start.Date == calendar.End.Date && calendar.End.Date >= DateTime.Now.AddDays(-Settings.Instance.DaysBeforeToday))
                try
                {
                    SqlCommand com = ExportTimeEntryCommand;
                    // Clears the output value so that a timestamp left over from an earlier call
                    // is not read back as new.
                    com.Parameters["@TimeStamp"].Value = DBNull.Value;
                    com.Parameters["@DeviceID"].Value = Common.GetDevID();
                    com.Parameters["@ItemID"].Value = calendar.ItemId.ToString();
                    com.Parameters["@FileAs"].Value = (!string.IsNullOrEmpty(calendar.Subject) ? (object)calendar.Subject : DBNull.Value);
                    com.Parameters["@StartTime"].Value = calendar.Start;
                    com.Parameters["@EndTime"].Value = calendar.End;
                    com.Parameters["@Reminder"].Value = calendar.ReminderSet;
                    if (string.IsNullOrEmpty(calendar.Categories))
                        com.Parameters["@Categories"].Value = DBNull.Value;
                    else
                    {
                        com.Parameters["@Categories"].Value = calendar.Categories;
                        // The parameter was declared without a length, so Size is set to the text
                        // length of each value.
                        com.Parameters["@Categories"].Size = calendar.Categories.Length;
                    }


                    if (string.IsNullOrEmpty(calendar.Body))
                        com.Parameters["@Comments"].Value = DBNull.Value;
                    else
                    {
                        com.Parameters["@Comments"].Value = calendar.Body;
                        com.Parameters["@Comments"].Size = calendar.Body.Length;
                    }
                    TextLog.LogSqlCommandBeforeExec(com);
                    com.ExecuteNonQuery();
                    // The procedure may leave the timestamp null, in which case the stored
                    // calendar timestamp is left unchanged.
                    if (com.Parameters["@TimeStamp"].Value != DBNull.Value)
                        this.UpdateTimestampAdvanced((long)com.Parameters["@TimeStamp"].Value);

                }
                catch (Exception ex)
                {
                    // The error is shown and then rethrown, so the marking and saving below are
                    // skipped for this item.
                    Common.ShowError(ex);
                    throw;
                }

            // Reached for non-qualifying appointments too, so they are marked and not checked
            // again on later runs.
            if (!calendar.Properties.Contains("PjmSync"))
                calendar.Properties.Add("PjmSync", typeof(bool), PimPropertyFlags.Other);
            calendar.Properties["PjmSync"] = true;
            calendar.Update();
        }

    }

}
