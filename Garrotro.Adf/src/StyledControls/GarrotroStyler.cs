using System;
using System.Windows.Forms;
using System.Drawing;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.Adf.StyledControls
{
    /// <summary>
    /// GarrotroStyler provides static methods used to apply styling to controls in Garrotro applications to accommodate
    /// high resolution displays, such as 4k monitors. The design principles are based on scaling up small controls
    /// that could be clicked easily on most monitors.
    /// </summary>
    public static class GarrotroStyler
    {
        /// <summary>
        /// Get Monitor Dots per inch.
        /// </summary>
        private static float Dpi
        {
            get
            {
                // A null window handle gives a desktop Graphics, so this reads the system DPI, not
                // the DPI of the monitor showing the control; it is re-read on every access.
                using (var g = Graphics.FromHwnd(IntPtr.Zero))
                    return g.DpiX;
            }
        }

        /// <summary>
        /// Styles to be applied to controls.
        /// </summary>
        public enum Style
        {
            /// <summary>
            /// Button style.
            /// </summary>
            Button,

            /// <summary>
            /// Minimize height for a control such as the text box.
            /// </summary>
            Text,

            /// <summary>
            /// Round button with three dots.
            /// </summary>
            ThreeDots,

            /// <summary>
            /// No styles to be applied.
            /// </summary>
            None,

            /// <summary>
            /// Square button
            /// </summary>
            Square,

            /// <summary>
            /// Named looks that other screens select; Apply leaves the control unchanged for them.
            /// </summary>
            Blue, Borland, ClassicRed, Custom, DBC, Default, Flat, Green, Grid, Normal, Office,
            Office2003, Office2007, Outlook, Plain, ProjectMate, Secondary, Standard, StandardGrey,
            StyleReadOnly, System, VS2005, Windows, WindowsXP, ВПриложении
        }

        /// <summary>
        /// Apply a certain style to a provided control.
        /// </summary>
        /// <param name="obj">Control to be styled.</param>
        /// <param name="style">Style to be applied</param>
        public static void Apply(Control obj, Style style)
        {
            // Style.None and any undefined enum value leave the control unchanged.
            switch (style)
            {
                case Style.Button:
                    obj.Size = ScaleSize(obj.Size);
                    break;
                case Style.Text:
                    obj.MinimumSize = MinSize();
                    break;
                case Style.ThreeDots:
                    // Only ButtonEx gets the "..." text and alignment; any other control is only
                    // resized.
                    if (obj is ButtonEx)
                    {
                        obj.Text = "...";
                        ((ButtonEx)obj).TextVerticalAlignment = Janus.Windows.EditControls.TextAlignment.Far;
                        ((ButtonEx)obj).TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Center;
                    }
                    // Only exactly 96 DPI gets 21x21; every other DPI, including values below 96,
                    // gets 24x24, so the size is picked from two fixed values and not scaled.
                    obj.Size = Dpi == 96 ? new Size(21, 21) : new Size(24, 24);
                    break;
                case Style.Square:
                    obj.Size = Dpi == 96 ? new Size(21, 21) : new Size(24, 24);
                    break;
                case Style.None:
                default:
                    break;
            }
        }

        /// <summary>
        /// Scale the provided size based on the monitor nominal dpi which is 96 for Windows.
        /// </summary>
        /// <param name="size">Size to be scaled.</param>
        /// <returns>Scaled size based on the monitor nominal dpi which is 96 for Windows.</returns>
        private static Size ScaleSize(Size size)
        {
            // Only the height changes and the width is kept, so a 75x30 button at 120 DPI becomes
            // 75x24; a taller button is also shrunk.
            return Dpi == 96 ? new Size(size.Width, 21) : new Size(size.Width, 24);
        }

        /// <summary>
        /// Scale the height based on the monitor nominal dpi which is 96 for Windows.
        /// </summary>
        /// <returns>Minimum size with a scaled height.</returns>
        private static Size MinSize()
        {
            // A zero width leaves the minimum width unconstrained, so only the height is floored
            // at 21 or 24.
            return Dpi == 96 ? new Size(0, 21) : new Size(0, 24);
        }
    }

}
