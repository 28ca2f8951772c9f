using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.Dialogs
{
	/// <summary>
	/// Edits a recurrence pattern: how often (daily, weekly on chosen days, monthly on a day,
	/// yearly), every how many, from when and until when. OK writes the pattern back; Remove
	/// (shown with EnableDelete) closes with DialogResult.Abort.
	/// </summary>
	public class RecurrenceDialog : DialogBase
	{
		private RecurrencePattern pattern = new RecurrencePattern();
		private ComboBox comboType = new ComboBox();
		private NumericUpDown numericInterval = new NumericUpDown();
		private CheckBox[] checkDays = new CheckBox[7];
		private NumericUpDown numericDay = new NumericUpDown();
		private DateTimePicker dateStart = new DateTimePicker();
		private RadioButton radioNoEnd = new RadioButton();
		private RadioButton radioOccurrences = new RadioButton();
		private RadioButton radioEndDate = new RadioButton();
		private NumericUpDown numericOccurrences = new NumericUpDown();
		private DateTimePicker dateEnd = new DateTimePicker();
		private Button buttonRemove = new Button();

		public RecurrenceDialog()
		{
			SuspendLayout();
			Text = "Recurrence";
			ClientSize = new Size(420, 250);
			Label labelType = new Label { Text = "Recurs:", Location = new Point(12, 15), AutoSize = true };
			comboType.Name = "comboType";
			comboType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboType.Items.AddRange(new object[] { RecurrenceType.Daily, RecurrenceType.Weekly, RecurrenceType.Monthly, RecurrenceType.Yearly });
			comboType.SetBounds(110, 12, 120, 21);
			Label labelInterval = new Label { Text = "Every:", Location = new Point(240, 15), AutoSize = true };
			numericInterval.Name = "numericInterval";
			numericInterval.SetBounds(300, 12, 60, 21);
			numericInterval.Minimum = 1;
			numericInterval.Maximum = 999;
			Controls.AddRange(new Control[] { labelType, comboType, labelInterval, numericInterval });
			for (int i = 0; i < 7; i++)
			{
				checkDays[i] = new CheckBox { Text = ((DayOfWeek)i).ToString().Substring(0, 3), Name = "checkDay" + i };
				checkDays[i].SetBounds(12 + i * 56, 42, 54, 20);
				Controls.Add(checkDays[i]);
			}
			Label labelDay = new Label { Text = "Day of month:", Location = new Point(12, 73), AutoSize = true };
			numericDay.Name = "numericDay";
			numericDay.SetBounds(110, 70, 60, 21);
			numericDay.Minimum = 1;
			numericDay.Maximum = 31;
			Label labelStart = new Label { Text = "Start:", Location = new Point(12, 105), AutoSize = true };
			dateStart.Name = "dateStart";
			dateStart.Format = DateTimePickerFormat.Short;
			dateStart.SetBounds(110, 102, 120, 21);
			radioNoEnd.Text = "No end date";
			radioNoEnd.Name = "radioNoEnd";
			radioNoEnd.SetBounds(12, 132, 200, 20);
			radioOccurrences.Text = "End after occurrences:";
			radioOccurrences.Name = "radioOccurrences";
			radioOccurrences.SetBounds(12, 156, 160, 20);
			numericOccurrences.Name = "numericOccurrences";
			numericOccurrences.SetBounds(180, 156, 60, 21);
			numericOccurrences.Minimum = 1;
			numericOccurrences.Maximum = 999;
			radioEndDate.Text = "End by:";
			radioEndDate.Name = "radioEndDate";
			radioEndDate.SetBounds(12, 180, 160, 20);
			dateEnd.Name = "dateEnd";
			dateEnd.Format = DateTimePickerFormat.Short;
			dateEnd.SetBounds(180, 180, 120, 21);
			buttonRemove.Text = "Remove";
			buttonRemove.Name = "buttonRemove";
			buttonRemove.DialogResult = DialogResult.Abort;
			buttonRemove.Visible = false;
			buttonRemove.SetBounds(12, 219, 75, 23);
			Controls.AddRange(new Control[] { labelDay, numericDay, labelStart, dateStart, radioNoEnd, radioOccurrences, numericOccurrences, radioEndDate, dateEnd, buttonRemove });
			ResumeLayout(false);
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RecurrencePattern RecurrencePattern
		{
			get { return pattern; }
			set { pattern = value; }
		}

		[DefaultValue(false)]
		public bool EnableDelete
		{
			get { return buttonRemove.Visible; }
			set { buttonRemove.Visible = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			comboType.SelectedItem = pattern.RecurrenceType == RecurrenceType.MonthNth ? RecurrenceType.Monthly
				: pattern.RecurrenceType == RecurrenceType.YearNth ? RecurrenceType.Yearly : pattern.RecurrenceType;
			numericInterval.Value = Math.Max(1, Math.Min(999, pattern.Interval));
			for (int i = 0; i < 7; i++)
				checkDays[i].Checked = (pattern.DayOfWeekMask & (DayOfWeekMask)(1 << i)) != 0;
			numericDay.Value = Math.Max(1, Math.Min(31, pattern.DayOfMonth));
			dateStart.Value = pattern.PatternStartDate;
			dateEnd.Value = pattern.PatternEndDate < pattern.PatternStartDate ? pattern.PatternStartDate : pattern.PatternEndDate;
			numericOccurrences.Value = Math.Max(1, Math.Min(999, pattern.Occurrences));
			radioEndDate.Checked = !pattern.NoEndData;
			radioOccurrences.Checked = pattern.NoEndData && pattern.Occurrences > 0;
			radioNoEnd.Checked = pattern.NoEndData && pattern.Occurrences == 0;
			base.OnLoad(e);
		}

		protected override void OnOK()
		{
			pattern.RecurrenceType = (RecurrenceType)comboType.SelectedItem;
			pattern.Interval = (int)numericInterval.Value;
			DayOfWeekMask days = DayOfWeekMask.None;
			for (int i = 0; i < 7; i++)
			{
				if (checkDays[i].Checked)
					days |= (DayOfWeekMask)(1 << i);
			}
			pattern.DayOfWeekMask = days;
			pattern.DayOfMonth = (int)numericDay.Value;
			pattern.MonthOfYear = (Month)dateStart.Value.Month;
			pattern.PatternStartDate = dateStart.Value.Date;
			pattern.NoEndData = !radioEndDate.Checked;
			pattern.Occurrences = radioOccurrences.Checked ? (int)numericOccurrences.Value : 0;
			pattern.PatternEndDate = dateEnd.Value.Date;
		}
	}
}
