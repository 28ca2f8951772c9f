using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.WonderBar;
using Xunit;

namespace Garrotro.Tests.Start
{
	/// <summary>
	/// Starts of the main program (App.Start with the shipped Config/config.xml) against the SQL Server stand-in
	/// (PJM_SQL_SERVER, PJM_SQL_DATABASE, PJM_SQL_USER, PJM_SQL_PASSWORD, else 127.0.0.1, ProjectMate, pjm, pjm). Each
	/// start runs in an application domain of its own, as in a new process; the windows it opens are given to the test
	/// as they appear, and the test closes them.
	/// </summary>
	public class StartTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static string User
		{
			get { return Env("PJM_SQL_USER", "pjm"); }
		}

		/// <summary>Runs the scenario (a static method of this class taking the arguments) in a new application domain.</summary>
		static string[] Run(string scenario, string password)
		{
			string[] args = { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
				"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
				"-user", User, "-password", password, "-nosingleinstance", "-nopersistlayout" };
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Scenario runner = (Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName);
				return runner.Run(scenario, args);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Scenario : MarshalByRefObject
		{
			public string[] Run(string scenario, string[] args)
			{
				return (string[])typeof(StartTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
			}
		}

		/// <summary>The texts a window shows: its title and its controls'.</summary>
		static IEnumerable<string> Texts(Control control)
		{
			return new[] { control.Text }.Concat(control.Controls.Cast<Control>().SelectMany(Texts));
		}

		/// <summary>Runs App.Start, giving each window that opens to the handler once.</summary>
		static void Start(string[] args, Action<Form> handler)
		{
			HashSet<Form> seen = new HashSet<Form>();
			using (Timer timer = new Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && seen.Add(form))
							handler(form);
				};
				timer.Start();
				App.Start(args);
			}
		}

		static string[] StopAtActivation(string[] args)
		{
			List<string> seen = new List<string>();
			Start(args, form =>
			{
				seen.Add(form.GetType().Name);
				form.Close();
			});
			return seen.Concat(new[] { Garrotro.Adf.Security.User.Current.Name, (App.Context == null).ToString() }).ToArray();
		}

		[Fact]
		public void AUsersStartLogsInAndStopsAtActivation()
		{
			Assert.Equal(new[] { "ActivateProduct", User, "True" }, Run("StopAtActivation", Env("PJM_SQL_PASSWORD", "pjm")));
		}

		static string[] WrongPassword(string[] args)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			Start(args, form =>
			{
				seen.AddRange(form is ConnectDialog ? new[] { "ConnectDialog" } : Texts(form));
				form.Close();
			});
			return seen.Concat(new[] { (App.Context == null).ToString(), SR.GetString("SqlError18456") }).ToArray();
		}

		[Fact]
		public void AWrongPasswordIsRefused()
		{
			string[] seen = Run("WrongPassword", "wrong" + Guid.NewGuid().ToString("N"));
			Assert.Contains(seen.Last(), seen.Take(seen.Length - 2));
			Assert.Equal(new[] { "ConnectDialog", "True" }, seen.Skip(seen.Length - 3).Take(2));
		}

		/// <summary>Behind the licence check (set here), the main window: the action once it shows, then closing it.</summary>
		static string[] MainWindow(string[] args, Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			Start(args, form =>
			{
				if (form is MainFrame)
					seen.AddRange(action((MainFrame)form));
				else
					seen.AddRange(Texts(form));
				form.Close();
			});
			return seen.ToArray();
		}

		/// <summary>The navigator's button ProjectMate, selected.</summary>
		static WonderBarButton ProjectMate(MainFrame main)
		{
			WonderBar bar = (WonderBar)main.Navigator;
			bar.SelectedButton = bar.Controls.OfType<WonderBarButton>().First(b => b.Link.Text == "ProjectMate");
			return bar.SelectedButton;
		}

		static string[] MenusAndLinks(string[] args)
		{
			return MainWindow(args, main => new[] { App.Session.User.Name }.Concat(main.MainMenuStrip.Items.Cast<ToolStripItem>()
				.Select(i => i.Text.Replace("&", ""))).Concat(ProjectMate(main).Links.Select(l => l.Text)));
		}

		[Fact]
		public void LoginOpensTheMainWindowWithItsNavigatorAndMenus()
		{
			string[] seen = Run("MenusAndLinks", Env("PJM_SQL_PASSWORD", "pjm"));
			Assert.Equal(User, seen[0]);
			Assert.Subset(new HashSet<string>(seen), new HashSet<string> { "File", "Edit", "View", "Actions", "Tools", "Help", "Contacts", "Tasks",
				"Appointments", "Time entries", "Issues" });
		}

		static string[] Tasks(string[] args)
		{
			return MainWindow(args, main =>
			{
				WonderBarButton button = ProjectMate(main);
				button.SelectLink(button.Links.IndexOf(button.Links.First(l => l.Text == "Contacts")));
				button.SelectLink(button.Links.IndexOf(button.Links.First(l => l.Text == "Tasks")));
				Grid grid = (Grid)main.PresentationControl;
				return new[] { main.PresentationName }.Concat(grid.GetRows().Select(r => (string)((DataRowView)r.DataRow)["Subject"]));
			});
		}

		[Fact]
		public void ANavigatorLinkOpensItsPresentationListingTheDocuments()
		{
			string subject = "Task " + Guid.NewGuid().ToString("N");
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), User, Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand("INSERT INTO Task (EmployeeID, Subject) VALUES (adfGetCurrentEmployeeID(), @p0)", connection))
			{
				command.Parameters.AddWithValue("@p0", subject);
				connection.Open();
				command.ExecuteNonQuery();
			}
			string[] seen = Run("Tasks", Env("PJM_SQL_PASSWORD", "pjm"));
			Assert.True(seen[0] == "Tasks", string.Join(" | ", seen));
			Assert.Contains(subject, seen);
		}
	}
}
