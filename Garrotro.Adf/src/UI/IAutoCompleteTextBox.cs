using System;
using System.Windows.Forms;
using Janus.Windows.GridEX;

namespace Garrotro.Adf.UI
{
    /// <summary>
    /// Provides properties and events that Geographical and Operational Identification (GOI) 
    /// custom controls need to implement. These are used primarily by 
    /// Operational Identification form displaying control logic.
    /// </summary>
    public interface IAutoCompleteTextBox
    {
        /// <summary>
        /// Gets or sets the name of the component.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the text.
        /// </summary>
        string Text { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating the Auto-text mode.  Refer to MSDN for more information.
        /// </summary>
        System.Windows.Forms.AutoCompleteMode AutoCompleteMode { get; set; }

        /// <summary>
        /// Gets or sets a value indicating the source that will be used for auto-complete text.
        /// </summary>
        AutoCompleteSource AutoCompleteSource { get; set; }

        /// <summary>
        /// Sets the collection of AutoCompletioncustom Source on the control.
        /// </summary>
        AutoCompleteStringCollection AutoCompleteCustomSource { get; set; }

        /// <summary>
        /// Called after the control has been validated.
        /// This event handler is called when the control has been validated.
        /// </summary>
        event EventHandler Validated;

        /// <summary>
        /// Called when a key-press event occurs.
        /// </summary>
        event KeyPressEventHandler KeyPress;
    }
}
