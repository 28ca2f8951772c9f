using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.Win32;
using Xunit;

namespace Garrotro.Tests.PjmSync
{
	/// <summary>
	/// PjmSync.Smartphone.Setup's installer action under Mono's installutil, with the ActiveSync folder and the CEAPPMGR stand-in named in
	/// the registry. The program's files are taken from where the action looks (MONO_IOMAP=all maps its backslashes).
	/// </summary>
	[Collection("PjmSync")]
	public class SmartphoneSetupTests
	{
		const string ActiveSyncKey = @"SOFTWARE\Microsoft\Windows CE Services";
		const string CeAppMgrKey = @"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths\CEAPPMGR.EXE";
		static readonly string[] ProgramFiles = { "Garrotro.ProjectMate.PjmSync.exe", "Microsoft.WindowsMobile.PocketOutlook.dll", "Microsoft.WindowsMobile.Status.dll" };

		[Fact]
		public void InstallCopiesTheProgramAndHandsCeAppMgrItsIniFilesAndUninstallRemovesIt()
		{
			string bin = AppDomain.CurrentDomain.BaseDirectory;
			string root = Path.Combine(Path.GetTempPath(), "pjmsetup-" + Guid.NewGuid().ToString("N"));
			string activeSync = Path.Combine(root, "ActiveSync");
			string installed = Path.Combine(activeSync, "PjmSync Smartphone");
			string source = Environment.SystemDirectory + @"\TEMP\Garrotro.ProjectMate.PjmSync";
			string log = Path.Combine(root, "CEAPPMGR.log");
			Directory.CreateDirectory(activeSync);
			Directory.CreateDirectory(source);
			File.Copy(Path.Combine(bin, "CEAPPMGR.exe"), Path.Combine(root, "CEAPPMGR.exe"));
			File.Copy(Path.Combine(bin, "PjmSync.Smartphone.Setup.dll"), Path.Combine(root, "PjmSync.Smartphone.Setup.dll"));
			foreach (string file in ProgramFiles)
			{
				File.Copy(Path.Combine(bin, file), Path.Combine(source, file), true);
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(ActiveSyncKey))
			{
				key.SetValue("InstalledDir", activeSync);
			}
			using (RegistryKey key = Registry.LocalMachine.CreateSubKey(CeAppMgrKey))
			{
				key.SetValue(null, Path.Combine(root, "CEAPPMGR.exe"));
			}
			try
			{
				InstallUtil(root, "");

				Assert.Equal(ProgramFiles.OrderBy(f => f), Directory.GetFiles(installed).Select(Path.GetFileName).OrderBy(f => f));
				Assert.Empty(Directory.GetFiles(source));
				for (int i = 0; i < 100 && (!File.Exists(log) || File.ReadAllLines(log).Length < 3); i++)
				{
					Thread.Sleep(100);
				}
				Assert.Equal(new[] { "SQLClient.Smartphone.ini", "SQLClientENU.Smartphone.ini", "PjmSync.Smartphone.Setup.ini" }.Select(f => Path.Combine(installed, f)),
					File.ReadAllLines(log).Select(l => l.Replace('\\', '/')));

				InstallUtil(root, "/u ");

				Assert.False(Directory.Exists(installed));
			}
			finally
			{
				Registry.LocalMachine.DeleteSubKeyTree(ActiveSyncKey, false);
				Registry.LocalMachine.DeleteSubKeyTree(CeAppMgrKey, false);
				Directory.Delete(root, true);
				Directory.Delete(source, true);
			}
		}

		static void InstallUtil(string folder, string options)
		{
			ProcessStartInfo start = new ProcessStartInfo("mono", "/usr/lib/mono/4.5/installutil.exe " + options + "PjmSync.Smartphone.Setup.dll");
			start.WorkingDirectory = folder;
			start.UseShellExecute = false;
			using (Process process = Process.Start(start))
			{
				process.WaitForExit();
				Assert.Equal(0, process.ExitCode);
			}
		}
	}
}
