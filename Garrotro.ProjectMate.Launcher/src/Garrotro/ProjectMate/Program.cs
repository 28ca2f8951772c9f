/*
 * Entry point that creates an ApplicationVerifier and runs its download-or-launch sequence,
 * showing any exception that escapes in a message box. A separate holder class carries overall and
 * per-part download progress values.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.ProjectMate
{
    /// <summary>
    /// Mutable progress holder whose maxima start at 100 and whose values start at 0.
    /// </summary>
    internal class DownloadProgressInfo
    {
        public int overalMaximum = 100;
        public int partMaximum = 100;
        public int overalValue = 0;
        public int partValue = 0;
        public string componentName = string.Empty;
        public string partName = string.Empty;
        public bool isCompleted = false;

        public DownloadProgressInfo()
        {
            this.overalMaximum = 100;
            this.partMaximum = 100;
            this.overalValue = 0;
            this.partValue = 0;
            this.componentName = string.Empty;
            this.partName = string.Empty;
            this.isCompleted = false;
        }
    }

    public sealed class Program
    {
        private Program()
        {
        }

        /// <summary>
        /// Windows Forms dialogs need a single-threaded apartment on the main thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.EnableVisualStyles();

                ApplicationVerifier verifier = new ApplicationVerifier();
                verifier.Start();
            }
            catch (ApplicationException ex)
            {
                // Cancel, stop execution.
                if (ex.Message == "canceled")
                {
                    return;
                }
                // Any other ApplicationException, including SharpZipLib exceptions that derive
                // from it, shows its full text and stack trace.
                MessageBox.Show(ex.ToString());
            }
            catch (Exception e)
            {
                // Any other exception type is reported the same way before Main returns.
                MessageBox.Show(e.ToString());
            }
        }
    }
}
