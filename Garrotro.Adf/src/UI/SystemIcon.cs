using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// A status picture: the system information icon, or a green, yellow (crossed) or red ball.
	/// </summary>
	public class SystemIcon : Control {
		private IconType iconType;

		public SystemIcon() {
			SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer
				| ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.Selectable, false);
			BackColor = Color.Transparent;
			TabStop = false;
		}

		protected override Size DefaultSize {
			get { return new Size(32, 32); }
		}

		[DefaultValue(IconType.Message)]
		public IconType IconType {
			get { return iconType; }
			set {
				iconType = value;
				Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			int size = System.Math.Min(Width, Height);
			Rectangle r = new Rectangle((Width - size) / 2, (Height - size) / 2, size - 1, size - 1);
			if (iconType == IconType.Message) {
				e.Graphics.DrawIcon(SystemIcons.Information, r);
				return;
			}
			Color color = iconType == IconType.GreenBall ? Color.LimeGreen : iconType == IconType.RedBall ? Color.Red : Color.Gold;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			using (Brush brush = new SolidBrush(color))
				e.Graphics.FillEllipse(brush, r);
			e.Graphics.DrawEllipse(SystemPens.ControlDarkDark, r);
			if (iconType == IconType.YellowCross) {
				r.Inflate(-size / 4, -size / 4);
				using (Pen pen = new Pen(Color.Black, System.Math.Max(2, size / 10))) {
					e.Graphics.DrawLine(pen, r.Left, r.Top, r.Right, r.Bottom);
					e.Graphics.DrawLine(pen, r.Right, r.Top, r.Left, r.Bottom);
				}
			}
		}
	}
}
