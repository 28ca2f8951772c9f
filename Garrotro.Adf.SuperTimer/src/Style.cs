using System.Drawing;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Colours (as schema colour indexes), font and border of an owner-drawn element in one state.
	/// </summary>
	public class Style {
		private ColorIndex foreColor;
		private ColorIndex backColor;
		private ColorIndex gradientColor;
		private ColorIndex borderColor;
		private GradientStyle gradientStyle;
		private int borderWidth;
		private Font font;

		public Style() {
		}

		public Style(Style style) {
			foreColor = style.foreColor;
			backColor = style.backColor;
			gradientColor = style.gradientColor;
			borderColor = style.borderColor;
			gradientStyle = style.gradientStyle;
			borderWidth = style.borderWidth;
			font = style.font;
		}

		public ColorIndex ForeColor {
			get { return foreColor; }
			set { foreColor = value; }
		}

		public ColorIndex BackColor {
			get { return backColor; }
			set { backColor = value; }
		}

		public ColorIndex GradientColor {
			get { return gradientColor; }
			set { gradientColor = value; }
		}

		public ColorIndex BorderColor {
			get { return borderColor; }
			set { borderColor = value; }
		}

		public GradientStyle GradientStyle {
			get { return gradientStyle; }
			set { gradientStyle = value; }
		}

		public int BorderWidth {
			get { return borderWidth; }
			set { borderWidth = value; }
		}

		public Font Font {
			get { return font; }
			set { font = value; }
		}

		/// <summary>
		/// Draws a border BorderWidth pixels wide just inside the bounds.
		/// </summary>
		public void DrawBorder(Graphics g, Rectangle bounds) {
			if(borderWidth <= 0) {
				return;
			}
			using(Pen pen = new Pen(SchemaManager.GetColor(borderColor), borderWidth)) {
				pen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
				g.DrawRectangle(pen, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
		}
	}
}
