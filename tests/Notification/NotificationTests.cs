using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.Notification;
using Garrotro.ProjectMate.Notification.Reminder;
using Xunit;

namespace Garrotro.Tests.Notification
{
	/// <summary>
	/// The notification jobs (Garrotro.ProjectMate.Notification) in the main program started with the shipped Config/config.xml behind the licence check
	/// (set here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER...). The
	/// scenario runs once the main window shows; the agent polls every 300 ms instead of every minute. Each test has its
	/// own project, with an issue whose changes the scenario's rule subscribes to.
	/// </summary>
	public class NotificationTests
	{
		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		static object Sql(string text, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(string.Format("Data Source={0};Initial Catalog={1};User Id={2};Password={3}",
				Env("PJM_SQL_SERVER", "127.0.0.1"), Env("PJM_SQL_DATABASE", "ProjectMate"), Env("PJM_SQL_USER", "pjm"), Env("PJM_SQL_PASSWORD", "pjm"))))
			using (SqlCommand command = new SqlCommand(text, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		/// <summary>A new project with an issue: their IDs and the project's name.</summary>
		static string[] ProjectWithIssue()
		{
			string name = "Project " + Guid.NewGuid().ToString("N");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", name);
			object issue = Sql("INSERT INTO Issue (Number, ProjectID, Subject) VALUES ('N1', @p0, 'Issue'); SELECT LAST_INSERT_ID()", project);
			return new[] { project.ToString(), issue.ToString(), name };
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
				return (string[])typeof(NotificationTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>
		/// Starts the program and runs the action on its main window, then closes it; the texts of the framework's message
		/// windows that open meanwhile are added to the result, and those windows closed.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && !form.GetType().Namespace.StartsWith("Garrotro.ProjectMate") && handled.Add(form))
						{
							if (form is MainFrame)
							{
								NotificationAgentExtension agent = Agent;
								((System.Windows.Forms.Timer)typeof(NotificationAgentExtension).GetField("timer", BindingFlags.NonPublic | BindingFlags.Instance)
									.GetValue(agent)).Interval = 300;
								seen.InsertRange(0, action((MainFrame)form));
							}
							else
								seen.Add(form.GetType().Name + ": " + string.Join(" ", All(form).Select(c => c.Text)));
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

		static NotificationAgentExtension Agent
		{
			get { return (NotificationAgentExtension)App.ExtensionManager.GetExtension(typeof(NotificationAgentExtension)); }
		}

		/// <summary>Handles the next window of the type when it shows (a modal one, opened after this call).</summary>
		static void Answer<T>(Action<T> handle) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
			timer.Tick += delegate
			{
				T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
				if (form != null)
				{
					timer.Dispose();
					handle(form);
				}
			};
			timer.Start();
		}

		/// <summary>Lets the program run (the agent's polls among it) until the condition holds, 30 s at most.</summary>
		static bool WaitFor(Func<bool> condition)
		{
			for (DateTime until = DateTime.Now.AddSeconds(30); !condition() && DateTime.Now < until; Thread.Sleep(20))
				Application.DoEvents();
			return condition();
		}

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		static void Check(Control parent, string list, string item)
		{
			CheckedListBox box = Find<CheckedListBox>(parent, list);
			box.SetItemChecked(box.Items.Cast<object>().ToList().FindIndex(i => box.GetItemText(i) == item), true);
		}

		static void Click(Control parent, string button)
		{
			Find<ButtonEx>(parent, button).PerformClick();
		}

		/// <summary>Clicks the event's row.</summary>
		static void Select(GridRules grid, NotificationEvent e)
		{
			grid.Row = -1;
			grid.Row = Array.FindIndex(grid.GetRows(), r => r.DataRow == e);
		}

		/// <summary>The event of the issue once the agent has it (after the issue is changed, for a subscription event).</summary>
		static NotificationEvent EventOf(int issue, NotificationEventType type)
		{
			if (type == NotificationEventType.SubscriptionEvent)
				Sql("UPDATE Issue SET Subject = @p0 WHERE ID = @p1", "Changed " + Guid.NewGuid().ToString("N"), issue);
			Func<NotificationEvent> find = () => Agent.Events.FirstOrDefault(e => e.Type == type && e.Document.DocumentClass == 5 && e.Document.ID == issue);
			WaitFor(() => find() != null);
			return find();
		}

		/// <summary>A rule of changed issues of the project with the desktop way, saved as the rules dialog saves it.</summary>
		static void Subscribe(int project)
		{
			NotificationDataSource source = new NotificationDataSource();
			source.LoadEmployeeRules();
			Rule rule = new Rule("Rule " + project);
			rule.Notifications.Add(source.EmployeeNotifications[new NotificationKey(4)]);
			rule.Documents.Add(source.EmployeeDocuments[new DocumentKey((short)20, project)]);
			rule.DesktopState = RuleNotificationWayState.Immediate;
			source.Rules.Add(rule);
			source.SaveEmployeeRules();
		}

		static string[] RuleMadeInTheWizard(string[] values)
		{
			return Started(main =>
			{
				Answer<NotificationRules>(rules =>
				{
					Answer<WizardBase>(wizard =>
					{
						Check(wizard, "listNotifications", "Изменение инцидента");
						Click(wizard, "buttonNext");
						Check(wizard, "listDocuments", values[2]);
						Click(wizard, "buttonNext");
						Find<CheckBox>(wizard, "checkDesktop").Checked = true;
						Click(wizard, "buttonFinish");
					});
					rules.Controls.OfType<NotificationRuleToolBar>().Single().Buttons[0].PerformClick();
					Click(rules, "buttonOK");
				});
				main.ExecuteCommand("Pjm5.ShowNotificationRules");
				NotificationEvent changed = EventOf(int.Parse(values[1]), NotificationEventType.SubscriptionEvent);
				main.ExecuteCommand("Pjm5.ShowNotificationEvents");
				NotificationEvents window = Application.OpenForms.OfType<NotificationEvents>().Single();
				return new[] { changed.Text, Sql("SELECT DocumentFileAs FROM SubscriptionEvent WHERE ID = @p0", changed.ID).ToString(),
					window.Visible.ToString(), Find<GridRules>(window, "gridRules1").GetRows().Any(r => r.DataRow == changed).ToString() };
			});
		}

		[Fact]
		public void ARuleMadeInTheWizardMakesAnEventOfAChangedDocumentThatTheAgentShows()
		{
			string[] seen = Run("RuleMadeInTheWizard", ProjectWithIssue());
			Assert.Equal(new[] { "Изменение инцидента \"" + seen[1] + "\"", seen[1], "True", "True" }, seen);
		}

		static string[] DismissAndSnooze(string[] values)
		{
			return Started(main =>
			{
				int issue = int.Parse(values[1]);
				Subscribe(int.Parse(values[0]));
				NotificationEvent changed = EventOf(issue, NotificationEventType.SubscriptionEvent);
				main.ExecuteCommand("Pjm5.ShowNotificationEvents");
				NotificationEvents window = Application.OpenForms.OfType<NotificationEvents>().Single();
				GridRules grid = Find<GridRules>(window, "gridRules1");
				Select(grid, changed);
				Click(window, "buttonDismiss");
				Sql("INSERT INTO Reminder (UserID, DocumentClass, DocumentID, Subtype, EventTime, State, NextInterval, OriginalInterval, Created) " +
					"VALUES (adfGetCurrentUserID(), 5, @p0, 'ID', NOW() + INTERVAL 30 MINUTE, 1, 60, 60, NOW())", issue);
				NotificationEvent reminder = EventOf(issue, NotificationEventType.ReminderEvent);
				WaitFor(() => window.Visible);
				Select(grid, reminder);
				Click(window, "buttonSnooze");
				DateTime polled = DateTime.Now.AddSeconds(1);
				WaitFor(() => DateTime.Now > polled);
				return new[] { Sql("SELECT Dismissed FROM SubscriptionEvent WHERE ID = @p0", changed.ID).ToString(),
					Sql("SELECT NextInterval FROM Reminder WHERE ID = @p0", reminder.ID).ToString(),
					Agent.Events.Any(e => e.Document.DocumentClass == 5 && e.Document.ID == issue).ToString() };
			});
		}

		[Fact]
		public void DismissAndSnoozeChangeTheEventsState()
		{
			string[] values = ProjectWithIssue(), seen = Run("DismissAndSnooze", values);
			// The snoozed reminder falls due again in 25 minutes: it must not pop up in the tests that follow.
			Sql("DELETE FROM Reminder WHERE DocumentClass = 5 AND DocumentID = @p0", values[1]);
			Assert.Equal(new[] { "True", "5", "False" }, seen);
		}

		static string[] EditedTemplate(string[] values)
		{
			return Started(main =>
			{
				Answer<NotificationTemplates>(templates =>
				{
					Find<ComboBoxEx>(templates, "comboDocument").SelectedValue = (short)5;
					Find<ListBox>(templates, "listSubscription").SelectedValue = 4;
					Find<ComboBoxEx>(templates, "comboNotificationWay").SelectedIndex = 0;
					Control theme = Find<Control>(templates, "textOrdinaryTheme");
					theme.Text = "Проверка <Название>!";
					theme.DataBindings[0].WriteValue();
					Click(templates, "buttonOk");
				});
				new NotificationTemplates(int.Parse(values[0])).ShowDialog();
				Subscribe(int.Parse(values[0]));
				NotificationEvent changed = EventOf(int.Parse(values[1]), NotificationEventType.SubscriptionEvent);
				return new[] { changed.Text, changed.DocumentFileAs };
			});
		}

		[Fact]
		public void AnEditedTemplateMakesTheTextOfTheNextNotification()
		{
			string[] seen = Run("EditedTemplate", ProjectWithIssue());
			Assert.Equal(new[] { "Проверка " + seen[1] + "!", seen[1] }, seen);
		}

		[Fact]
		public void OnlyEnabledRulesOfTheChangedDocumentsProjectRaiseEvents()
		{
			string[] enabled = ProjectWithIssue(), disabled = ProjectWithIssue(), other = ProjectWithIssue();
			Sql("CALL pjm5SubscriptionRuleUpdate(NULL, @p0)", string.Format("<pjm5SubscriptionRuleUpdate>{0}{1}</pjm5SubscriptionRuleUpdate>",
				"<SubscriptionRule State=\"1\" Name=\"On\"><Subscription Type=\"4\" /><Document Class=\"20\" ID=\"" + enabled[0] + "\" /><NotificationWay ID=\"1\" /></SubscriptionRule>",
				"<SubscriptionRule State=\"0\" Name=\"Off\"><Subscription Type=\"4\" /><Document Class=\"20\" ID=\"" + disabled[0] + "\" /><NotificationWay ID=\"1\" /></SubscriptionRule>"));
			Sql("UPDATE Issue SET Subject = 'Changed' WHERE ID IN (@p0, @p1, @p2)", enabled[1], disabled[1], other[1]);
			Assert.Equal(enabled[1], Sql("SELECT GROUP_CONCAT(DocumentID) FROM SubscriptionEvent WHERE DocumentClass = 5 AND DocumentID IN (@p0, @p1, @p2)",
				enabled[1], disabled[1], other[1]).ToString());
		}

		static string[] SavedReminderDefaults(string[] values)
		{
			return Started(main =>
			{
				Answer<ReminderSettingsForm>(form =>
				{
					ReminderControl issue = All(form).OfType<ReminderControl>().Single(c => c.Subtype == "ID");
					issue.State = false;
					issue.Interval = 45;
					Click(form, "buttonOK");
				});
				main.ExecuteCommand("Pjm5.ShowReminderSettings");
				ReminderSettingService service = new ReminderSettingService();
				service.RowFilter = "[Class]=5 AND [Subtype]='ID'";
				return new[] { service["InitialState"].ToString(), service["InitialInterval"].ToString() };
			});
		}

		static IEnumerable<Control> All(Control parent)
		{
			return parent.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));
		}

		[Fact]
		public void SavedReminderDefaultsAreWhatTheServiceReturns()
		{
			Assert.Equal(new[] { "0", "45" }, Run("SavedReminderDefaults"));
		}

		/// <summary>The task of the Tasks list with the subject, opened.</summary>
		static TabbedChildFrame OpenedTask(MainFrame main, string subject)
		{
			Garrotro.Adf.UI.WonderBar.WonderBar bar = (Garrotro.Adf.UI.WonderBar.WonderBar)main.Navigator;
			bar.SelectedButton = bar.Controls.OfType<Garrotro.Adf.UI.WonderBar.WonderBarButton>().First(b => b.Link.Text == "ProjectMate");
			bar.SelectedButton.SelectLink(bar.SelectedButton.Links.IndexOf(bar.SelectedButton.Links.First(l => l.Text == "Tasks")));
			Grid grid = (Grid)main.PresentationControl;
			grid.Row = grid.GetRows().ToList().FindIndex(r => ((System.Data.DataRowView)r.DataRow)["Subject"].ToString() == subject);
			main.UpdateUI();
			main.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.OpenID);
			return Application.OpenForms.OfType<TabbedChildFrame>().Last();
		}

		/// <summary>A task of the Tasks list opened, its reminder ticked for a minute ago, Save and Close; then the agent's reminder.</summary>
		static string[] TaskReminder(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = OpenedTask(main, values[1]);
				Find<CheckBox>(frame, "checkReminder").Checked = true;
				Find<Garrotro.Adf.UI.Calendar>(frame, "calendarDueTime").Value = DateTime.Now.AddMinutes(-1);
				frame.UpdateUI();
				frame.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveAndCloseID);
				Func<NotificationEvent> find = () => Agent.Events.FirstOrDefault(e => e.Type == NotificationEventType.ReminderEvent
					&& e.Document.DocumentClass == 2 && e.Document.ID == int.Parse(values[0]));
				WaitFor(() => find() != null && Application.OpenForms.OfType<NotificationEvents>().Any(f => f.Visible));
				string[] seen = { "closed " + frame.IsDisposed, find() == null ? "no reminder" : find().Text };
				NotificationEvents window = Application.OpenForms.OfType<NotificationEvents>().Single();
				Select(Find<GridRules>(window, "gridRules1"), find());
				Click(window, "buttonDismiss");
				return seen;
			});
		}

		[Fact]
		public void ATaskSavedWithAReminderClosesAndItsReminderShowsWhenDue()
		{
			string subject = "Task " + Guid.NewGuid().ToString("N");
			object task = Sql("INSERT INTO Task (EmployeeID, Subject, StartDate, DueDate, ProjectID) VALUES (adfGetCurrentEmployeeID(), @p0, CURRENT_DATE, CURRENT_DATE, @p1); "
				+ "SELECT LAST_INSERT_ID()", subject, ProjectWithIssue()[0]);
			Assert.Equal(new[] { "closed True", subject }, Run("TaskReminder", task.ToString(), subject));
			Assert.Equal(0, Sql("SELECT State FROM Reminder WHERE DocumentClass = 2 AND DocumentID = @p0", task));
		}

		/// <summary>A task of the Tasks list opened, made a milestone, Save and Close; then the agent's events of the task.</summary>
		static string[] TaskSaved(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = OpenedTask(main, values[1]);
				Find<CheckBox>(frame, "checkMilestone").Checked = true;
				frame.UpdateUI();
				frame.ExecuteCommand(Garrotro.Adf.CommandBars.Commands.SaveAndCloseID);
				Func<NotificationEvent[]> find = () => Agent.Events.Where(e => e.Type == NotificationEventType.SubscriptionEvent
					&& e.Document.DocumentClass == 2 && e.Document.ID == int.Parse(values[0])).ToArray();
				WaitFor(() => find().Length > 0);
				DateTime polled = DateTime.Now.AddSeconds(1);
				WaitFor(() => DateTime.Now > polled);
				return find().Select(e => e.Text).ToArray();
			});
		}

		[Fact]
		public void ATaskSavedOnceRaisesOneEventOfItsChange()
		{
			string subject = "Task " + Guid.NewGuid().ToString("N");
			object task = Sql("INSERT INTO Task (EmployeeID, Subject, ProjectID) VALUES (adfGetCurrentEmployeeID(), @p0, @p1); SELECT LAST_INSERT_ID()",
				subject, ProjectWithIssue()[0]);
			Sql("CALL pjm5SubscriptionRuleUpdate(NULL, @p0)", "<pjm5SubscriptionRuleUpdate><SubscriptionRule State=\"1\" Name=\"Task\"><Subscription Type=\"2\" />"
				+ "<Document Class=\"2\" ID=\"" + task + "\" /><NotificationWay ID=\"1\" /></SubscriptionRule></pjm5SubscriptionRuleUpdate>");
			Assert.Equal(new[] { "Изменение задачи \"" + subject + "\"" }, Run("TaskSaved", task.ToString(), subject));
		}
	}
}
