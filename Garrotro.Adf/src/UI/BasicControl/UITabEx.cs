namespace Garrotro.Adf.UI.BasicControl
{
    /// <summary>
    /// Representa un UITabEx
    /// </summary>
    public class UITabEx : Janus.Windows.UI.Tab.UITab
    {
        /// <summary>
        /// Inicializa una nueva instancia de <see cref="UITabEx"/>.
        /// </summary>
        public UITabEx()
        {
            // Tabs use the ListView tab style with the Black scheme, not the Office 2007 style of
            // the other controls.
            VisualStyle = Janus.Windows.UI.Tab.TabVisualStyle.ListView;
            Office2007ColorScheme = Janus.Windows.UI.Office2007ColorScheme.Black;
        }
    }
}
