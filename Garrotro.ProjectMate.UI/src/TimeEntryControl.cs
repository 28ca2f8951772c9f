using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The card of a time entry (Pjm5.TimeEntry): the framework's document editor (subject, comments, contacts,
	/// categories) with the entry's project, start and end in the rows it leaves free.
	/// </summary>
	public class TimeEntryControl : DocumentBaseControl
	{
		private Label labelProject;
		private Label labelStartTime;
		private Label labelEndTime;
		private DropDownList comboProject;
		private CalendarCombo calendarStartTime;
		private CalendarCombo calendarEndTime;

		public TimeEntryControl()
		{
			SuspendLayout();
			labelProject = new Label { Name = "labelProject", Text = "Project:", Location = new Point(0, 30), Size = new Size(68, 16) };
			comboProject = new DropDownList { Name = "comboProject", DisplayMember = "Name", ValueMember = "ID", ItemSource = "Project",
				Location = new Point(72, 26), Size = new Size(500, 21) };
			labelStartTime = new Label { Name = "labelStartTime", Text = "Start:", Location = new Point(0, 56), Size = new Size(68, 16) };
			calendarStartTime = DateTimeCombo("calendarStartTime", 72);
			labelEndTime = new Label { Name = "labelEndTime", Text = "End:", Location = new Point(300, 56), Size = new Size(68, 16) };
			calendarEndTime = DateTimeCombo("calendarEndTime", 372);
			Controls.AddRange(new Control[] { labelProject, comboProject, labelStartTime, calendarStartTime, labelEndTime, calendarEndTime });
			Name = "TimeEntryControl";
			ResumeLayout(false);
		}

		/// <summary>A date and time box (the culture's short date and time) in the row of the start and end.</summary>
		private static CalendarCombo DateTimeCombo(string name, int x)
		{
			System.Globalization.DateTimeFormatInfo f = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
			return new CalendarCombo { Name = name, DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom,
				CustomFormat = f.ShortDatePattern + " " + f.ShortTimePattern, Location = new Point(x, 52), Size = new Size(200, 21) };
		}
	}
}
