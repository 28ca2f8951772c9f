/*
 * Splits the TimeGrid's client area into the header layer on top and the cell layer below it.
 */
using System.Drawing;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.Booking.UI
{
    public class TimeGridLayoutManager : LayeredLayoutManager
    {
        public TimeGridLayoutManager(TimeGrid owner)
            : base(owner)
        {
        }

        private TimeGrid Control
        {
            get { return (TimeGrid)Owner; }
        }

        protected override void OnInitLayout()
        {
            PerformLayout();
            base.OnInitLayout();
        }

        protected override void OnLayout()
        {
            Rectangle client = Control.ClientRectangle;
            int w = client.Width;
            int h = client.Height;

            // The header starts one pixel above the client area and is one pixel taller; with
            // HeaderHeight 32 and height 200 the header gets (0,-1,w,33) and the cells
            // (0,32,w,168).
            Control.Header.Bounds = new Rectangle(0, -1, w, Control.HeaderHeight + 1);
            Control.Cells.Bounds = new Rectangle(0, Control.HeaderHeight, w, h - Control.HeaderHeight);
        }
    }
}
