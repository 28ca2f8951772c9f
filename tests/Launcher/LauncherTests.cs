using System;
using System.CodeDom.Compiler;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using Garrotro.ProjectMate;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.CSharp;
using Xunit;

namespace Garrotro.Tests.Launcher
{
	/// <summary>The launcher (Garrotro.ProjectMate.Launcher) against the deployment server stand-in, started through the ClickOnce stand-in's activation.</summary>
	public class LauncherTests : IDisposable
	{
		const string Marker = "3209230940983290832490834209834209832";
		readonly string root = Path.Combine(Path.GetTempPath(), "launcher-" + Guid.NewGuid().ToString("N"));
		readonly string deployment;
		readonly string versions;
		readonly string installed;
		readonly HttpListener server;

		public LauncherTests()
		{
			deployment = Path.Combine(root, "deployment");
			versions = Path.Combine(root, "profile", "Local Settings", "Application Data", "ProjectMate");
			installed = Path.Combine(versions, "1.0.0.0");
			Environment.SetEnvironmentVariable("USERPROFILE", Path.Combine(root, "profile"));

			// The main program: a tiny exe that leaves "started" beside itself, with its .exe.config and Config folder.
			string program = Path.Combine(root, "program");
			Directory.CreateDirectory(Path.Combine(root, "config"));
			File.WriteAllText(Path.Combine(root, "config", "config.xml"), "<config />");
			CompilerParameters options = new CompilerParameters { GenerateExecutable = true, OutputAssembly = Path.Combine(program, "ProjectMate.exe") };
			Directory.CreateDirectory(program);
			Assert.Empty(new CSharpCodeProvider().CompileAssemblyFromSource(options,
				"class P { static void Main() { System.IO.File.WriteAllText(System.AppDomain.CurrentDomain.BaseDirectory + \"started\", \"\"); } }").Errors);
			File.WriteAllText(Path.Combine(program, "ProjectMate.exe.config"), "<configuration><parameters config=\"\" startupmaster=\"\" /></configuration>");

			string zips = Path.Combine(deployment, "Setup", "1.0.0.0");
			Directory.CreateDirectory(zips);
			new FastZip().CreateZip(Path.Combine(zips, "Client.zip"), program, true, null);
			new FastZip().CreateZip(Path.Combine(zips, "Config.zip"), Path.Combine(root, "config"), true, null);
			File.WriteAllText(Path.Combine(deployment, "Garrotro.Adf.Setup.xml"),
				"<setup applicationName=\"ProjectMate\" source=\"Setup\" destination=\"ProjectMate\" version=\"1.0.0.0\"><components>" +
				"<component name=\"ProjectMate\" source=\"Client.zip\" destination=\"Client\" />" +
				"<component name=\"Config\" source=\"Config.zip\" destination=\"Client/Config\" />" +
				"</components><startup><executeAssembly name=\"Client/ProjectMate.exe\" /></startup></setup>");

			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			server = DeploymentServer.Program.Start(deployment, port);
			ClickOnce.Program.Activate(string.Format("http://127.0.0.1:{0}/Garrotro.ProjectMate.Launcher.application", port));
		}

		public void Dispose()
		{
			server.Close();
			ClickOnce.Program.Activate(null);
			Environment.SetEnvironmentVariable("USERPROFILE", null);
			Directory.Delete(root, true);
		}

		// Answers the launcher's Abort/Retry/Ignore message box with Abort.
		static void AbortOnMessageBox()
		{
			Thread thread = new Thread(() =>
			{
				while (true)
				{
					Thread.Sleep(100);
					foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
					{
						Button abort = form.Controls.OfType<Button>().FirstOrDefault(b => b.Text.Contains("Abort"));
						if (abort != null)
						{
							form.Invoke((Action)abort.PerformClick);
							return;
						}
					}
				}
			});
			thread.IsBackground = true;
			thread.Start();
		}

		static bool Eventually(Func<bool> condition)
		{
			for (int i = 0; i < 300 && !condition(); i++)
				Thread.Sleep(100);
			return condition();
		}

		[Fact]
		public void FirstStartUnpacksTheComponentsWritesMarkerAndConfigRemovesOldVersionsAndStartsTheProgram()
		{
			Directory.CreateDirectory(Path.Combine(versions, "0.9.0.0"));

			new ApplicationVerifier().Start();

			string client = Path.Combine(installed, "Client");
			Assert.True(File.Exists(Path.Combine(installed, Marker)));
			Assert.Equal("<config />", File.ReadAllText(Path.Combine(client, "Config", "config.xml")));
			XmlDocument config = new XmlDocument();
			config.Load(Path.Combine(client, "ProjectMate.exe.config"));
			XmlElement parameters = (XmlElement)config.DocumentElement.SelectSingleNode("parameters");
			Assert.Equal(client + "\\Config\\config.xml", parameters.GetAttribute("config"));
			Assert.Equal(client + "\\Garrotro.Adf.StartupMaster.exe", parameters.GetAttribute("startupmaster"));
			Assert.True(Eventually(() => File.Exists(Path.Combine(client, "started"))));
			Assert.True(Eventually(() => !Directory.Exists(Path.Combine(versions, "0.9.0.0"))));
			Assert.True(Directory.Exists(installed));
		}

		[Fact]
		public void NewVersionWhoseNameSortsBeforeTheOldOneIsKeptAndTheOldOneRemoved()
		{
			Directory.Move(Path.Combine(deployment, "Setup", "1.0.0.0"), Path.Combine(deployment, "Setup", "10.0.0.0"));
			string setup = Path.Combine(deployment, "Garrotro.Adf.Setup.xml");
			File.WriteAllText(setup, File.ReadAllText(setup).Replace("version=\"1.0.0.0\"", "version=\"10.0.0.0\""));
			Directory.CreateDirectory(Path.Combine(versions, "9.0.0.0"));

			new ApplicationVerifier().Start();

			Assert.True(Eventually(() => File.Exists(Path.Combine(versions, "10.0.0.0", "Client", "started"))));
			Assert.True(Eventually(() => !Directory.Exists(Path.Combine(versions, "9.0.0.0"))));
			Assert.True(File.Exists(Path.Combine(versions, "10.0.0.0", Marker)));
		}

		[Fact]
		public void SecondStartFindsTheMarkerAndStartsWithoutDownloading()
		{
			new ApplicationVerifier().Start();
			string started = Path.Combine(installed, "Client", "started");
			Assert.True(Eventually(() => File.Exists(started)));
			File.Delete(started);
			Directory.Delete(Path.Combine(deployment, "Setup"), true);
			AbortOnMessageBox();

			new ApplicationVerifier().Start();

			Assert.True(Eventually(() => File.Exists(started)));
		}

		[Fact]
		public void ComponentThatFailsToDownloadLeavesNoMarkerAndStartsNothing()
		{
			File.Delete(Path.Combine(deployment, "Setup", "1.0.0.0", "Config.zip"));
			AbortOnMessageBox();

			new ApplicationVerifier().Start();

			Assert.False(File.Exists(Path.Combine(installed, Marker)));
			Thread.Sleep(1000);
			Assert.False(File.Exists(Path.Combine(installed, "Client", "started")));
		}
	}
}
