using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The card of an appointment (Pjm5.Appointment): the framework's document editor (subject, text, contacts,
	/// categories) with the appointment's location, employee, start and end in the rows it leaves free.
	/// </summary>
	public class AppointmentControl : DocumentBaseControl
	{
		private TextBoxEx textLocation;
		private DropDownList comboEmployee;
		private CalendarCombo calendarStartTime;
		private CalendarCombo calendarEndTime;

		public AppointmentControl()
		{
			SuspendLayout();
			textLocation = new TextBoxEx { Name = "textLocation", Location = new Point(72, 26), Size = new Size(200, 21) };
			comboEmployee = new DropDownList { Name = "comboEmployee", DisplayMember = "Name", ValueMember = "ID", ItemSource = "Employee",
				Location = new Point(372, 26), Size = new Size(200, 21) };
			calendarStartTime = DateTimeCombo("calendarStartTime", 72);
			calendarEndTime = DateTimeCombo("calendarEndTime", 372);
			Controls.AddRange(new Control[] { Caption("Location:", 0, 30), textLocation, Caption("Employee:", 300, 30), comboEmployee,
				Caption("Start:", 0, 56), calendarStartTime, Caption("End:", 300, 56), calendarEndTime });
			Name = "AppointmentControl";
			ResumeLayout(false);
		}

		private static Label Caption(string text, int x, int y)
		{
			return new Label { Text = text, Location = new Point(x, y), Size = new Size(68, 16) };
		}

		/// <summary>A date and time box (the culture's short date and time).</summary>
		private static CalendarCombo DateTimeCombo(string name, int x)
		{
			DateTimeFormatInfo f = CultureInfo.CurrentCulture.DateTimeFormat;
			return new CalendarCombo { Name = name, DateFormat = Janus.Windows.CalendarCombo.DateFormat.Custom,
				CustomFormat = f.ShortDatePattern + " " + f.ShortTimePattern, Location = new Point(x, 52), Size = new Size(200, 21) };
		}
	}
}
