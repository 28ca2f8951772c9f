/*
 * Main menu that reports every key as unprocessed, so it never consumes shortcut keys itself.
 */
using System.Windows.Forms;

namespace Garrotro.Adf.CommandBars
{
    public class MainMenu : System.Windows.Forms.MainMenu
    {
        public MainMenu()
        {
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            return false;
        }
    }
}
