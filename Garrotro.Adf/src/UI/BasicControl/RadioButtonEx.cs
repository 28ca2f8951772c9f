using System.Windows.Forms;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa el control RadioButtonEx.
    /// </summary>
    public class RadioButtonEx : RadioButton
    {
        /// <summary>
        /// Inicializa una nueva instancia de <see cref="RadioButtonEx"/>.
        /// </summary>
        public RadioButtonEx()
        {
            // El constructor
        }
    }
}
