using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa a la clase CheckBox del Adf.
    /// </summary>
    [Designer(typeof(CheckBoxExDesigner))]
    public class CheckBoxEx : Janus.Windows.EditControls.UICheckBox
    {
        public bool UseVisualStyleBackColor;
        public bool IsCheckedChanged { get; private set; }

        /// <summary>
        /// Starts with IsCheckedChanged false, so the first change reads true.
        /// </summary>
        public CheckBoxEx()
        {
            VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
            BackColor = Color.Transparent;
            ResetCheckedChanged();
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            // Flips on every change instead of being set to true. Checking and then unchecking
            // again reads false, so it tells whether the state differs from the last reset.
            IsCheckedChanged = !IsCheckedChanged;
        }

        /// <summary>
        /// Reestablece la propiedad que verifica el cambio en en control.
        /// </summary>
        public void ResetCheckedChanged()
        {
            IsCheckedChanged = false;
        }
    }

}
