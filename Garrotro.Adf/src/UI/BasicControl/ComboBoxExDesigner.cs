using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa el diseñador para el control <see cref="ComboBoxEx"/>.
    /// </summary>
    internal class ComboBoxExDesigner : ControlDesigner
    {
        /// <summary>
        /// The post filter properties. hide or show visual propertis for this control
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties( properties );
            // ComboStyle is set through DropDownStyle, and MaxDropDownWidth is recomputed on every
            // resize. Both are hidden along with the look settings.
            properties.Remove("ComboStyle");
            properties.Remove("Office2007ColorScheme");
            properties.Remove("VisualStyle");
            properties.Remove("MaxDropDownWidth");
         }
    }
}
