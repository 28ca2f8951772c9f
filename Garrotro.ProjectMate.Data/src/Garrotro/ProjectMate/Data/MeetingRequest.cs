/*
 * Creates meeting-request documents whose new records take their start, duration and owner from
 * the schedule they are created on. It also sends a response to a request through a database
 * command. The defaults are set only when the owning presentation control is a Schedule; otherwise
 * the base defaults stand.
 */
using System;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data
{
	[ToolTipWindow("Garrotro.ProjectMate.UI.MeetingRequestPopup, Garrotro.ProjectMate.UI.TimeExpense")]
	public class MeetingRequest: XmlDataDocument
	{
		public MeetingRequest(IContext context, object[] id, Guid guid): base(context, id, guid) {}
		public MeetingRequest(IContext context, Guid guid): base(context, guid) {}
		public MeetingRequest(IContext context, IDataItem dataItem, Guid guid): base(context, dataItem, guid) {}

		protected override void InitializeDefaultValues(DataSet dataset)
		{
			base.InitializeDefaultValues(dataset);
			// Defaults apply only when a context exists and its owner shows a Schedule. The casts
			// below need DateTime values stored under StartTime and EndTime in the schedule's
			// presentation defaults.
			if (Context != null && Context.Owner.PresentationControl is Schedule)
			{
				Schedule schedule = (Schedule)Context.Owner.PresentationControl;
				DateTime startTime = (DateTime)schedule.PresentationDefaults["StartTime"];
				DateTime endTime = (DateTime)schedule.PresentationDefaults["EndTime"];
				TimeSpan span = endTime - startTime;
				DataTable table = dataset.Tables[0];
				table.Columns["StartTime"].DefaultValue = startTime;
				// Duration is kept in minutes and may be fractional: 09:00 to 10:30 gives 90.
				table.Columns["Duration"].DefaultValue = span.TotalMinutes;
				// The schedule names the owner column, so it is set only when this table has a
				// column of that name.
				if (table.Columns.Contains(schedule.OwnerMember))
					table.Columns[schedule.OwnerMember].DefaultValue = schedule.PresentationDefaults["Owner"];
			}
		}

		public void SendResponse(MeetingRequestResponseType responseType, string subject, string comments)
		{
			// The connection and the command are both disposed when the call ends, whether or not
			// the command succeeds. The response type is sent as the enum member's name.
			using (AdfConnection conn = App.Session.CreateConnection())
			{
				conn.Open();
				using (AdfCommand command = App.DataManager.GetCommand("pjm5MeetingRequestSendResponse"))
				{
					command.Connection = conn;
					command.Parameters["@MeetingRequestID"].Value = this["ID"];
					command.Parameters["@ResponseType"].Value = responseType.ToString();
					command.Parameters["@FileAs"].Value = SqlConvert.ToObject(subject);
					command.Parameters["@Comments"].Value = SqlConvert.ToObject(comments);
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
