using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Data.Import
{
	/// <summary>
	/// Details of a payment that failed to import: its name, the error message and the full
	/// exception.
	/// </summary>
	public class ImportPaymentErrorInfo : ModalDialog
	{
		public ImportPaymentErrorInfo(PaymentErrorInfo error)
		{
			Label labelMessage = new Label();
			TextBox textDetails = new TextBox();
			Button buttonClose = new Button();
			SuspendLayout();

			labelMessage.Location = new Point(12, 9);
			labelMessage.Size = new Size(420, 48);
			labelMessage.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			labelMessage.Text = error.ExceptionText;

			textDetails.Location = new Point(12, 60);
			textDetails.Size = new Size(420, 200);
			textDetails.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			textDetails.Multiline = true;
			textDetails.ReadOnly = true;
			textDetails.ScrollBars = ScrollBars.Both;
			textDetails.WordWrap = false;
			textDetails.Text = error.Exception.ToString();

			buttonClose.Text = "Close";
			buttonClose.DialogResult = DialogResult.Cancel;
			buttonClose.Location = new Point(357, 268);
			buttonClose.Size = new Size(75, 23);
			buttonClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Text = error.FileAs;
			ClientSize = new Size(444, 303);
			MinimizeBox = false;
			MaximizeBox = false;
			FormBorderStyle = FormBorderStyle.Sizable;
			CancelButton = buttonClose;
			Controls.AddRange(new Control[] { labelMessage, textDetails, buttonClose });
			ResumeLayout(false);
		}
	}
}
