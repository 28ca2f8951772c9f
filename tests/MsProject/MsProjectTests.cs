using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Folder;
using Garrotro.ProjectMate.MspIntegration;
using Garrotro.ProjectMate.MspIntegration.Data;
using Xunit;

namespace Garrotro.Tests.MsProject
{
	/// <summary>
	/// The MS Project import, export, check-out and unlink (Garrotro.ProjectMate.MspIntegration with its Data and MsProvider assemblies and the MS Project stand-in) as the project
	/// card (Garrotro.ProjectMate.UI) runs them, on copies of stubs/MsProject/Sample.mpp: the main program started with the shipped
	/// Config/config.xml behind the licence check (set here), each start in an application domain of its own, against the
	/// SQL Server stand-in (PJM_SQL_SERVER...). The project card's MsUI runs with its progress window closed once it is
	/// done; the operations that need a file or folder dialog run their action as MsUI sets it up.
	/// </summary>
	public class MsProjectTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static string Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				return Convert.ToString(command.ExecuteScalar());
			}
		}

		static string[] Run(string scenario)
		{
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				return ((Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName)).Run(scenario);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Scenario : MarshalByRefObject
		{
			public string[] Run(string scenario)
			{
				return (string[])typeof(MsProjectTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
			}
		}

		/// <summary>
		/// Starts the program, runs the action once the main window shows and closes the program; a failure of the action
		/// and the texts of other windows that open come back in the result.
		/// </summary>
		static string[] Started(Func<IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form is MainFrame && form.Visible)
						{
							timer.Stop();
							try
							{
								seen.AddRange(action());
							}
							catch (Exception e)
							{
								seen.Add(e.ToString());
							}
							form.Close();
						}
						else if (form.Visible)
						{
							seen.Add(form.GetType().Name + ": " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
							form.Close();
						}
				};
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>A copy of the sample project file in a folder of its own.</summary>
		static string NewFile()
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "Office move.mpp");
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "MsProject", "Sample.mpp"), path);
			return path;
		}

		/// <summary>Runs the operation as MsUI sets it up, its progress shown in a progress window that is not shown.</summary>
		static Garrotro.ProjectMate.MspIntegration.MsProject Run(OperationMode mode, Action<Garrotro.ProjectMate.MspIntegration.MsProject> setup)
		{
			ProjectProvider.OperationMode = mode;
			MsSyncLogger.Instance.Clear();
			MsAction action = MsActionFactory.CreateInstance(mode);
			setup(action.Project);
			MsAction.ProgressView = new MsSyncView();
			action.Start();
			return action.Project;
		}

		/// <summary>MsUI.Start, its progress window closed once the operation is done.</summary>
		static void Start(MsUI ui, bool checkIn)
		{
			using (Timer timer = new Timer { Interval = 100 })
			{
				timer.Tick += delegate
				{
					foreach (MsSyncView view in Application.OpenForms.OfType<MsSyncView>().ToList())
					{
						Control close = view.Controls.Find("buttonClose", true)[0];
						if (close.Enabled)
							((IButtonControl)close).PerformClick();
					}
				};
				timer.Start();
				ui.Start(checkIn);
			}
		}

		/// <summary>The project's file as the folder store keeps it.</summary>
		static XDocument StoredFile(int projectId)
		{
			string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".mpp");
			GarbageCollection.ReadFile(App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(
				int.Parse(Sql("SELECT DocumentItemID FROM MsProject WHERE ProjectID = @p0", projectId))), path);
			return XDocument.Load(path);
		}

		static string Log()
		{
			return string.Format("{0} errors, {1} warnings: {2}", MsSyncLogger.Instance.ErrorCount, MsSyncLogger.Instance.WarningCount,
				string.Join(" | ", MsSyncLogger.Instance.Records.Select(r => r.Text)));
		}

		static string[] Import()
		{
			return Started(() =>
			{
				// as the Import link of the projects' window (ProjectExtension) starts it
				ProjectProvider.Version = DocumentVersion.Project2007;
				string file = NewFile();
				var project = Run(OperationMode.Import, p => p.FullName = file);
				int id = project.ProjectId.Value;
				List<string> seen = new List<string> { Log(),
					Sql("SELECT GROUP_CONCAT(Subject ORDER BY Subject) FROM Task WHERE ProjectID = @p0 AND FromMsProject", id),
					Sql("SELECT GROUP_CONCAT(CONCAT(t.Subject, ' ', c.FileAs, ' ', a.Work) ORDER BY t.Subject) FROM TaskAssignment a JOIN Task t ON t.ID = a.TaskID " +
						"JOIN Assignment m ON m.ID = a.AssignmentID JOIN Contact c ON c.ID = m.EmployeeID WHERE t.ProjectID = @p0", id),
					Sql("SELECT SUM(b.Planned) FROM BusyEntry b JOIN Task t ON t.ID = b.TaskID WHERE t.ProjectID = @p0", id),
					XDocument.Load(file).Root.Elements("property").Single(p => (string)p.Attribute("name") == "ProjectID").Attribute("value").Value == id.ToString() ? "linked" : "not linked" };
				// the task Pack and the company Movers Ltd taken out of the file, which comes back in (ProjectSync check-in)
				XDocument x = XDocument.Load(file);
				x.Root.Elements("task").Single(t => (string)t.Attribute("name") == "Pack").Remove();
				x.Root.Elements("resource").Single(t => (string)t.Attribute("name") == "Movers Ltd").Remove();
				x.Save(file);
				Run(OperationMode.Import, p => { p.FullName = file; p.ProjectId = id; p.DatabaseGuid = project.DatabaseGuid; });
				seen.Add(Log());
				seen.Add(Sql("SELECT GROUP_CONCAT(Subject ORDER BY Subject) FROM Task WHERE ProjectID = @p0", id));
				seen.Add(Sql("SELECT GROUP_CONCAT(r.Name) FROM MsResource r JOIN MsProject m ON m.ID = r.MsProjectID WHERE m.ProjectID = @p0", id));
				return seen;
			});
		}

		[Fact]
		public void ImportingAFileCreatesItsTasksResourcesAndAssignmentsAndRemovesThoseNoLongerInIt()
		{
			string[] seen = Run("Import");
			Assert.Equal(new[] {
				"0 errors, 2 warnings: The resource \"Boxes\" is not a work resource; it was not imported. | " +
					"The resource \"Movers Ltd\" of the task \"Pack\" is no employee of ProjectMate; the task was not assigned to it.",
				"Move,Pack,Plan the move", "Move ProjectMate Administrator 600,Plan the move ProjectMate Administrator 960", "1560", "linked",
				"0 errors, 1 warnings: The resource \"Boxes\" is not a work resource; it was not imported.",
				"Move,Plan the move", "ProjectMate Administrator" }, seen);
		}

		static string[] Export()
		{
			return Started(() =>
			{
				ProjectProvider.Version = DocumentVersion.Project2007;
				var project = Run(OperationMode.Import, p => p.FullName = NewFile());
				int id = project.ProjectId.Value;
				// ProjectMate's work: the first day of Plan the move committed, Move done
				Sql("UPDATE BusyEntry b JOIN Task t ON t.ID = b.TaskID SET b.Committed = 1 WHERE t.ProjectID = @p0 AND t.Subject = 'Plan the move' AND b.Date = '2025-03-03'", id);
				Sql("UPDATE Task SET Complete = 1 WHERE ProjectID = @p0 AND Subject = 'Move'", id);
				// as the project card's Synchronize (ProjectSync.MsProjectSync) runs it on a file not checked out
				MsUI ui = new MsUI();
				ui.ProjectId = id;
				ui.ProjectName = project.Name;
				ui.DatabaseGuid = project.DatabaseGuid;
				ProjectProvider.NotifyProjectError += ui.provider_RootErrorHandling;
				ProjectProvider.NotifyVersionError += ui.provider_VersionErrorHandling;
				ProjectProvider.OperationMode = OperationMode.Synchronization;
				if (ui.OpenFileDialog(false))
					Start(ui, false);
				XElement file = StoredFile(id).Root;
				XElement plan = file.Elements("task").Single(t => (string)t.Attribute("name") == "Plan the move");
				return new[] { Log(), (string)plan.Element("assignment").Attribute("actualWork"),
					(string)file.Elements("task").Single(t => (string)t.Attribute("name") == "Move").Attribute("percentComplete"),
					(string)plan.Attribute("percentComplete") };
			});
		}

		[Fact]
		public void ExportingWritesProjectMatesWorkBackToTheFile()
		{
			Assert.Equal(new[] { "0 errors, 0 warnings: ", "480", "100", "50" }, Run("Export"));
		}

		static string[] CheckOut()
		{
			return Started(() =>
			{
				// a project whose file is kept in the Project 2003 format (FileVersion 11.0)
				ProjectProvider.Version = DocumentVersion.Project2003;
				var project = Run(OperationMode.Import, p => p.FullName = NewFile());
				int id = project.ProjectId.Value;
				string folder = Path.GetDirectoryName(NewFile());
				MsUI ui = new MsUI();
				ProjectProvider.NotifyVersionError += ui.provider_VersionErrorHandling;
				var checkedOut = Run(OperationMode.CheckOut, p => { p.ProjectId = id; p.DatabaseGuid = project.DatabaseGuid; p.FolderName = folder; });
				string state = "SELECT CONCAT_WS(' ', i.State, t.Name, m.FileVersion) FROM MsProject m JOIN DocumentItem i ON i.ID = m.DocumentItemID " +
					"LEFT JOIN Trustee t ON t.ID = i.CheckedOutBy WHERE m.ProjectID = @p0";
				string[] seen = { Log(), Path.GetDirectoryName(Path.GetDirectoryName(checkedOut.FullName)) == folder ? "in the folder" : checkedOut.FullName,
					(string)XDocument.Load(checkedOut.FullName).Root.Attribute("version"), Sql(state, id) };
				// the check-in (ProjectSync.CheckInProject) of the checked-out file
				Run(OperationMode.Import, p => { p.FullName = checkedOut.FullName; p.ProjectId = id; p.DatabaseGuid = project.DatabaseGuid; });
				return seen.Concat(new[] { Log(), Sql(state, id) });
			});
		}

		[Fact]
		public void CheckOutLocksTheDocumentAndRecordsTheFileVersion()
		{
			Assert.Equal(new[] { "0 errors, 0 warnings: ", "in the folder", "11.0", "3 pjm 11.0",
				"0 errors, 2 warnings: The resource \"Boxes\" is not a work resource; it was not imported. | " +
					"The resource \"Movers Ltd\" of the task \"Pack\" is no employee of ProjectMate; the task was not assigned to it.",
				"2 11.0" }, Run("CheckOut"));
		}

		static string[] Unlink()
		{
			return Started(() =>
			{
				ProjectProvider.Version = DocumentVersion.Project2007;
				int id = Run(OperationMode.Import, p => p.FullName = NewFile()).ProjectId.Value;
				// the project card's Unlink (ProjectSync.MsUnlinkProject)
				MsProjectData.UnlinkProject(id);
				return new[] { Sql("SELECT COUNT(*) FROM MsProject WHERE ProjectID = @p0", id),
					Sql("SELECT GROUP_CONCAT(CONCAT(Subject, ' ', FromMsProject) ORDER BY Subject) FROM Task WHERE ProjectID = @p0", id) };
			});
		}

		[Fact]
		public void UnlinkRemovesTheLink()
		{
			Assert.Equal(new[] { "0", "Move 0,Pack 0,Plan the move 0" }, Run("Unlink"));
		}

		static string[] LogWindow()
		{
			return Started(() =>
			{
				ProjectProvider.Version = DocumentVersion.Project2007;
				var project = Run(OperationMode.Import, p => p.FullName = NewFile());
				// the project card's Synchronize with the project's version in the Project 2003 format: the kept file is not
				MsUI ui = new MsUI();
				ui.ProjectId = project.ProjectId;
				ui.ProjectName = "Office move";
				ui.DatabaseGuid = project.DatabaseGuid;
				ProjectProvider.NotifyVersionError += ui.provider_VersionErrorHandling;
				ProjectProvider.Version = DocumentVersion.Project2003;
				ProjectProvider.OperationMode = OperationMode.Synchronization;
				Start(ui, false);
				List<string> seen = new List<string> { Log() };
				using (MsSyncLoggerWindow window = new MsSyncLoggerWindow(MsSyncLogger.Instance.Records))
				{
					window.Show();
					Janus.Windows.GridEX.GridEX grid = (Janus.Windows.GridEX.GridEX)window.Controls.Find("gridEXLogger", true)[0];
					seen.Add(grid.RowCount + " " + grid.GetRow(0).Cells["Text"].Text);
					window.Close();
				}
				using (MsSyncErrorInfo info = new MsSyncErrorInfo((LogError)MsSyncLogger.Instance.Records[0]))
					seen.AddRange(new[] { "textPayment", "textError", "textDetails" }.Select(n => info.Controls.Find(n, true)[0].Text));
				return seen;
			});
		}

		[Fact]
		public void TheLogWindowListsAnErrorWithItsDetails()
		{
			string[] seen = Run("LogWindow");
			string error = "The file is saved in another MS Project format than the project's. ";
			Assert.Equal(new[] { "1 errors, 0 warnings: " + error, "1 " + error, "Office move", error }, seen.Take(4));
			Assert.StartsWith("System.InvalidOperationException: The file is saved in another MS Project format", seen[4]);
			Assert.Contains("BreakExeption", seen[4]);
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static string[] ImportLink()
		{
			return Started(() =>
			{
				MainFrame main = Application.OpenForms.OfType<MainFrame>().First();
				Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
				for (int i = 0; !bar.SelectedButton.Links.Any(l => l.Text == "Projects"); i++)
					bar.SelectedIndex = i;
				bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Projects")));
				main.UpdateUI();
				LinkLabel link = (LinkLabel)main.Controls.Find("linkImport", true)[0];
				string file = NewFile();
				using (Timer timer = new Timer { Interval = 100 })
				{
					// The file dialog takes the file; the progress window is closed once the import is done.
					timer.Tick += delegate
					{
						foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "DialogForm").ToList())
						{
							All(dialog).OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*.")).Text = file;
							All(dialog).OfType<Button>().First(b => b.Text == "Open").PerformClick();
						}
						foreach (MsSyncView view in Application.OpenForms.OfType<MsSyncView>().ToList())
						{
							Control close = view.Controls.Find("buttonClose", true)[0];
							if (close.Enabled)
								((IButtonControl)close).PerformClick();
						}
					};
					timer.Start();
					link.GetType().GetMethod("OnLinkClicked", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
				}
				return new[] { "enabled " + link.Enabled, Sql("SELECT COUNT(*) FROM MsProject WHERE FullName = @p0", file) };
			});
		}

		[Fact]
		public void TheProjectsListsImportLinkImportsAFile()
		{
			Assert.Equal(new[] { "enabled True", "1" }, Run("ImportLink"));
		}
	}
}
