using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Clase GroubBox del Adf.
    /// </summary>
    [Designer(typeof(GroupBoxExDesigner))]
    public class GroupBoxEx : Janus.Windows.EditControls.UIGroupBox
    {
        /// <summary>
        /// Inicializa una nueva instancia de <see cref="GroupBoxEx"/>.
        /// </summary>
        public GroupBoxEx()
        {
            // Group boxes take Janus PanelVisualStyle rather than UI.VisualStyle; the colour
            // scheme matches the other controls.
            VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
        }
    }

}
