/*
 * Pulls this device's task rows from the PjmSyncExportTask stored procedure into the shared
 * _ItemsTable and copies each row onto a Pocket Outlook task. SetProperties maps every data
 * column, by name, to a TaskProperty, and converts the few values that need it before assigning.
 * UpdateTimestampAdvanced only ever raises the stored task timestamp. Initialize must run before
 * SetProperties, since the column loop reads _ItemsTable.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Microsoft.WindowsMobile.PocketOutlook;

namespace Garrotro.ProjectMate.PjmSync
{
	class TaskManager : ManagerBase<Task>
	{
		public TaskManager(OutlookSession session)
			: base(session)
        {
        }

        public override void Initialize()
        {
            using (SqlConnection conn = Common.CreateConnection())
            {
                using (SqlCommand cmd = Common.CreateCommand("PjmSyncExportTask", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DeviceID", Common.GetDevID());
                    cmd.Parameters.AddWithValue("@DaysBeforeThis", Settings.Instance.DaysBeforeTodayTask);
                    cmd.Parameters.AddWithValue("@TimeStamp", Settings.Instance.TimeStampTask);
                    // True only when AutoImport is off and CreateDeleted is on.
                    cmd.Parameters.AddWithValue("@CreateDeleted", !Settings.Instance.AutoImport && Settings.Instance.CreateDeleted);

                    TextLog.LogSqlCommandBeforeExec(cmd);

                    using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
                    {
                        base._ItemsTable = new DataTable("Task");
                        adapter.Fill(base._ItemsTable);
                    }
                }
            }
        }

		protected override PimItemCollection ItemCollection
		{
			get { return Session.Tasks.Items; }
		}

        protected override void SetProperties(Task task, DataRow row)
        {
            // Skips the first three columns and the last one; with 9 columns, indexes 3 through 7
            // are mapped.
            for (int i = 3; i < _ItemsTable.Columns.Count - 1; i++)
            {
                string column = _ItemsTable.Columns[i].ColumnName;

                // Case-insensitive, so "importance" matches Importance; a column name matching no
                // TaskProperty member throws ArgumentException and ends the whole row.
                TaskProperty prop = (TaskProperty)Enum.Parse(typeof(TaskProperty), column, true);

                if (row[i] != DBNull.Value)
                {
                    switch (prop)
                    {
                        case TaskProperty.IsRecurring:
                            // The value arrives as text; bool.Parse accepts only "True" or "False"
                            // in any casing and throws FormatException otherwise.
                            task.Properties[prop] = bool.Parse((string)row[i]);
                            break;
                        case TaskProperty.Importance:
                            // Only 0, 500 and 1000 are mapped; any other number leaves the task's
                            // importance unchanged. The cell must hold a boxed int or the cast
                            // throws.
                            switch ((int)row[i])
                            {
                                case 0: task.Importance = Importance.Low;    break;
                                case 500: task.Importance = Importance.Normal; break;
                                case 1000: task.Importance = Importance.High;   break;
                            }
                            break;
                        case TaskProperty.ReminderTime:
                            task.ReminderTime = (DateTime)row[i];
                            break;
                        case TaskProperty.ReminderSet:
                            task.ReminderSet = bool.Parse((string)row[i]);
                            break;

                        default:
                            task.Properties[prop] = row[i];
                            break;
                    }
                }
                else
                {
                    // Null cells clear string properties and set DateTime properties to
                    // 4501-01-01; other property types keep their value.
                    if (task.Properties[prop] is string)
                        task.Properties[prop] = null;
                    else if (task.Properties[prop] is DateTime)
                        task.Properties[prop] = new DateTime(4501, 1, 1);
                }
            }
        }

        protected override void UpdateTimestampAdvanced(long timeStamp)
        {
            // Stored 800 and a timeStamp of 600 leaves 800; a timeStamp of 900 raises it to 900.
            Settings.Instance.TimeStampTask = Math.Max(Settings.Instance.TimeStampTask, timeStamp);
        }
	}
}
