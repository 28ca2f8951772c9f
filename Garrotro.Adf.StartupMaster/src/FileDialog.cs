/*
 * Static helpers that show Windows Forms open and save file dialogs with a given filter.
 */
using System.Windows.Forms;

namespace Garrotro.Adf.StartupMaster
{
    public class FileDialog
    {
        public static string DialogGetFileName(string filter)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // The dialog refuses names of files that do not exist.
            ofd.CheckFileExists = true;
            ofd.Multiselect = false;
            ofd.Filter = filter;

            if (ofd.ShowDialog() == DialogResult.OK) return ofd.FileName;

            // A cancelled dialog yields an empty string, not null.
            return "";
        }
        public static void DialogSaveTemplateFile(string filename, string filter)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = filter;
            sfd.ShowDialog();
        }
    }
}
