using System;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.Tooltip {
	/// <summary>
	/// Borderless pop-up that shows an optional bold header over a wrapped text; it does not take
	/// the focus from the form under it.
	/// </summary>
	public class CustomToolTip : Form {
		private const int Gap = 6;
		private const int DefaultMaxWidth = 300;
		private string header;
		private string content;
		private int maxWidth;
		private Font headerFont;

		public CustomToolTip(string header, string content, int maxWidth) {
			this.header = header;
			this.content = content;
			this.maxWidth = maxWidth > 0 ? maxWidth : DefaultMaxWidth;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			TopMost = true;
			BackColor = SystemColors.Info;
			ForeColor = SystemColors.InfoText;
			headerFont = new Font(Font, FontStyle.Bold);
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
		}

		public Color BackgroundColor {
			get { return BackColor; }
			set { BackColor = value; }
		}

		public Color ForegroundColor {
			get { return ForeColor; }
			set { ForeColor = value; }
		}

		protected override bool ShowWithoutActivation {
			get { return true; }
		}

		/// <summary>
		/// Shows the tip just below and right of <paramref name="location"/> (screen coordinates),
		/// kept inside the screen's working area.
		/// </summary>
		public void Show(Point location) {
			Size headerSize = HasHeader ? TextRenderer.MeasureText(header, headerFont, new Size(maxWidth, int.MaxValue), TextFormatFlags.WordBreak) : Size.Empty;
			Size contentSize = TextRenderer.MeasureText(content ?? string.Empty, Font, new Size(maxWidth, int.MaxValue), TextFormatFlags.WordBreak);
			Size size = new Size(Math.Max(headerSize.Width, contentSize.Width) + 2 * Gap,
				headerSize.Height + contentSize.Height + 2 * Gap + (HasHeader ? Gap : 0));
			Rectangle screen = Screen.FromPoint(location).WorkingArea;
			Point at = new Point(location.X + 16, location.Y + 16);
			if (at.X + size.Width > screen.Right)
				at.X = Math.Max(screen.Left, screen.Right - size.Width);
			if (at.Y + size.Height > screen.Bottom)
				at.Y = Math.Max(screen.Top, location.Y - size.Height);
			Bounds = new Rectangle(at, size);
			if (!Visible)
				Show();
			Invalidate();
		}

		private bool HasHeader {
			get { return !string.IsNullOrEmpty(header); }
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Rectangle r = new Rectangle(Gap, Gap, ClientSize.Width - 2 * Gap, ClientSize.Height - 2 * Gap);
			if (HasHeader) {
				Size headerSize = TextRenderer.MeasureText(header, headerFont, new Size(r.Width, int.MaxValue), TextFormatFlags.WordBreak);
				TextRenderer.DrawText(e.Graphics, header, headerFont, r, ForeColor, TextFormatFlags.WordBreak);
				r.Y += headerSize.Height + Gap;
				r.Height -= headerSize.Height + Gap;
			}
			TextRenderer.DrawText(e.Graphics, content ?? string.Empty, Font, r, ForeColor, TextFormatFlags.WordBreak);
			System.Windows.Forms.ControlPaint.DrawBorder(e.Graphics, ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
		}

		protected override void Dispose(bool disposing) {
			if (disposing)
				headerFont.Dispose();
			base.Dispose(disposing);
		}
	}
}
