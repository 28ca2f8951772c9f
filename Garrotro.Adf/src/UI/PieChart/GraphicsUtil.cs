/*
 * Static helpers that grow a RectangleF in place so that it contains a given point, one axis at a
 * time; a point already inside leaves the rectangle unchanged.
 */
using System.Drawing;

namespace Garrotro.Adf.UI.PieChart
{
    /// <summary>
    /// Various static graphics utility methods
    /// </summary>
    public struct GraphicsUtil
    {
        public static void IncludePoint(ref RectangleF rect, PointF pointToInclude)
        {
            IncludePointX(ref rect, pointToInclude.X);
            IncludePointY(ref rect, pointToInclude.Y);
        }

        public static void IncludePointX(ref RectangleF rect, float xToInclude)
        {
            if (xToInclude < rect.X)
            {
                // Width is set before X moves because Right depends on X; for example, with X 10
                // and width 20 (right 30), x 5 gives width 25 and X 5, while x 40 gives width 30.
                rect.Width = rect.Right - xToInclude;
                rect.X = xToInclude;
            }
            else if (xToInclude > rect.Right)
            {
                rect.Width = xToInclude - rect.X;
            }
        }

        public static void IncludePointY(ref RectangleF rect,
                                                      float yToInclude)
        {
            // Same rule on the vertical axis: Height is updated before Y.
            if (yToInclude < rect.Y)
            {
                rect.Height = rect.Bottom - yToInclude;
                rect.Y = yToInclude;
            }
            else if (yToInclude > rect.Bottom)
            {
                rect.Height = yToInclude - rect.Y;
            }
        }
    }
}
