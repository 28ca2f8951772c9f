/*
 * Entry point: starts the App framework with the command-line arguments and, when App.Context is
 * set, runs import, export and import again on one new MsProject, then shows a completion message
 * and saves the application settings.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.MspIntegration {
  static class Program {
    /// <summary>
    /// The main entry point for the application.
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      App.Start(args);
      if(App.Context != null) {
        MsProject project = new MsProject();

        Program.ProjectImport(project);
        Program.ProjectExport(project);
        Program.ProjectImport(project);
      }
      // The message box and the settings save run whether or not App.Context was set.
      MessageBox.Show("Import complete");
      App.Settings.SaveApplicationSettings();
    }

    private static void ProjectImport(MsProject project) {
    }

    private static void ProjectExport(MsProject project) {
    }
  }
}
