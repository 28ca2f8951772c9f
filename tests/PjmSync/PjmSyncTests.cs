using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Garrotro.ProjectMate.PjmSync;
using Microsoft.Win32;
using Microsoft.WindowsMobile.PocketOutlook;
using Xunit;

namespace Garrotro.Tests.PjmSync
{
	/// <summary>
	/// The device sync against the SQL Server stand-in (PJM_SQL_SERVER, PJM_SQL_DATABASE, PJM_SQL_USER, PJM_SQL_PASSWORD,
	/// else 127.0.0.1, ProjectMate, pjm, pjm) and a fresh stand-in device per test.
	/// </summary>
	[Collection("PjmSync")]
	public class PjmSyncTests : IDisposable
	{
		readonly string _device = Path.Combine(Path.GetTempPath(), "pjmsync-" + Guid.NewGuid().ToString("N"));
		readonly string _mark = Guid.NewGuid().ToString("N").Substring(0, 12);
		readonly Settings _settings = Settings.Instance;

		public PjmSyncTests()
		{
			Directory.CreateDirectory(_device);
			Environment.SetEnvironmentVariable("WINDOWSMOBILE_DEVICE", _device);
			Registry.SetValue(Settings.keyName, "DeviceID", "test-" + _mark);
			_settings.Server = Env("PJM_SQL_SERVER", "127.0.0.1");
			_settings.Database = Env("PJM_SQL_DATABASE", "ProjectMate");
			_settings.UserName = Env("PJM_SQL_USER", "pjm");
			_settings.Password = Env("PJM_SQL_PASSWORD", "pjm");
			_settings.Contact = _settings.Task = _settings.Calendar = true;
			_settings.ResetCurrentSettings();
			_settings.AutoImport = _settings.CreateDeleted = false;
			_settings.CleanupComplete = true;
			_settings.ContactSelector = 2;
			_settings.TimeStampCompany = _settings.TimeStampEmployee = _settings.TimeStampTask = _settings.TimeStampCalendar = 0;
		}

		public void Dispose()
		{
			Directory.Delete(_device, true);
		}

		static string Env(string name, string value)
		{
			return Environment.GetEnvironmentVariable(name) ?? value;
		}

		[Fact]
		public void ImportCreatesTheUsersItemsOnTheDeviceAndLinksThem()
		{
			int me = Employee();
			int contact = Insert("INSERT INTO Contact (FirstName, LastName, CompanyName) VALUES ('Anna', @p0, 'Acme')", _mark);
			int task = Insert("INSERT INTO Task (EmployeeID, Subject, DueDate, Importance) VALUES (@p0, @p1, @p2, 1000)", me, _mark, DateTime.Today.AddDays(2));
			Insert("INSERT INTO Task (EmployeeID, Subject) VALUES (@p0, @p1)", contact, "other " + _mark);
			DateTime start = DateTime.Today.AddDays(1).AddHours(10);
			int appointment = Insert("INSERT INTO Appointment (EmployeeID, Subject, StartTime, EndTime) VALUES (@p0, @p1, @p2, @p3)", me, _mark, start, start.AddHours(1));

			Assert.Equal(0, Answering(() => Import()));

			OutlookSession session = new OutlookSession();
			Contact c = Items<Contact>(session.Contacts).Single(x => _mark.Equals(x.Properties["LastName"]));
			Assert.Equal("Acme", c.Properties["CompanyName"]);
			Task t = Items<Task>(session.Tasks).Single(x => ((string)x.Properties["Subject"]).Contains(_mark));
			Assert.Equal(Importance.High, t.Importance);
			Appointment a = Items<Appointment>(session.Appointments).Single(x => x.Subject == _mark);
			Assert.Equal(start, a.Start);
			Assert.Equal(c.ItemId.ToString(), LinkedItem(1, contact));
			Assert.Equal(t.ItemId.ToString(), LinkedItem(2, task));
			Assert.Equal(a.ItemId.ToString(), LinkedItem(3, appointment));
		}

		[Fact]
		public void SecondImportUpdatesAChangedContact()
		{
			int contact = Insert("INSERT INTO Contact (FirstName, LastName, CompanyName) VALUES ('Anna', @p0, 'Acme')", _mark);
			Import();
			string itemId = MarkedContacts().Single().ItemId.ToString();
			Execute("UPDATE Contact SET CompanyName = 'Changed' WHERE ID = @p0", contact);

			Import();

			Contact c = MarkedContacts().Single();
			Assert.Equal(itemId, c.ItemId.ToString());
			Assert.Equal("Changed", c.Properties["CompanyName"]);
		}

