/*
 * Hooks custom steps into a .NET installer run. Before install, it reads the ActiveSync folder
 * from the registry, copies every file from a staging folder under the system directory into an
 * app subfolder there, and launches the app manager on three .ini files in turn. After install, it
 * deletes the staged files. Before uninstall, it empties and removes the app subfolder. Install
 * and uninstall both resolve that folder through GetAppInstallDirectory.
 */
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using Microsoft.Win32;
using System.Diagnostics;

namespace PjmSync.Smartphone
{
	/// <summary>
	/// RunInstaller(true) lets installer tools discover and run this class.
	/// </summary>
	[RunInstaller(true)]
	public class CustomInstaller : System.Configuration.Install.Installer
	{
		private System.ComponentModel.IContainer components;

		public CustomInstaller()
		{
			InitializeComponent();
			this.BeforeInstall += new InstallEventHandler(CustomInstaller_BeforeInstall);
			this.AfterInstall += new InstallEventHandler(CustomInstaller_AfterInstall);
			this.BeforeUninstall += new InstallEventHandler(CustomInstaller_BeforeUninstall);
		}

		#region Constants

		private const string CEAPPMGR_PATH = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CEAPPMGR.EXE";
		private const string ACTIVESYNC_INSTALL_PATH = @"SOFTWARE\Microsoft\Windows CE Services";

		private const string INSTALLED_DIR = "InstalledDir";
		private const string CEAPPMGR_EXE_FILE = "CEAPPMGR.EXE";
		private const string CEAPPMGR_INI_FILE = "PjmSync.Smartphone.Setup.ini";
		private const string CEAPPMGR_SQLCLIENT_INI_FILE = "SQLClient.Smartphone.ini";
		private const string CEAPPMGR_SQLCLIENT_ENU_INI_FILE = "SQLClientENU.Smartphone.ini";
		/// <summary>
		/// The leading backslash lets this be appended directly to the registry folder path,
		/// whereas Path.Combine would treat a rooted second part as the whole path.
		/// </summary>
		private const string APP_SUBDIR = @"\PjmSync Smartphone";

		#endregion

		/// <summary>
		/// Staging folder whose files are copied in BeforeInstall and deleted in AfterInstall.
		/// </summary>
		private string TEMP_PATH = System.Environment.SystemDirectory + @"\TEMP\Garrotro.ProjectMate.PjmSync";

		/// <summary>
		/// Appends the app subfolder to the InstalledDir value; a missing ActiveSync key throws,
		/// which stops the calling install or uninstall step.
		/// </summary>
		private string GetAppInstallDirectory()
		{
			RegistryKey activeSyncKey = Registry.LocalMachine.OpenSubKey(ACTIVESYNC_INSTALL_PATH);
			if (activeSyncKey == null)
			{
				throw new Exception("ActiveSync is not installed.");
			}
			string activeSyncBaseDir = (string) activeSyncKey.GetValue(INSTALLED_DIR);

			string appInstallDir = activeSyncBaseDir + APP_SUBDIR;
			activeSyncKey.Close();
			return appInstallDir;
		}

		private void CustomInstaller_BeforeInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			string appInstallDir = GetAppInstallDirectory();
			Directory.CreateDirectory(appInstallDir);

			string[] files = Directory.GetFiles(TEMP_PATH);
			foreach (string file in files)
			{
				// Overwrite is true so a reinstall replaces existing files.
				File.Copy(file, Path.Combine(appInstallDir, Path.GetFileName(file)), true);
			}

			// Point ceappmgr to the app directory.
			RegistryKey ceappmgrKey = Registry.LocalMachine.OpenSubKey(CEAPPMGR_PATH);
			// A null name reads the key's default value, the app manager executable path.
			string ceappmgrPath = (string) ceappmgrKey.GetValue(null);
			ceappmgrKey.Close();
			Process process;
			// Paths are quoted because the subfolder name has a space; both SQL client .ini files
			// run and finish before the app's own .ini, whose launch is not waited on.
			process = Process.Start(ceappmgrPath, "\"" + Path.Combine(appInstallDir, CEAPPMGR_SQLCLIENT_INI_FILE) + "\"");
			process.WaitForExit();
			process = Process.Start(ceappmgrPath, "\"" + Path.Combine(appInstallDir, CEAPPMGR_SQLCLIENT_ENU_INI_FILE) + "\"");
			process.WaitForExit();
			process = Process.Start(ceappmgrPath, "\"" + Path.Combine(appInstallDir, CEAPPMGR_INI_FILE) + "\"");
		}

		private void CustomInstaller_AfterInstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			// Clean up
			string[] files = Directory.GetFiles(TEMP_PATH);
			foreach (string file in files)
			{
				// Only top-level files go; the staging folder itself remains.
				File.Delete(file);
			}
		}

		private void CustomInstaller_BeforeUninstall(object sender, System.Configuration.Install.InstallEventArgs e)
		{
			string appInstallDir = GetAppInstallDirectory();
			string[] files = Directory.GetFiles(appInstallDir);
			foreach (string file in files)
			{
				File.Delete(file);
			}
			// Non-recursive delete, so any subfolder left inside makes it throw.
			Directory.Delete(appInstallDir);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
