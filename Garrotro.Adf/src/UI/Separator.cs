using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A section caption followed by a horizontal line across the rest of the control.
	/// </summary>
	public class Separator : Control, ISupportInitialize {
		public Separator() {
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			BackColor = Color.Transparent;
			TabStop = false;
		}

		protected override Size DefaultSize {
			get { return new Size(200, 16); }
		}

		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			int x = 0;
			if (Text.Length > 0) {
				Size size = TextRenderer.MeasureText(e.Graphics, Text, Font);
				TextRenderer.DrawText(e.Graphics, Text, Font, new Point(0, (Height - size.Height) / 2), Enabled ? ForeColor : SystemColors.GrayText);
				x = size.Width + 2;
			}
			int y = Height / 2;
			if (x < Width) {
				e.Graphics.DrawLine(SystemPens.ControlDark, x, y, Width, y);
				e.Graphics.DrawLine(SystemPens.ControlLightLight, x, y + 1, Width, y + 1);
			}
		}

		public void BeginInit() {
		}

		public void EndInit() {
			Invalidate();
		}
	}
}