		[Fact]
		public void ClearRemovesTheImportedItemsAndTheirLinks()
		{
			int me = Employee();
			Insert("INSERT INTO Contact (FirstName, LastName) VALUES ('Anna', @p0)", _mark);
			Insert("INSERT INTO Task (EmployeeID, Subject) VALUES (@p0, @p1)", me, _mark);
			Import();
			OutlookSession session = new OutlookSession();
			Appointment own = new Appointment();
			own.Subject = "own";
			session.Appointments.Items.Add(own);

			Assert.Equal(1, Answering(() => new MainWindow().Menu.MenuItems[1].MenuItems[0].PerformClick()));

			Assert.Empty(MarkedContacts());
			Assert.Equal(0, session.Tasks.Items.Count);
			Assert.Equal("own", Items<Appointment>(session.Appointments).Single().Subject);
			Assert.Equal(0L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM ExternalLink WHERE DeviceID = @p0", "test-" + _mark)));
		}

		[Fact]
		public void AutoImportRunsOnlyWhileTheDeviceIsInItsCradle()
		{
			_settings.AutoImport = true;
			using (MainWindow window = new MainWindow())
			{
				window.Show();
				AutoImport auto = (AutoImport)typeof(MainWindow).GetField("_autoImport", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
				Pump(() => false, 300);
				Assert.True(auto.WaitAutoImportEvent(0));

				string cradle = Path.Combine(_device, "CradlePresent");
				File.WriteAllText(cradle, "");
				Pump(() => !auto.WaitAutoImportEvent(0), 5000);
				Assert.False(auto.WaitAutoImportEvent(0));

				// The check that starts an import finds a changed task only.
				_settings.AutoImport = false;
				Import();
				Insert("INSERT INTO Task (EmployeeID, Subject) VALUES (@p0, @p1)", Employee(), _mark);
				Assert.True((bool)typeof(AutoImport).GetMethod("AutoImportCheck", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(auto, null));
				Assert.True(_settings.AITask);
				Assert.False(_settings.AICalendar);

				File.Delete(cradle);
				Pump(() => auto.WaitAutoImportEvent(0), 5000);
				Assert.True(auto.WaitAutoImportEvent(0));
				window.Close();
			}
		}

		[Fact]
		public void SettingsSavedAreReadBackAndAnUnreachableServerIsReported()
		{
			string server = _settings.Server;
			_settings.Server = "server-" + _mark;
			_settings.Timeout = 90;
			_settings.Task = false;
			_settings.ContactSelector = 1;
			_settings.Save();
			_settings.Server = "other";
			_settings.Timeout = 30;
			_settings.Task = true;
			_settings.ContactSelector = 2;

			_settings.Load();

			Assert.Equal("server-" + _mark, _settings.Server);
			Assert.Equal(90, _settings.Timeout);
			Assert.False(_settings.Task);
			Assert.Equal(1, _settings.ContactSelector);
			_settings.Server = "127.0.0.1,1";
			Assert.Equal(1, Answering(() => Assert.False(_settings.CanDoImport())));
			_settings.Server = server;
			Assert.True(_settings.Validate());
		}

		/// <summary>The Import soft key of a new main window.</summary>
		static void Import()
		{
			new MainWindow().Menu.MenuItems[0].PerformClick();
		}

		IEnumerable<Contact> MarkedContacts()
		{
			return Items<Contact>(new OutlookSession().Contacts).Where(x => _mark.Equals(x.Properties["LastName"]));
		}

		static IEnumerable<T> Items<T>(Folder folder)
		{
			return folder.Items.Cast<T>().ToList();
		}

		string LinkedItem(int documentClass, int documentId)
		{
			return (string)Scalar("SELECT ItemID FROM ExternalLink WHERE DeviceID = @p0 AND DocumentClass = @p1 AND DocumentID = @p2",
				"test-" + _mark, documentClass, documentId);
		}

		/// <summary>The employee whose login the settings use.</summary>
		static int Employee()
		{
			Execute("INSERT INTO Contact (FirstName, LastName, IsEmployee, Login) SELECT 'Test', 'Employee', 1, @p0 FROM DUAL " +
				"WHERE NOT EXISTS (SELECT 1 FROM Contact WHERE IsEmployee = 1 AND Login = @p0)", Settings.Instance.UserName);
			return Convert.ToInt32(Scalar("SELECT adfGetCurrentEmployeeID()"));
		}

		static int Insert(string sql, params object[] values)
		{
			Execute(sql, values);
			return Convert.ToInt32(Scalar("SELECT LAST_INSERT_ID()"));
		}

		static void Execute(string sql, params object[] values)
		{
			Command(sql, values, c => c.ExecuteNonQuery());
		}

		static object Scalar(string sql, params object[] values)
		{
			return Command(sql, values, c => c.ExecuteScalar());
		}

		static object Command(string sql, object[] values, Func<SqlCommand, object> run)
		{
			using (SqlConnection connection = Common.CreateConnection())
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				for (int i = 0; i < values.Length; i++)
				{
					command.Parameters.AddWithValue("@p" + i, values[i]);
				}
				return run(command);
			}
		}

		/// <summary>Runs the action, answering each message box of the program with its first button; gives their number.</summary>
		static int Answering(Action action)
		{
			int shown = 0;
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 100;
				timer.Tick += delegate
				{
					foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm" && f.Text == "PjmSync").ToList())
					{
						shown++;
						form.Controls.OfType<Button>().First().PerformClick();
					}
				};
				timer.Start();
				action();
			}
			return shown;
		}

		static void Pump(Func<bool> done, int milliseconds)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!done() && watch.ElapsedMilliseconds < milliseconds)
			{
				Application.DoEvents();
				Thread.Sleep(50);
			}
		}
	}
}
