using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.Dialogs;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Edits the schedule of a document of the billing assistant: the recurrence, and where a date
	/// on a day off moves to.
	/// </summary>
	public class AssistantRecurrenceDialog : RecurrenceDialog
	{
		private ComboBox comboTransfer = new ComboBox();

		public AssistantRecurrenceDialog()
		{
			base.RecurrencePattern = new AssistantRecurrencePattern();
			Label labelTransfer = new Label { Text = "Day off:", Location = new Point(240, 73), AutoSize = true };
			comboTransfer.Name = "comboTransfer";
			comboTransfer.DropDownStyle = ComboBoxStyle.DropDownList;
			comboTransfer.Items.AddRange(new object[] { DayTransferRule.None, DayTransferRule.PreviousWorkingDay, DayTransferRule.NextWorkingDay });
			comboTransfer.SetBounds(300, 70, 110, 21);
			Controls.Add(labelTransfer);
			Controls.Add(comboTransfer);
		}

		public new AssistantRecurrencePattern RecurrencePattern
		{
			get { return (AssistantRecurrencePattern)base.RecurrencePattern; }
			set { base.RecurrencePattern = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			comboTransfer.SelectedItem = RecurrencePattern.PatternDayTransferRule;
			base.OnLoad(e);
		}

		protected override void OnOK()
		{
			base.OnOK();
			RecurrencePattern.PatternDayTransferRule = (DayTransferRule)comboTransfer.SelectedItem;
		}
	}
}
