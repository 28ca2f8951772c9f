using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Xunit;

namespace Garrotro.Tests.SuperTimer
{
	/// <summary>
	/// The timers (Garrotro.Adf.SuperTimer) in the main program started with the shipped Config/config.xml behind the licence check (set
	/// here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER...).
	/// Timers are made as the program makes them: by the CreateTimerAndStart command a document window forwards to the
	/// extension, or by the main window's commands.
	/// </summary>
	public class SuperTimerTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static object[] Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				using (SqlDataReader reader = command.ExecuteReader())
				{
					if (!reader.Read())
						return null;
					object[] row = new object[reader.FieldCount];
					reader.GetValues(row);
					return row;
				}
			}
		}

		static int NewProject()
		{
			string name = "Project " + Guid.NewGuid().ToString("N");
			return Convert.ToInt32(Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", name)[0]);
		}

		/// <summary>Runs the scenario (a static method of this class taking the values) in a new application domain.</summary>
		static string[] Run(string scenario, params string[] values)
		{
			AppDomain domain = AppDomain.CreateDomain(scenario, null, AppDomain.CurrentDomain.SetupInformation);
			try
			{
				Scenario runner = (Scenario)domain.CreateInstanceAndUnwrap(typeof(Scenario).Assembly.FullName, typeof(Scenario).FullName);
				return runner.Run(scenario, values);
			}
			finally
			{
				AppDomain.Unload(domain);
			}
		}

		public class Scenario : MarshalByRefObject
		{
			public string[] Run(string scenario, string[] values)
			{
				return (string[])typeof(SuperTimerTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>
		/// Starts the program and runs the action once its main window can be used, then closes the program; a message
		/// still open after two seconds (one the action does not answer, such as an error) is closed.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			Dictionary<Form, DateTime> shown = new Dictionary<Form, DateTime>();
			bool started = false;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			using (System.Windows.Forms.Timer messages = new System.Windows.Forms.Timer { Interval = 200 })
			{
				messages.Tick += delegate
				{
					foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.GetType().Name == "MessageBoxForm").ToList())
						if (!shown.ContainsKey(box))
							shown[box] = DateTime.Now;
						else if (DateTime.Now - shown[box] > TimeSpan.FromSeconds(2))
							box.Close();
				};
				timer.Tick += delegate
				{
					MainFrame main = Application.OpenForms.OfType<MainFrame>().FirstOrDefault(f => f.Visible);
					if (main != null && main.Enabled && !started)
					{
						started = true;
						try
						{
							seen.AddRange(action(main));
						}
						catch (Exception ex)
						{
							seen.Add(ex.ToString());
						}
						main.BeginInvoke(new MethodInvoker(main.Close));
					}
				};
				messages.Start();
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		static SuperTimerManager Manager
		{
			get { return (SuperTimerManager)App.ExtensionManager.GetExtension(typeof(SuperTimerManager)); }
		}

		/// <summary>Handles the next window of the type when it shows (a modal one, opened after this call).</summary>
		static void Answer(Func<Form, bool> match, Action<Form> handle)
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f));
				if (form != null)
				{
					timer.Dispose();
					handle(form);
				}
			};
			timer.Start();
		}

		/// <summary>Lets the program run for the time given.</summary>
		static void Wait(int milliseconds)
		{
			for (DateTime until = DateTime.Now.AddMilliseconds(milliseconds); DateTime.Now < until; Thread.Sleep(20))
				Application.DoEvents();
		}

		static IEnumerable<Control> All(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>What the project window does with its CreateTimerAndStart command: the project's timer, started at once.</summary>
		static Garrotro.Adf.UI.SuperTimer TimerOfProject(int project)
		{
			App.Settings.SuperTimerThreshold = 0;
			CommandEventArgs e = new CommandEventArgs(ApplicationCommandCollection.Instance[Commands.CreateTimerAndStartID]);
			e.Parameters["DocumentRecord"] = DocumentRecord.Load(20, project);
			App.ExtensionManager.GetExtension("Garrotro.Adf.UI.SuperTimerManager, Garrotro.Adf.SuperTimer").OnCommandExecuted(e);
			return Manager.Active;
		}

		static string[] TimerOfAProject(string[] values)
		{
			return Started(main =>
			{
				Garrotro.Adf.UI.SuperTimer timer = TimerOfProject(int.Parse(values[0]));
				Wait(2200);
				timer.Pause();
				TimeEntry entry = timer.Entries[0];
				string question = null;
				Answer(f => f.GetType().Name == "MessageBoxForm", box =>
				{
					question = Find<Label>(box, "labelText").Text;
					All(box).OfType<Button>().Single(b => b.DialogResult == DialogResult.No).PerformClick();
				});
				timer.Stop();
				return new[] { timer.State.ToString(), question, entry.Start.ToString("o"), entry.End.ToString("o"),
					Manager.Timers.Cast<Garrotro.Adf.UI.SuperTimer>().Contains(timer).ToString() };
			});
		}

		[Fact]
		public void ATimerOfAProjectPausedAndStoppedBecomesATimeEntry()
		{
			int project = NewProject();
			string[] seen = Run("TimerOfAProject", project.ToString());
			Assert.True(seen.Length == 5, string.Join("\n", seen));
			Assert.Equal(new[] { "Stopped", "The new time entry has been created and saved in the database. Do you want to open this time entry?" },
				seen.Take(2));
			Assert.Equal("False", seen[4]);
			DateTime start = DateTime.Parse(seen[2], null, System.Globalization.DateTimeStyles.RoundtripKind);
			DateTime end = DateTime.Parse(seen[3], null, System.Globalization.DateTimeStyles.RoundtripKind);
			object[] entry = Sql("SELECT StartTime, EndTime, ProjectID, FileAs, EmployeeID = adfGetCurrentEmployeeID() FROM TimeEntry WHERE DocumentClass = 20 AND DocumentID = @p0", project);
			Assert.Equal(start.AddTicks(-start.Ticks % TimeSpan.TicksPerSecond), entry[0]);
			Assert.Equal(end.AddTicks(-end.Ticks % TimeSpan.TicksPerSecond), entry[1]);
			Assert.InRange(((DateTime)entry[1] - (DateTime)entry[0]).TotalSeconds, 2, 3);
			Assert.Equal(project, entry[2]);
			Assert.Equal(Sql("SELECT Name FROM Project WHERE ID = @p0", project)[0], entry[3]);
			Assert.Equal(1L, Convert.ToInt64(entry[4]));
		}

		static string[] TimerAnsweredYes(string[] values)
		{
			return Started(main =>
			{
				Garrotro.Adf.UI.SuperTimer timer = TimerOfProject(int.Parse(values[0]));
				Wait(1200);
				Answer(f => f.GetType().Name == "MessageBoxForm", box => All(box).OfType<Button>().Single(b => b.DialogResult == DialogResult.Yes).PerformClick());
				timer.Stop();
				EditorControl card = Application.OpenForms.OfType<TabbedChildFrame>().SelectMany(All).OfType<EditorControl>().Single();
				return new[] { card.GetType().Name, card.DataSource.ID[0].ToString(), Find<Control>(card, "textFileAs").Text,
					Find<DropDownList>(card, "comboProject").Value.ToString() };
			});
		}

		[Fact]
		public void AnsweringYesOpensTheNewTimeEntry()
		{
			int project = NewProject();
			string[] seen = Run("TimerAnsweredYes", project.ToString());
			object[] entry = Sql("SELECT ID, FileAs FROM TimeEntry WHERE DocumentClass = 20 AND DocumentID = @p0", project);
			Assert.Equal(new[] { "TimeEntryControl", entry[0].ToString(), (string)entry[1], project.ToString() }, seen);
		}

		static string[] SaveATimer(string[] values)
		{
			return Started(main =>
			{
				main.ExecuteCommand("CreateTimerAndStart");
				Garrotro.Adf.UI.SuperTimer timer = Manager.Active;
				timer.FileAs = values[0];
				Wait(1200);
				timer.Pause();
				return new[] { timer.ID.ToString(), timer.Duration.Ticks.ToString() };
			});
		}

		static string[] ShowTimers(string[] values)
		{
			return Started(main =>
			{
				main.ExecuteCommand("UD.ShowTimers");
				SuperTimerWindow window = Application.OpenForms.OfType<SuperTimerWindow>().Single();
				Garrotro.Adf.UI.SuperTimer timer = Manager.Timers.Cast<Garrotro.Adf.UI.SuperTimer>().Single(t => t.ID == int.Parse(values[0]));
				string[] shown = All(window).Select(c => c.Text)
					.Concat(new[] { timer.FileAs, timer.State.ToString(), timer.Duration.Ticks.ToString() }).ToArray();
				timer.Delete();
				return shown;
			});
		}

		[Fact]
		public void TimersSavedAreLoadedAtTheNextStart()
		{
			string name = "Timer " + Guid.NewGuid().ToString("N");
			string[] saved = Run("SaveATimer", name);
			Assert.True(saved.Length == 2, string.Join("\n", saved));
			string[] shown = Run("ShowTimers", saved[0]);
			Assert.Contains(name, shown.Take(shown.Length - 3));
			Assert.Equal(new[] { name, "Paused" }, shown.Skip(shown.Length - 3).Take(2));
			Assert.InRange(long.Parse(saved[1]) - long.Parse(shown.Last()), -TimeSpan.TicksPerSecond, TimeSpan.TicksPerSecond);
		}

		static string[] EditATimer(string[] values)
		{
			return Started(main =>
			{
				main.ExecuteCommand("UD.ShowTimers");
				main.ExecuteCommand("CreateTimerAndStart");
				Garrotro.Adf.UI.SuperTimer timer = Manager.Active;
				timer.FileAs = values[2];
				SuperTimerWindow window = Application.OpenForms.OfType<SuperTimerWindow>().Single();
				Control button = All(window).Single(c => c.ContextMenu != null && c.Text == timer.Text);
				Answer(f => f is SuperTimerEditDialog, dialog =>
				{
					Find<DocumentReference>(dialog, "refProject").SelectedItem = DocumentRecord.Load(20, int.Parse(values[0]));
					All(dialog).OfType<CommentsControl>().Single().Text = values[1];
					((IButtonControl)Find<Control>(dialog, "buttonOK")).PerformClick();
				});
				button.ContextMenu.MenuItems[0].PerformClick();
				string[] edited = { timer.ID.ToString(), timer.DocumentRecord.ID.ToString(), timer.Comments,
					string.Join(",", Sql("SELECT DocumentClass, DocumentID, Comments FROM SuperTimer WHERE ID = @p0", timer.ID)) };
				timer.Delete();
				return edited;
			});
		}

		[Fact]
		public void TheEditDialogChangesATimersProjectAndComment()
		{
			int project = NewProject();
			string comment = "Comment " + Guid.NewGuid().ToString("N");
			string[] seen = Run("EditATimer", project.ToString(), comment, "Timer " + Guid.NewGuid().ToString("N"));
			Assert.True(seen.Length == 4, string.Join("\n", seen));
			Assert.Equal(new[] { project.ToString(), comment, "20," + project + "," + comment }, seen.Skip(1));
		}

		static string[] EditATimerOfAnInactiveType(string[] values)
		{
			return Started(main =>
			{
				main.ExecuteCommand("UD.ShowTimers");
				Garrotro.Adf.UI.SuperTimer timer = TimerOfProject(int.Parse(values[0]));
				timer.ActivityTypeID = int.Parse(values[1]);
				SuperTimerWindow window = Application.OpenForms.OfType<SuperTimerWindow>().Single();
				Control button = All(window).Single(c => c.ContextMenu != null && c.Text == timer.Text);
				Answer(f => f is SuperTimerEditDialog, dialog => ((IButtonControl)Find<Control>(dialog, "buttonOK")).PerformClick());
				button.ContextMenu.MenuItems[0].PerformClick();
				string[] edited = { timer.ActivityTypeID.ToString(), string.Join(",", Sql("SELECT ActivityTypeID FROM SuperTimer WHERE ID = @p0", timer.ID)) };
				timer.Delete();
				return edited;
			});
		}

		[Fact]
		public void TheEditDialogKeepsATimersActivityTypeNoLongerActiveInItsProject()
		{
			int project = NewProject();
			int type = Convert.ToInt32(Sql("INSERT INTO ActivityType (Name) VALUES (@p0); SELECT LAST_INSERT_ID()", "Type " + Guid.NewGuid().ToString("N"))[0]);
			Sql("INSERT INTO ProjectActivityType (ProjectID, ActivityTypeID, State) VALUES (@p0, @p1, 0)", project, type);
			string[] seen = Run("EditATimerOfAnInactiveType", project.ToString(), type.ToString());
			Assert.Equal(new[] { type.ToString(), type.ToString() }, seen);
		}
	}
}
