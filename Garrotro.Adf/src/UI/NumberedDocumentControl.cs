using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The editor of a document that has a number and a date.
	/// </summary>
	public class NumberedDocumentControl : DocumentBaseControl
	{
		protected DocumentNumberBox textNumber;
		protected Label labelNumber;
		protected CalendarCombo calendarDate;
		protected Label labelDate;

		public NumberedDocumentControl()
		{
			textNumber = new DocumentNumberBox();
			labelNumber = new Label();
			calendarDate = new CalendarCombo();
			labelDate = new Label();
			SuspendLayout();
			labelNumber.Name = "labelNumber";
			labelNumber.Text = "Number:";
			labelNumber.Location = new Point(0, 32);
			labelNumber.Size = new Size(68, 16);
			textNumber.Name = "textNumber";
			textNumber.Location = new Point(72, 28);
			textNumber.Size = new Size(148, 21);
			labelDate.Name = "labelDate";
			labelDate.Text = "Date:";
			labelDate.Location = new Point(256, 32);
			labelDate.Size = new Size(60, 16);
			calendarDate.Name = "calendarDate";
			calendarDate.Location = new Point(320, 28);
			calendarDate.Size = new Size(120, 21);
			Controls.Add(labelNumber);
			Controls.Add(textNumber);
			Controls.Add(labelDate);
			Controls.Add(calendarDate);
			Name = "NumberedDocumentControl";
			ResumeLayout(false);
		}
	}
}
