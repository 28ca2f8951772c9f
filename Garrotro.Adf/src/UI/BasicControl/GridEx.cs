using Janus.Windows.GridEX;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Define el control GridEx del Adf.
    /// </summary>
    public class GridEx : Janus.Windows.GridEX.GridEX
    {

        /// <summary>
        /// Inicializa una nueva instancia de <see cref="GridEx"/>.
        /// </summary>
        public GridEx()
        {
            VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;

            // The tooltip belongs to components, so Dispose releases it with the grid.
            components = new Container();
            toolTip1 = new ToolTip(components);

            MouseMove += GridEx_MouseMove;
        }

        /// <summary>
        /// Libera todos los recursos que esta utilizando el componente.
        /// </summary>
        /// <param name="disposing">true para indicar liberar los recursos administrables y no administrables; false para indicar que solo libere los recursos no administrables.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();    
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles the MouseMove event of the this control.
        /// GridEx_s the mouse move.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.MouseEventArgs"/> instance containing the event data.</param>
        private void GridEx_MouseMove( object sender, MouseEventArgs e )
        {
			// Tooltips show only over column headers; moving anywhere else hides the current one.
			if ( HitTest( e.X, e.Y ) == GridArea.ColumnHeader )
            {
                string content;
                var column = ColumnFromPoint( e.X, e.Y );
                if ( RootTable.FilterCondition != null )
                {
                    // A column counts as filtered when it is the column of the root condition or
                    // of any of its direct sub-conditions.
                    if ( column == RootTable.FilterCondition.FilterCondition.Column || FindColumnInFilterConditions( column ) )
                    {
                        content = column.Caption + "\n" + string.Format( Garrotro.Adf.Properties.Resources.FilterApplied, "\n" );
                        // Clears the filtered column's own header tooltip so it does not show
                        // alongside this one.
                        column.HeaderToolTip = null;
                    }
                    else
                    {
                        content = column.Caption;
                    }
                }
                else
                {
                    content = column.Caption;
                }

                // Do not show flickering effect on Tooltip, check first the new content.
                if ( (string) toolTip1.Tag != content )
                {
                    // Tag holds the last text shown. It starts null, so the first header hover
                    // always sets the tooltip.
                    toolTip1.SetToolTip( this, content );
                    toolTip1.Tag = content;
                    toolTip1.Hide( this );
                }
            }
            else
            {
                toolTip1.Hide( this );
            }
        }

        /// <summary>
        /// Finds the column in filter conditions.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <returns></returns>
        bool FindColumnInFilterConditions( GridEXColumn c )
        {
            // Only the direct Conditions of the root condition are searched.
            return RootTable.FilterCondition.FilterCondition.Conditions.Cast<GridEXFilterCondition>().Any( condition => condition.Column == c );
        }


        /// <summary>
        /// Raises the <see cref="E:LayoutLoad"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:EventArgs"/> that contains the event data.</param>
        protected override void OnLayoutLoad( System.EventArgs e  )
        {
            // Loading a saved layout can replace the visual settings, so the dark style is set
            // again after the base call.
            base.OnLayoutLoad( e );
            VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            Office2007ColorScheme = Janus.Windows.GridEX.Office2007ColorScheme.Black;
        }

        /// <summary>
        /// Contenedor de componentes
        /// </summary>
        private IContainer components;
        /// <summary>
        /// ToolTip informacion extra de las columnas
        /// </summary>
        private ToolTip toolTip1;
    }
}
