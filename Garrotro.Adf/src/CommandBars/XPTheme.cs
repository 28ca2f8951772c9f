using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Office XP look of owner-drawn menu items: a light image column, a framed highlight for the
	/// selected item and a frame around checked images.
	/// </summary>
	public static class XPTheme
	{
		private const int ImageColumnWidth = 24;

		private static Color HighlightFill
		{
			get
			{
				Color h = SystemColors.Highlight, w = SystemColors.Window;
				return Color.FromArgb((h.R + 2 * w.R) / 3, (h.G + 2 * w.G) / 3, (h.B + 2 * w.B) / 3);
			}
		}

		public static void DrawBackground(Graphics g, Rectangle bounds, bool selected, bool grayed)
		{
			if (selected && !grayed)
			{
				using (Brush brush = new SolidBrush(HighlightFill))
					g.FillRectangle(brush, bounds);
				g.DrawRectangle(SystemPens.Highlight, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
			}
			else
			{
				g.FillRectangle(SystemBrushes.Menu, bounds);
				g.FillRectangle(SystemBrushes.Control, bounds.X, bounds.Y, ImageColumnWidth, bounds.Height);
			}
		}

		public static void DrawImage(Graphics g, Image image, int x, int y, bool selected, bool grayed, bool isChecked)
		{
			if (isChecked)
			{
				Rectangle frame = new Rectangle(x - 2, y - 2, 19, 19);
				using (Brush brush = new SolidBrush(HighlightFill))
					g.FillRectangle(brush, frame);
				g.DrawRectangle(SystemPens.Highlight, frame);
			}
			if (grayed)
				ControlPaint.DrawImageDisabled(g, image, x, y, SystemColors.Menu);
			else
				g.DrawImage(image, x, y, 16, 16);
		}
	}
}
