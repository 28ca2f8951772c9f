/*
 * Grid that paints image-column cells itself from one horizontal strip bitmap of 16-pixel tiles.
 * For each such cell it fills the background by selection and focus state, then draws the tile
 * picked by the cell's image index centred in the cell, and marks the event handled.
 */
using System.Drawing;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.Notification
{
    public class GridRules : GridEx
    {
        private Bitmap images;

        public GridRules():base()
        {}

        /// <summary>
        /// Strip bitmap where tile n spans x from 16*n to 16*n+15, 16 pixels high; while null,
        /// backgrounds are still painted but no image.
        /// </summary>
        public Bitmap GridImageList
        {
            set { this.images = value; }
        }

        protected override void OnDrawGridArea(DrawGridAreaEventArgs e)
        {
            // Only cells are drawn here; the grid also raises this for column headers, which have no row.
            if (e.Column.ColumnType == ColumnType.Image && e.GridArea == OwnerDrawnArea.Cell)
            {
                GridEXCell cell = e.Row.Cells[e.Column];
                int index = cell.ImageIndex;
                Rectangle r = e.Bounds;
                if (e.Row.Selected)
                {
                    if (this.Focused)
                    {
                        e.Graphics.FillRectangle(SystemBrushes.Highlight, r);
                    }
                    else
                    {
                        // A selected row in an unfocused grid takes the inactive selection style's
                        // back colour instead of the system highlight.
                        using (SolidBrush backBrush = new SolidBrush(this.SelectedInactiveFormatStyle.BackColor))
                        {
                            e.Graphics.FillRectangle(backBrush, r);
                        }
                    }
                }
                else
                {
                    e.Graphics.FillRectangle(SystemBrushes.Window, r);
                }
                if (this.images != null)
                {
                    // Example: index 2 in a 40x20 cell at (100,50) copies source rectangle
                    // (32,0,16,16) to (112,52).
                    e.Graphics.DrawImage(this.images, r.X + (r.Width - 16) / 2, r.Y + (r.Height - 16) / 2, new Rectangle(16 * index, 0, 16, 16), GraphicsUnit.Pixel);
                }
                e.Handled = true;
            }
            // The base handler runs for every area, including cells already marked handled here.
            base.OnDrawGridArea(e);
        }
    }
}
