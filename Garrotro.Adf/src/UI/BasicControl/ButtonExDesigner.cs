using System.Collections;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa el diseñador para el control <see cref="ButtonEx"/>.
    /// </summary>
    internal class ButtonExDesigner : ControlDesigner
    {
        /// <summary>
        /// The post filter properties. hide or show visual propertis for this control
        /// </summary>
        /// <param name="properties">The properties.</param>
        protected override void PostFilterProperties(IDictionary properties)
        {
            base.PostFilterProperties( properties );
            // Hides these from the Properties window so the constructor's look stays.
            // Office2007ColorScheme is not removed here, so it stays editable on buttons.
            properties.Remove( "VisualStyle" );
            properties.Remove( "HighlightActiveButton" );
            properties.Remove( "UseCompatibleTextRendering" );
        }
    }

   
}
