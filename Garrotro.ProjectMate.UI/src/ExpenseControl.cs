using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The card of an expense (Pjm5.Expense) or phone call (Pjm5.PhoneCall): the framework's document editor (subject,
	/// comments, contacts, categories) with the expense's project, date, amount, price and phone-call mark in the rows it
	/// leaves free.
	/// </summary>
	public class ExpenseControl : DocumentBaseControl
	{
		private Label labelProject;
		private Label labelDate;
		private Label labelAmount;
		private Label labelPrice;
		private DropDownList comboProject;
		private CalendarCombo calendarDate;
		private NumericEditEx numericAmount;
		private NumericEditEx numericPrice;
		private CheckBoxEx checkPhoneCall;

		public ExpenseControl()
		{
			SuspendLayout();
			labelProject = new Label { Name = "labelProject", Text = "Project:", Location = new Point(0, 30), Size = new Size(68, 16) };
			comboProject = new DropDownList { Name = "comboProject", DisplayMember = "Name", ValueMember = "ID", ItemSource = "Project",
				Location = new Point(72, 26), Size = new Size(500, 21) };
			labelDate = new Label { Name = "labelDate", Text = "Date:", Location = new Point(0, 56), Size = new Size(68, 16) };
			calendarDate = new CalendarCombo { Name = "calendarDate", Location = new Point(72, 52), Size = new Size(100, 21) };
			labelAmount = new Label { Name = "labelAmount", Text = "Amount:", Location = new Point(180, 56), Size = new Size(52, 16) };
			numericAmount = new NumericEditEx { Name = "numericAmount", Location = new Point(232, 52), Size = new Size(80, 21) };
			labelPrice = new Label { Name = "labelPrice", Text = "Price:", Location = new Point(320, 56), Size = new Size(40, 16) };
			numericPrice = new NumericEditEx { Name = "numericPrice", Location = new Point(360, 52), Size = new Size(100, 21) };
			checkPhoneCall = new CheckBoxEx { Name = "checkPhoneCall", Text = "Phone call", Location = new Point(472, 52), Size = new Size(100, 21) };
			Controls.AddRange(new Control[] { labelProject, comboProject, labelDate, calendarDate, labelAmount, numericAmount, labelPrice,
				numericPrice, checkPhoneCall });
			Name = "ExpenseControl";
			ResumeLayout(false);
		}
	}
}
