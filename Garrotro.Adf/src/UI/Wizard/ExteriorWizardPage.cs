using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// Full-size first or last page: a coloured band on the left, a large header and the text
	/// labels stacked beside it.
	/// </summary>
	public class ExteriorWizardPage : WizardPage {
		private const int BandWidth = 164;
		protected Label labelHeader;
		protected Label label2;

		public ExteriorWizardPage() {
			labelHeader = new Label();
			label2 = new Label();
			SuspendLayout();
			labelHeader.AutoSize = false;
			labelHeader.Font = new Font(Font.FontFamily, 12F, FontStyle.Bold);
			labelHeader.MaximumSize = new Size(320, 0);
			labelHeader.Name = "labelHeader";
			label2.AutoSize = false;
			label2.MaximumSize = new Size(320, 0);
			label2.Name = "label2";
			BackColor = SystemColors.Window;
			Size = new Size(500, 334);
			Controls.Add(labelHeader);
			Controls.Add(label2);
			ResumeLayout(false);
		}

		/// <summary>
		/// Stacks the visible labels from the top, 12 pixels apart, right of the band, each as high as its text
		/// wrapped at the page's width (Mono's auto-sized label keeps one line, cut at its maximum width).
		/// </summary>
		protected override void OnLayout(LayoutEventArgs e) {
			base.OnLayout(e);
			int top = 16, width = Width - BandWidth - 24;
			foreach (Control control in Controls) {
				if (!(control is Label) || !control.Visible)
					continue;
				control.Bounds = new Rectangle(BandWidth + 12, top, width, TextRenderer.MeasureText(control.Text, control.Font, new Size(width, 0), TextFormatFlags.WordBreak | TextFormatFlags.NoPadding).Height);
				top = control.Bottom + 12;
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			e.Graphics.FillRectangle(SystemBrushes.ActiveCaption, 0, 0, BandWidth, Height);
		}
	}
}
