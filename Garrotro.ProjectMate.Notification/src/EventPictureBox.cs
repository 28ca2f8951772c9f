using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.Notification
{
    /// <summary>
    /// Represents Picture box control to draw event image
    /// </summary>
    class EventPictureBox : PictureBox
    {
        // Events images container
        private Bitmap images;
        // Image index
        private int index = -1;

        /// <summary>
        /// Sets Events image list
        /// </summary>
        public Bitmap EventImageList
        {
            set
            {
                images = value;
            }
        }

        /// <summary>
        /// Sets Events image index
        /// </summary>
        public int EventImageValue
        {
            set
            {
                index = value;
                // Setting the index repaints the control at once; replacing the bitmap does not,
                // so set the bitmap first.
                Invalidate();
            }
        }

        /// <summary>
        /// Called when picture box is painting
        /// </summary>
        /// <param name="pe"></param>
        protected override void OnPaint(PaintEventArgs pe)
        {
            // An index of -1 means no icon has been chosen yet, so nothing is drawn from the
            // strip.
            if (images != null && index != -1)
            {
                // The bitmap is a horizontal strip of 16x16 icons; index 3 draws the source
                // rectangle starting at x = 48. Drawing happens before base.OnPaint, so any Image
                // set on the control is painted on top.
                pe.Graphics.DrawImage(images, 0, 0, new Rectangle(16 * index, 0, 16, 16), GraphicsUnit.Pixel);
            }
            base.OnPaint(pe);
        }
    }
}
