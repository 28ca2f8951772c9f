using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa el diseñador para el control <see cref="CheckBoxEx"/>.
    /// </summary>
    internal class CheckBoxExDesigner : ControlDesigner
    {
        /// <summary>
        /// The post filter properties. hide or show visual propertis for this control
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties( properties );
            // Hides the look settings from the Properties window. The names must match the
            // property names exactly, or nothing is removed.
            properties.Remove( "Office2007ColorScheme" );
            properties.Remove( "VisualStyle" );
        }
    }
}
