using System;
using Garrotro.Adf;
using System.Data;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    /// <summary>
    /// This class can be compared with the DataRow class and also contains a Task instance method.
    /// </summary>
    class MsTaskData
    {
        /// <summary>
        /// This field holds the task.
        /// </summary>
        MsTask _task = new MsTask();

        /// <summary>
        /// The constructor for the TaskData class.
        /// </summary>
        public MsTaskData()
        {
        }

        /// <summary>
        /// This is an accessor method that returns a task.
        /// </summary>
        public MsTask Task
        {
            get
            {
                return _task;
            }
        }

        /// <summary>
        /// Initializes the task and obtains it from the database.
        /// </summary>
        /// <param name="row">The row to obtain containing the task information</param>
        public void Initialize(DataRow row)
        {
            // PriorityId, UniqueId and TimeEntriesCount must be non-null integers, or the casts
            // throw.
            _task.PriorityId = (int)row["PriorityId"];
            _task.UniqueId = (int)row["UniqueId"];
            // Guid must hold a valid GUID text, or FormatException is thrown.
            _task.Guid = new Guid(row["Guid"].ToString());
            _task.Id = row.IsNull("ID") ? (int?)null : (int)row["ID"];
            _task.TimeEntriesCount = (int)row["TimeEntriesCount"];

            // Id must be set first, since it is the query parameter; this runs one query per task.
            DataTable assignmentsTable = App.DataManager.ExecuteDataTable("pjm6MsAssignmentsGet", _task.Id);

            foreach (DataRow assignmentRow in assignmentsTable.Rows)
            {
                MsAssignmentData data = new MsAssignmentData();
                data.Initialize(assignmentRow);
                // Assignments are appended, so calling Initialize twice on the same instance adds
                // them twice.
                _task.Assignments.Add(data.Assignment);
            }
        }

        /// <summary>
        /// Deletes a task from the database.
        /// </summary>
        /// <param name="id">The ID of the task to delete</param>
        public static void Delete(int id)
        {
            // The message is logged before the call, so it appears even when the delete fails.
            TextLog.LogMessage(string.Format(@"exec {0} params {1}", "pjm6MsTaskDelete", id));
            App.DataManager.ExecuteNonQuery("pjm6MsTaskDelete", id);
        }
    }
}
