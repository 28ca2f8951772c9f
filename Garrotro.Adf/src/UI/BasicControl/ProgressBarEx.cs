namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa el control ProgressBarEx.
    /// </summary>
    public class ProgressBarEx : Janus.Windows.EditControls.UIProgressBar
    {
        /// <summary>
        /// Inicializa una nueva instancia de un valor <see cref="ProgressBarEx"/>.
        /// </summary>
        public ProgressBarEx()
        {
            // Uses the VS2005 style, unlike the Office2007 style of the other controls; the Black
            // scheme is still set.
            VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
        }
    }

}
