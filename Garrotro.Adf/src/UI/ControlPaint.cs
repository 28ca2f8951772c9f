using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	/// <summary>
	/// Painting helpers of the framework's controls. Inside Garrotro.Adf.UI this name hides
	/// System.Windows.Forms.ControlPaint; write that one qualified.
	/// </summary>
	public static class ControlPaint {
		/// <summary>
		/// Fills <paramref name="bounds"/> with the background colour of the nearest parent that
		/// has a solid one.
		/// </summary>
		public static void DrawParentBackground(Graphics g, Control control, Rectangle bounds) {
			Control parent = control.Parent ?? control;
			while (parent.BackColor.A < 255 && parent.Parent != null)
				parent = parent.Parent;
			using (Brush brush = new SolidBrush(parent.BackColor.A < 255 ? SystemColors.Control : parent.BackColor))
				g.FillRectangle(brush, bounds);
		}

		/// <summary>
		/// Draws the image at its own size in shades of grey.
		/// </summary>
		public static void DrawGrayScaleImage(Graphics g, Image image, Point location) {
			ColorMatrix matrix = new ColorMatrix(new float[][] {
				new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
				new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
				new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
				new float[] { 0, 0, 0, 1, 0 },
				new float[] { 0, 0, 0, 0, 1 } });
			using (ImageAttributes attributes = new ImageAttributes()) {
				attributes.SetColorMatrix(matrix);
				g.DrawImage(image, new Rectangle(location, image.Size), 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, attributes);
			}
		}
	}
}
