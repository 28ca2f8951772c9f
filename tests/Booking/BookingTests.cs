using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.WonderBar;
using Garrotro.ProjectMate.Booking.UI;
using Xunit;
using Calendar = Garrotro.ProjectMate.Booking.Data.Calendar;

namespace Garrotro.Tests.Booking
{
	/// <summary>
	/// The booking jobs (Garrotro.ProjectMate.Booking.Data, Garrotro.ProjectMate.Booking.UI) in the main program started with the shipped Config/config.xml behind the licence check
	/// (set here), each start in an application domain of its own, against the SQL Server stand-in (PJM_SQL_SERVER...).
	/// Each test books its own employee on its own project's task.
	/// </summary>
	public class BookingTests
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
				return (string[])typeof(BookingTests).GetMethod(scenario, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { values });
			}
		}

		/// <summary>
		/// Starts the program and runs the action once the main window shows, then closes it. Any other window but the
		/// document windows and those of the types the test answers itself is added to the result as its type and texts,
		/// and closed.
		/// </summary>
		static string[] Started(Func<MainFrame, IEnumerable<string>> action, params Type[] answered)
		{
			App.License = new AdfRuntimeLicense();
			List<string> seen = new List<string>();
			HashSet<Form> handled = new HashSet<Form>();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
			{
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
						if (form.Visible && !(form is TabbedChildFrame) && !answered.Contains(form.GetType()) && handled.Add(form))
						{
							if (form is MainFrame)
							{
								// Run after the tick, so that the timer closes the windows the action brings up.
								MainFrame main = (MainFrame)form;
								main.BeginInvoke((MethodInvoker)delegate
								{
									try
									{
										seen.InsertRange(0, action(main));
									}
									catch (Exception ex)
									{
										seen.Insert(0, ex.Message);
									}
									main.Close();
								});
							}
							else
							{
								seen.Add(form.GetType().Name + ": " + string.Join(" ", form.Controls.Cast<Control>().Select(c => c.Text)));
								form.Close();
							}
						}
				};
				timer.Start();
				App.Start(new[] { "-config", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "config.xml"),
					"-datasource", Env("PJM_SQL_SERVER", "127.0.0.1"), "-database", Env("PJM_SQL_DATABASE", "ProjectMate"),
					"-user", Env("PJM_SQL_USER", "pjm"), "-password", Env("PJM_SQL_PASSWORD", "pjm"), "-nosingleinstance", "-nopersistlayout" });
			}
			return seen.ToArray();
		}

		/// <summary>
		/// A new employee booked on a new project's task from Monday 2 to Wednesday 4 June 2031: 24 hours, 8 a day, the
		/// first day's committed. The employee's name (the task's subject too) and the task's ID.
		/// </summary>
		static string[] Booked()
		{
			string name = "Employee " + Guid.NewGuid().ToString("N");
			object employee = Sql("INSERT INTO Contact (FirstName, IsEmployee) VALUES (@p0, 1); SELECT LAST_INSERT_ID()", name);
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", name);
			object assignment = Sql("INSERT INTO Assignment (ProjectID, EmployeeID) VALUES (@p0, @p1); SELECT LAST_INSERT_ID()", project, employee);
			object task = Sql("INSERT INTO Task (EmployeeID, Subject, StartDate, DueDate, ProjectID) VALUES (@p0, @p1, '2031-06-02', '2031-06-04', @p2); "
				+ "SELECT LAST_INSERT_ID()", employee, name, project);
			Sql("INSERT INTO TaskAssignment (TaskID, AssignmentID, Units, Work) VALUES (@p0, @p1, 1, 1440); "
				+ "INSERT INTO BusyEntry (TaskID, AssignmentID, Date, Planned, Committed) VALUES (@p0, @p1, '2031-06-02', 480, 1), "
				+ "(@p0, @p1, '2031-06-03', 480, 0), (@p0, @p1, '2031-06-04', 480, 0)", task, assignment);
			return new[] { name, task.ToString() };
		}

		/// <summary>Lets the program run until the condition holds, 30 s at most.</summary>
		static bool WaitFor(Func<bool> condition)
		{
			for (DateTime until = DateTime.Now.AddSeconds(30); !condition() && DateTime.Now < until; Thread.Sleep(20))
				Application.DoEvents();
			return condition();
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

		static T Find<T>(Control parent, string name) where T : Control
		{
			return (T)parent.Controls.Find(name, true).Single();
		}

		/// <summary>Shows the navigator's list (ProjectMate group); its grid.</summary>
		static Grid List(MainFrame main, string list)
		{
			WonderBar bar = (WonderBar)main.Navigator;
			bar.SelectedButton = bar.Controls.OfType<WonderBarButton>().First(b => b.Link.Text == "ProjectMate");
			WonderBarButton button = bar.SelectedButton;
			button.SelectLink(button.Links.IndexOf(button.Links.First(l => l.Text == list)));
			return (Grid)main.PresentationControl;
		}

		/// <summary>Opens the document of the row of the navigator's list whose column holds the text; its window once it shows.</summary>
		static TabbedChildFrame Open(MainFrame main, string list, string column, string text)
		{
			Grid grid = List(main, list);
			grid.Row = grid.GetRows().ToList().FindIndex(r => (string)((DataRowView)r.DataRow)[column] == text);
			main.UpdateUI();
			main.ExecuteCommand("Open");
			TabbedChildFrame frame = null;
			WaitFor(() => (frame = Application.OpenForms.OfType<TabbedChildFrame>().FirstOrDefault()) != null && frame.PresentationControl != null);
			return frame;
		}

		static string[] WorkingDays(string[] values)
		{
			return Started(main => new[] { new Calendar().GetWorkingDays(new DateTime(2031, 3, 3), new DateTime(2031, 3, 14)).ToString() });
		}

		[Fact]
		public void WorkingDaysSkipTheCalendarsWeekendsAndExclusions()
		{
			// A holiday on Wednesday the 5th, a working Saturday the 8th, a holiday on every 10 March (a Monday in 2031).
			Sql("INSERT IGNORE INTO CalendarExclusion (Date, NonWorkingTime, Recurrent) VALUES ('2031-03-05', 1, 0), ('2031-03-08', 0, 0), ('1753-03-10', 1, 1)");
			Assert.Equal(new[] { "9" }, Run("WorkingDays"));
		}
	
		static string[] TaskLoad(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = Open(main, "Contacts", "FileAs", values[0]);
				EmployeeTasksGrid chart = (EmployeeTasksGrid)frame.PresentationControl;
				TimeSeries series = Find<TimeGrid>(chart, "timeGrid").TimeSeries[0];
				string[] seen = new[] { frame.Text, frame.PresentationName, (string)chart.SelectedRow["TaskName"] }.Concat(Enumerable.Range(1, 4)
					.Select(day => series[new DateTime(2031, 6, day)]).Select(entry => entry == null ? "-" : string.Format("{0:0.##}", entry.Value))).ToArray();
				frame.Close();
				return seen;
			});
		}

		[Fact]
		public void TheTaskLoadChartShowsAnEmployeesAssignedWorkPerDay()
		{
			string[] booked = Booked();
			Assert.Equal(new[] { booked[0] + " - Employee", "Task load", booked[0], "-", "8", "8", "8" }, Run("TaskLoad", booked));
		}

		static string[] ReAdded(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = Open(main, "Contacts", "FileAs", values[0]);
				TimeSeries series = Find<TimeGrid>(frame.PresentationControl, "timeGrid").TimeSeries[0];
				TimeSeriesEntry entry = new TimeSeriesEntry(new DateTime(2031, 6, 5), 8m, false);
				series.Add(entry);
				entry.Delete();
				List<string> seen = new List<string> { entry.State + " " + series.Count };
				series.Add(entry);
				seen.Add(entry.State + " " + series.Count);
				series.Remove(entry.Date);
				seen.Add(entry.State + " " + series.Count);
				frame.Close();
				return seen;
			});
		}

		[Fact]
		public void AnEntryTakenOutOfItsSeriesCanBeAddedAgain()
		{
			Assert.Equal(new[] { "Detached 3", "Added 4", "Detached 3" }, Run("ReAdded", Booked()));
		}

		static string[] EditWork(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = Open(main, "Tasks", "Subject", values[0]);
				frame.LinkManager.Links.Cast<Link>().First(l => l.Text == "Assignments").Navigate();
				Answer<TaskAssignmentDialog>(dialog =>
				{
					NumericEditEx work = Find<NumericEditEx>(dialog, "numericWork");
					work.Focus();
					work.Value = 12m;
					Find<NumericEditEx>(dialog, "numericUnits").Focus();
					Find<ButtonEx>(dialog, "buttonOK").PerformClick();
				});
				WaitFor(() => frame.CanExecuteCommand("Open"));
				frame.ExecuteCommand("Open");
				frame.Close();
				return new string[0];
			}, typeof(TaskAssignmentDialog));
		}

		[Fact]
		public void EditingAnAssignmentsWorkInTheDialogSavesTheTask()
		{
			string[] booked = Booked();
			Assert.Empty(Run("EditWork", booked));
			// 12 hours: the committed 8 of the first day stay, the other 4 are shared by the two days left.
			Assert.Equal("720", Sql("SELECT Work FROM TaskAssignment WHERE TaskID = @p0", booked[1]).ToString());
			Assert.Equal("480 120 120", Sql("SELECT GROUP_CONCAT(Planned ORDER BY Date SEPARATOR ' ') FROM BusyEntry WHERE TaskID = @p0", booked[1]));
		}

		static string[] NewTask(string[] values)
		{
			return Started(main =>
			{
				List(main, "Tasks");
				main.ExecuteCommand("New");
				TabbedChildFrame frame = null;
				if (!WaitFor(() => (frame = Application.OpenForms.OfType<TabbedChildFrame>().FirstOrDefault(f => f.Visible)) != null && frame.PresentationControl != null))
					return new[] { "no window" };
				Control card = frame.PresentationControl;
				CalendarCombo start = Find<CalendarCombo>(card, "calendarStartDate");
				List<string> seen = new List<string> { frame.PresentationName, "starts today " + DateTime.Today.Equals(start.BindableValue) };
				Find<TextBoxEx>(card, "textFileAs").Text = values[0];
				Find<DocumentReference>(card, "listProject").Value = int.Parse(values[1]);
				start.Value = new DateTime(2031, 7, 7);
				Find<CalendarCombo>(card, "calendarDueDate").Value = new DateTime(2031, 7, 9);
				// The reminder a new task is given by default is due at once (today's); it would pop up in the tests that follow.
				Find<CheckBox>(card, "checkReminder").Checked = false;
				frame.UpdateUI();
				seen.Add("saved " + frame.ExecuteCommand("Save"));
				frame.Close();
				main.UpdateUI();
				main.ExecuteCommand("Refresh");
				seen.Add("listed " + ((Grid)main.PresentationControl).GetRows().Any(r => (string)((DataRowView)r.DataRow)["Subject"] == values[0]));
				return seen;
			});
		}

		[Fact]
		public void ANewTaskFromTheTasksListOpensAndSaves()
		{
			string subject = "Task " + Guid.NewGuid().ToString("N");
			object project = Sql("INSERT INTO Project (Code, Name) VALUES (@p0, @p0); SELECT LAST_INSERT_ID()", subject);
			Assert.Equal(new[] { "Task", "starts today True", "saved True", "listed True" }, Run("NewTask", subject, project.ToString()));
			Assert.Equal("2031-07-07 2031-07-09", Sql("SELECT CONCAT(DATE(StartDate), ' ', DATE(DueDate)) FROM Task WHERE Subject = @p0", subject));
		}

		static string[] BusyEntry(string[] values)
		{
			return Started(main =>
			{
				Answer<BusyEntryForm>(form =>
				{
					Find<CalendarCombo>(form, "calendarEndDate").Value = new DateTime(2031, 6, 11);
					Find<ButtonEx>(form, "buttonOk").PerformClick();
				});
				using (BusyEntryForm form = new BusyEntryForm(int.Parse(values[0]), int.Parse(values[1]), int.Parse(values[2]), new DateTime(2031, 6, 9)))
					return new[] { form.ShowDialog(main).ToString() };
			}, typeof(BusyEntryForm));
		}

		[Fact]
		public void TheBusyEntryFormBooksEachDayFromItsStartToItsEndDate()
		{
			string[] booked = Booked();
			object project = Sql("SELECT ProjectID FROM Task WHERE ID = @p0", booked[1]);
			object assignment = Sql("SELECT AssignmentID FROM TaskAssignment WHERE TaskID = @p0", booked[1]);
			Assert.Equal(new[] { "OK" }, Run("BusyEntry", project.ToString(), booked[1], assignment.ToString()));
			Assert.Equal("2031-06-09 2031-06-10 2031-06-11", Sql("SELECT GROUP_CONCAT(DATE(Date) ORDER BY Date SEPARATOR ' ') FROM BusyEntry "
				+ "WHERE TaskID = @p0 AND Date > '2031-06-04'", booked[1]));
		}

		static string[] FreeBusy(string[] values)
		{
			return Started(main =>
			{
				TabbedChildFrame frame = Open(main, "Contacts", "FileAs", values[0]);
				frame.LinkManager.Links.Cast<Link>().First(l => l.Text == "Free/busy").Navigate();
				FreeBusyChart chart = (FreeBusyChart)frame.PresentationControl;
				WaitFor(() => chart.Entries.Count > 0);
				string[] seen = new[] { frame.PresentationName }.Concat(Enumerable.Range(1, 4).Select(day => chart.Entries[new DateTime(2031, 6, day)])
					.Select(e => e == null ? "-" : string.Format("{0:0.##} {1:0.##} {2:0.##}", e.PlannedHours, e.ApprovedHours, e.WorkingHours))).ToArray();
				frame.Close();
				return seen;
			});
		}

		[Fact]
		public void TheFreeBusyChartShowsABusyEntry()
		{
			string[] booked = Booked();
			Assert.Equal(new[] { "Free/busy", "-", "0 8 8", "8 0 8", "8 0 8" }, Run("FreeBusy", booked));
		}
	}
}
