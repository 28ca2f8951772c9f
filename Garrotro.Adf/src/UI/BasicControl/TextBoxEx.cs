using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa un cuadro de textos del Adf.
    /// </summary>
    [Designer(typeof(TextBoxExDesigner))]
    public class TextBoxEx : Janus.Windows.GridEX.EditControls.EditBox, IAutoCompleteTextBox
    {
        /// <summary>
        /// Propiedad para seleccionar  el estilo del control
        /// </summary>
        [DefaultValue(StyledControls.GarrotroStyler.Style.Text)]
        public StyledControls.GarrotroStyler.Style GarrotroStyle { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="TextBoxEx"/> class.
        /// </summary>
        public TextBoxEx()
        {
            VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
            GarrotroStyle = StyledControls.GarrotroStyler.Style.Text;
            //Pruba para alinear el texto de las cajas
            TextBox.Top = 3;
            // Places the inner TextBox 3 pixels in from the top-left edge. OnSizeChanged keeps the
            // same margin on the other two sides.
            TextBox.Left = 3;
        }

        /// <summary>
        /// Obtiene la posición del punto en la caja de texto en una carácter específica.
        /// </summary>
        /// <param name="p">Posición a representar en relación al control.</param>
        /// <returns>Punto en la caja de textos en el caracter especificado.</returns>
        public Point GetPositionFromCharIndex(int p)
        {
            return new Point(0, 0);
        }

        /// <summary>
        /// Desplaza el texto dentro de de la caja hasta el último texto ingresado.
        /// </summary>
        public void ScrollToCaret()
        {
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Layout"/> event.
        /// </summary>
        /// <param name="e">A <see cref="T:System.Windows.Forms.LayoutEventArgs"/> that contains the event data.</param>
        protected override void OnLayout( LayoutEventArgs e )
        {
            base.OnLayout( e );
            // Restyles on every layout pass, overwriting style set elsewhere.
            StyledControls.GarrotroStyler.Apply( this, GarrotroStyle );
        }

        /// <summary>
        /// Raises the <see cref="E:SizeChanged"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:EventArgs"/> that contains the event data.</param>
		protected override void OnSizeChanged( EventArgs e )
        {
            base.OnSizeChanged( e );
            // Leaves a 3-pixel border on every side, so a 100 x 24 control gets a 94 x 18 inner
            // box at (3, 3).
            TextBox.Size = new Size( Width - 6, Height - 6 );
        }
        #region IAutoCompleteTextBox members

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string IAutoCompleteTextBox.Name
        {
            // These explicit interface members forward to the control's own members.
            // IAutoCompleteTextBox callers and direct callers therefore read and change the same
            // state.
            get
            {
                return Name;
            }
            set
            {
                Name = value;
            }
        }

        /// <summary>
        /// Gets or sets the auto complete mode.
        /// </summary>
        /// <value>One of the <see cref="T:System.Windows.Forms.AutoCompleteMode"/> values.</value>
		System.Windows.Forms.AutoCompleteMode IAutoCompleteTextBox.AutoCompleteMode
        {
            get
            {
                return AutoCompleteMode;
            }
            set
            {
                AutoCompleteMode = value;
            }
        }

        /// <summary>
        /// Gets or sets the auto complete source.
        /// </summary>
        /// <value>One of the <see cref="T:System.Windows.Forms.AutoCompleteSource"/> values.</value>
        AutoCompleteSource IAutoCompleteTextBox.AutoCompleteSource
        {
            get
            {
                return AutoCompleteSource;
            }
            set
            {
                AutoCompleteSource = value;
            }
        }

        /// <summary>
        /// Gets or sets the auto complete custom source.
        /// </summary>
        /// <value>A <see cref="T:System.Windows.Forms.AutoCompleteStringCollection"/> that contains strings for automatic completion.</value>
        AutoCompleteStringCollection IAutoCompleteTextBox.AutoCompleteCustomSource
        {
            get
            {
                return AutoCompleteCustomSource;
            }
            set
            {
                AutoCompleteCustomSource = value;
            }
        }

        /// <summary>
        /// Occurs when [validated].
        /// </summary>
        event EventHandler IAutoCompleteTextBox.Validated
        {
            add
            {
                Validated += value;
            }
            remove
            {
                Validated -= value;
            }
        }

        /// <summary>
        /// Occurs when [key press].
        /// </summary>
        event KeyPressEventHandler IAutoCompleteTextBox.KeyPress
        {
            add
            {
                KeyPress += value;
            }
            remove
            {
                KeyPress -= value;
            }
        }

        #endregion
    }
}
