using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A caption bar: its text on the left and a close button on the right that raises
	/// <see cref="ButtonClick"/>. It may hold other controls.
	/// </summary>
	public class PanelHeader : Panel {
		private static readonly object ButtonClickEvent = new object();

		public PanelHeader() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
		}

		public event EventHandler ButtonClick {
			add { Events.AddHandler(ButtonClickEvent, value); }
			remove { Events.RemoveHandler(ButtonClickEvent, value); }
		}

		protected virtual void OnButtonClick(EventArgs e) {
			EventHandler handler = (EventHandler)Events[ButtonClickEvent];
			if (handler != null)
				handler(this, e);
		}

		[System.ComponentModel.Browsable(true)]
		public override string Text {
			get { return base.Text; }
			set {
				base.Text = value;
				Invalidate();
			}
		}

		private Rectangle ButtonBounds {
			get {
				int size = Math.Min(16, ClientSize.Height - 2);
				return new Rectangle(ClientSize.Width - size - 3, (ClientSize.Height - size) / 2, size, size);
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			if (ClientSize.Width <= 0 || ClientSize.Height <= 0)
				return;
			using (Brush brush = new LinearGradientBrush(ClientRectangle, SystemColors.ControlLightLight, SystemColors.Control, LinearGradientMode.Vertical))
				e.Graphics.FillRectangle(brush, ClientRectangle);
			Rectangle button = ButtonBounds;
			Rectangle text = new Rectangle(4, 0, Math.Max(0, button.Left - 6), ClientSize.Height);
			TextRenderer.DrawText(e.Graphics, Text, Font, text, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
			if (button.Width > 4) {
				Rectangle glyph = Rectangle.Inflate(button, -4, -4);
				e.Graphics.DrawLine(SystemPens.ControlText, glyph.Left, glyph.Top, glyph.Right, glyph.Bottom);
				e.Graphics.DrawLine(SystemPens.ControlText, glyph.Right, glyph.Top, glyph.Left, glyph.Bottom);
			}
			e.Graphics.DrawLine(SystemPens.ControlDark, 0, ClientSize.Height - 1, ClientSize.Width, ClientSize.Height - 1);
		}

		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick(e);
			if (e.Button == MouseButtons.Left && ButtonBounds.Contains(e.Location))
				OnButtonClick(EventArgs.Empty);
		}
	}
}
