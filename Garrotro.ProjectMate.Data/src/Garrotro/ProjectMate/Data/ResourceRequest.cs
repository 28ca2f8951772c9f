/*
 * Creates resource-request documents. When created on a Schedule, new records default their start
 * time, duration and owner from the schedule's presentation defaults, as MeetingRequest does, but
 * this type has no response command.
 */
using System;
using System.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data
{
	[ToolTipWindow("Garrotro.ProjectMate.UI.ResourceRequestPopup, Garrotro.ProjectMate.UI.TimeExpense")]
	public class ResourceRequest: DataDocument
	{

		public ResourceRequest(IContext context, object[] id, Guid guid): base(context, id, guid) {}
		public ResourceRequest(IContext context, Guid guid): base(context, guid) {}
		public ResourceRequest(IContext context, IDataItem dataItem, Guid guid): base(context, dataItem, guid) {}

		protected override void InitializeDefaultValues(DataSet dataset)
		{
			base.InitializeDefaultValues(dataset);
			if (Context != null && Context.Owner.PresentationControl is Schedule)
			{
				Schedule schedule = (Schedule)Context.Owner.PresentationControl;
				DateTime startTime = (DateTime)schedule.PresentationDefaults["StartTime"];
				DateTime endTime = (DateTime)schedule.PresentationDefaults["EndTime"];
				TimeSpan span = endTime - startTime;
				DataTable table = dataset.Tables[0];
				table.Columns["StartTime"].DefaultValue = startTime;
				// TotalMinutes keeps fractions, so 1 hour 45 minutes yields 105. A start later
				// than the end yields a negative duration.
				table.Columns["Duration"].DefaultValue = span.TotalMinutes;
				if (table.Columns.Contains(schedule.OwnerMember))
					table.Columns[schedule.OwnerMember].DefaultValue = schedule.PresentationDefaults["Owner"];
			}
		}

	}
}
