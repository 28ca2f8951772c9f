/*
 * Holds a window's bounds and state as plain public fields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
    public class WindowLayoutData
    {
        public Rectangle Bounds;
        public FormWindowState WindowState;
    }
}
