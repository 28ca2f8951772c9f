using System.Windows.Forms;

namespace Garrotro.Adf.StyledControls
{
    /// <summary>
    /// Enhanced LinkLabel to address best practice.
    /// </summary>
    public class LinkLabelEx : LinkLabel
    {
        /// <summary>
        /// Constructor for LinkLabelEx.
        /// </summary>
        public LinkLabelEx()
        {
            // https://stackoverflow.com/questions/2958357/text-appears-blank-when-rendering-winform-linklabel
            UseCompatibleTextRendering = false;
        }

        /// <inheritdoc cref="OnPaint"/>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is left entirely to LinkLabel, and the constructor keeps compatible text
            // rendering off for this label.
            base.OnPaint(e);
        }
    }
}
