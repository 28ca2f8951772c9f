using System;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data
{
	/// <summary>
	/// The data item of a task request (Pjm5.TaskRequest): the request, its assignees
	/// (TaskRequestAssignment) and their responses. SendResponse records the current employee's
	/// answer; an accepted request becomes the employee's task. Saved as one XML data set
	/// (pjm5TaskRequestUpdate).
	/// </summary>
	public class TaskRequest : XmlDataDocument
	{
		public TaskRequest(IContext context, object[] id, Guid guid) : base(context, id, guid)
		{
		}

		public TaskRequest(IContext context, Guid guid) : base(context, guid)
		{
		}

		public TaskRequest(IContext context, IDataItem dataItem, Guid guid) : base(context, dataItem, guid)
		{
		}

		/// <summary>
		/// Records the current employee's response with its message (subject and comments); a
		/// response sent later has none.
		/// </summary>
		public void SendResponse(TaskRequestResponseType responseType, string subject, string comments)
		{
			App.DataManager.ExecuteNonQuery("pjm5TaskRequestResponse", ID[0], (int)responseType,
				(object)subject ?? DBNull.Value, (object)comments ?? DBNull.Value);
		}
	}
}
