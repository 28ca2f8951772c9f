/*
 * Pulls task rows for this device from the server and copies them into Pocket Outlook tasks.
 * Column names are mapped to TaskProperty values. Initialize fills _ItemsTable, and SetProperties
 * writes each row's columns into a task. UpdateTimestampAdvanced moves the stored task timestamp
 * forward only.
 */
using System;
using Microsoft.WindowsMobile.PocketOutlook;
using System.Data.SqlClient;
using System.Data;


namespace Garrotro.ProjectMate.PjmSync
{
    class TaskManager : ManagerBase<Task>
    {
        public TaskManager(OutlookSession session)
            : base(session)
        {
        }


        protected override PimItemCollection ItemCollection
        {
            get { return this.Session.Tasks.Items; }
        }

        public override void Initialize()
        {
            using (SqlConnection con = Common.CreateConnection())
            using (SqlCommand com = Common.CreateCommand("PjmSyncExportTask", con))
            {
                com.CommandType = CommandType.StoredProcedure;
                com.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                // Tasks use their own look-back setting, separate from the appointment window.
                com.Parameters.AddWithValue("@DaysBeforeThis", Settings.Instance.DaysBeforeTodayTask);
                com.Parameters.AddWithValue("@TimeStamp", Settings.Instance.TimeStampTask);
                com.Parameters.AddWithValue("@CreateDeleted", !Settings.Instance.AutoImport && Settings.Instance.CreateDeleted);
                TextLog.LogSqlCommandBeforeExec(com);
                using (SqlDataAdapter adap = new SqlDataAdapter(com))
                {
                    _ItemsTable = new DataTable("Task");
                    adap.Fill(_ItemsTable);
                }
            }
        }


        protected override void SetProperties(Task task, DataRow row)
        {
            // As with appointments, the loop covers index 3 up to, but not including, the last
            // column. Names are parsed case-insensitively, and an unknown column name makes
            // Enum.Parse throw.
            for (int i = 3; i < _ItemsTable.Columns.Count - 1; i++)
            {
                string columnName = _ItemsTable.Columns[i].ColumnName;
                TaskProperty tp = (TaskProperty)Enum.Parse(typeof(TaskProperty), columnName, true);
                if (row[i] != DBNull.Value)
                {
                    switch (tp)
                    {
                        case TaskProperty.ReminderIsSet:
                            // Both ReminderIsSet and ReminderIsSet2 arrive as strings parsed by
                            // bool.Parse. This case writes through the property indexer, while
                            // ReminderIsSet2 sets ReminderSet directly.
                            task.Properties[tp] = bool.Parse((string)row[i]);
                            break;
                        case TaskProperty.Importance:
                            // The cell must hold a boxed int. The values 0, 500 and 1000 map to
                            // Low, Normal and High; any other value, such as 750, leaves the
                            // task's importance unchanged.
                            switch ((int)row[i])
                            {
                                case 0:
                                    task.Importance = Importance.Low;
                                    break;
                                case 500:
                                    task.Importance = Importance.Normal;
                                    break;
                                case 1000:
                                    task.Importance = Importance.High;
                                    break;

                                default:
                                    break;
                            }
                            break; 
                        case TaskProperty.ReminderTime:
                            task.ReminderTime = (DateTime)row[i];
                            break;
                        case TaskProperty.ReminderIsSet2:
                            task.ReminderSet = bool.Parse((string)row[i]);
                            break;
                        default:
                            task.Properties[tp] = row[i];
                            break;
                    }
                }
                else
                {
                    // On DBNull, string properties are cleared and DateTime properties get
                    // 4501-01-01; other types keep their value.
                    if (task.Properties[tp] is string)
                    {
                        task.Properties[tp] = null;
                    }
                    else if (task.Properties[tp] is DateTime)
                    {
                        task.Properties[tp] = new DateTime(4501, 1, 1);
                    }
                }
            }
        }


        protected override void UpdateTimestampAdvanced(long timeStamp)
        {
            // For example, with a stored value of 300 and an incoming 250, the stored value stays
            // 300.
            Settings.Instance.TimeStampTask = Math.Max(Settings.Instance.TimeStampTask, timeStamp);
        }

    }
}
