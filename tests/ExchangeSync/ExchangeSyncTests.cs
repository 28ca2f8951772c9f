using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using AuthorizationServiceStandIn;
using ExchangeServerStandIn;
using Garrotro.ProjectMate.ExchangeSync;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Garrotro.ProjectMate.ExchangeSync.Hosting;
using Garrotro.ProjectMate.ExchangeSync.Logging;
using Microsoft.Exchange.WebServices.Data;
using Xunit;

namespace Garrotro.Tests.ExchangeSync
{
	/// <summary>
	/// Passes of the Exchange sync service's job (Garrotro.ProjectMate.ExchangeSync) as its configuration file sets it up: the database of the job's
	/// connection string, the Exchange stand-in started on the port of the job's Exchange address with a fresh store, one
	/// new user (an employee with a mailbox) per test.
	/// </summary>
	public class ExchangeSyncTests : IDisposable
	{
		static readonly System.Configuration.Configuration ServiceConfiguration =
			ConfigurationManager.OpenExeConfiguration(typeof(SyncJob).Assembly.Location);
		readonly string _folder = Path.Combine(Path.GetTempPath(), "exsync-" + Guid.NewGuid().ToString("N"));
		readonly string _mark = Guid.NewGuid().ToString("N").Substring(0, 10);
		readonly ISyncJobConfigurationElement _jobConfiguration;
		readonly ServiceSettings _settings;
		readonly HttpListener _exchange;
		readonly int _employee, _court, _case;

		public ExchangeSyncTests()
		{
			Directory.CreateDirectory(_folder);
			_settings = new ServiceSettings(_folder);
			_jobConfiguration = ((SyncServiceConfigurationSection)ServiceConfiguration.GetSection("syncService")).Jobs
				.Cast<ISyncJobConfigurationElement>().First();
			_employee = Insert("INSERT INTO Contact (LastName, IsEmployee, Login, Email) VALUES (@p0, 1, @p0, @p1)", _mark, Email);
			Insert("INSERT INTO Trustee (Type, Name, DisplayName) VALUES (2, @p0, @p0)", _mark);
			int project = Insert("INSERT INTO Project (Code, Name) VALUES (@p0, @p0)", "P-" + _mark);
			_court = Insert("INSERT INTO CourtInstitution (Name, ShortName, Code) VALUES ('Арбитражный суд города Москвы', 'АС г. Москвы', 'А40')");
			_case = Insert("INSERT INTO LegalCase (ProjectID, Number, Subject, Side) VALUES (@p0, 'А40-77/2025', 'Взыскание долга', 'Истец')", project);
			_exchange = MailboxServer.Start(_jobConfiguration.GetExchangeWebServiceUri().Port, Path.Combine(_folder, "exchange"));
		}

		public void Dispose()
		{
			_exchange.Close();
			Query("UPDATE Trustee SET Locked = 1 WHERE Name = @p0", _mark);
			Directory.Delete(_folder, true);
		}

		string Email
		{
			get { return _mark + "@example.com"; }
		}

		[Fact]
		public void AHearingCreatedInProjectMateAppearsInTheUsersCalendarWithTheSubjectAndNotesTheCodeBuilds()
		{
			int hearing = Hearing(false, "Взять доверенность");

			Sync();
			Sync();

			ExchangeCourtMeeting item = ExchangeCourtMeeting.Load(Mailbox(), ExchangeId(hearing));
			Assert.Equal("P-" + _mark + " | А40-77/2025 | Судебное заседание в АС г. Москвы", item.FileAs);
			Assert.Equal("Взять доверенность\n\n=====================\n\nПредмет спора: Взыскание долга\nСуд: Арбитражный суд города Москвы\n" +
				"к.: 305\nСудья: Иванов И. И.\nСторона: Истец\n\nВнимание! Не редактируйте информацию ниже черты.\n\n" +
				"Для того, чтобы отредактировать эту информацию\nнеобходимо перейти в карточку судебного заседания в ProjectMate.", item.Comments);
			Assert.Equal(new DateTime(2025, 3, 5, 10, 30, 0), item.Start);
			Assert.Equal(new DateTime(2025, 3, 5, 10, 0, 0), item.Reminder);
			Assert.Single(CalendarItems());
		}

		[Fact]
		public void AHearingChangedInExchangeComesBackToProjectMate()
		{
			int hearing = Hearing(false, "Взять доверенность");
			Sync();

			ChangeInExchange(hearing);
			Sync();

			object[] row = Query("SELECT StartTime, EndTime, Comments, ReminderTime FROM CourtMeeting WHERE ID = @p0", hearing).Single();
			Assert.Equal(new object[] { new DateTime(2025, 3, 6, 14, 0, 0), new DateTime(2025, 3, 6, 15, 0, 0), "Взять паспорт", DBNull.Value }, row);
			Assert.Equal("Взыскание долга", Query("SELECT Subject FROM CourtMeeting WHERE ID = @p0", hearing).Single()[0]);
			Assert.StartsWith("P-" + _mark + " | ", ExchangeCourtMeeting.Load(Mailbox(), ExchangeId(hearing)).FileAs);
		}

		[Fact]
		public void AChangeInExchangeOfAHearingBoundToTheArbitrationRegisterIsOverwrittenFromProjectMate()
		{
			int hearing = Hearing(true, "Взять доверенность");
			Sync();

			ChangeInExchange(hearing);
			Sync();

			Assert.Equal(new DateTime(2025, 3, 5, 10, 30, 0), Query("SELECT StartTime FROM CourtMeeting WHERE ID = @p0", hearing).Single()[0]);
			ExchangeCourtMeeting item = ExchangeCourtMeeting.Load(Mailbox(), ExchangeId(hearing));
			Assert.Equal(new DateTime(2025, 3, 5, 10, 30, 0), item.Start);
			Assert.StartsWith("Взять доверенность\n", item.Comments);
			Assert.Contains("Warning: Изменения из Exchange для судебного заседания (P-" + _mark, Report());
		}

		[Fact]
		public void AHearingDeletedInProjectMateIsDeletedFromTheCalendar()
		{
			int hearing = Hearing(false, null);
			Sync();
			Assert.Single(CalendarItems());

			Query("DELETE FROM CourtMeeting WHERE ID = @p0", hearing);
			Sync();

			Assert.Empty(CalendarItems());
			Assert.Empty(Query("SELECT DocumentID FROM ExchangeLink WHERE EmployeeID = @p0", _employee));
		}

		[Fact]
		public void AHearingDeletedInExchangeLosesItsLinkAndIsPutBackOnTheNextPass()
		{
			int hearing = Hearing(false, null);
			Sync();
			string first = ExchangeId(hearing);

			ExchangeCourtMeeting.Load(Mailbox(), first).Delete(null);
			Sync();
			Assert.Empty(CalendarItems());
			Assert.Empty(Query("SELECT DocumentID FROM ExchangeLink WHERE EmployeeID = @p0", _employee));
			Sync();

			Assert.NotEqual(first, ExchangeId(hearing));
			Assert.Single(CalendarItems());
			Assert.Single(Query("SELECT ID FROM CourtMeeting WHERE ID = @p0", hearing));
		}

		[Fact]
		public void AConflictIsLoggedOnceAndLeavesBothSidesAsTheyAre()
		{
			int hearing = Hearing(false, "Взять доверенность");
			Sync();

			ChangeInExchange(hearing);
			Query("UPDATE CourtMeeting SET Room = '410' WHERE ID = @p0", hearing);
			Sync();
			Sync();

			const string conflict = "При синхронизации возник конфликт. Для завершения синхронизации обновите запись в ProjectMate либо в Microsoft Exchange.";
			string log = File.ReadAllText(Path.Combine(_folder, _settings.ExchangeSyncLoggerName + ".log"));
			Assert.Single(log.Split('\n').Where(line => line.Contains("WARNING " + conflict + " (P-" + _mark)));
			Assert.Single(Report().Split('\n').Where(line => line.Contains("Warning: " + conflict)));
			Assert.Equal(new DateTime(2025, 3, 5, 10, 30, 0), Query("SELECT StartTime FROM CourtMeeting WHERE ID = @p0", hearing).Single()[0]);
			Assert.Equal(new DateTime(2025, 3, 6, 14, 0, 0), ExchangeCourtMeeting.Load(Mailbox(), ExchangeId(hearing)).Start);
		}

		[Fact]
		public void AHearingReadFromProjectMateHasAnEmptyCategoryList()
		{
			Hearing(false, null);
			var job = new SyncJob(_jobConfiguration, NoExternalLogger(), _settings, new DateTimeService());
			IItemWithCategories read = null;
			// The user's hearings as the pass loads them, once the pass has come to the user.
			job.CurrentUserChanged += delegate
			{
				if (job.CurrentUser != null && job.CurrentUser.EmployeeId == _employee)
				{
					job.PjmAdapter.LoadCourtMeetings();
					read = job.PjmAdapter.CourtMeetings.Single();
				}
			};

			job.Run();

			Assert.Empty(read.Categories);
		}

		[Fact]
		public void HostedJobsAreReadFromTheAuthorizationServiceAndMadeJobConfigurations()
		{
			string jobs = Path.Combine(_folder, "jobs.json");
			File.WriteAllText(jobs, "[{\"DataCenterUrl\":\"" + _settings.DataCenterUrl + "\",\"Name\":\"A\",\"ExchangeServerUrl\":\"http://127.0.0.1:9/EWS\"," +
				"\"ExchangeVersion\":\"Exchange2007_SP1\",\"ExchangeUser\":\"sync\",\"ExchangePassword\":\"pw\",\"PjmSqlServer\":\"127.0.0.1\"," +
				"\"PjmDatabase\":\"Pjm\",\"PjmUser\":\"u\",\"PjmPassword\":\"p\",\"SyncIntervalSeconds\":30}," +
				"{\"DataCenterUrl\":\"http://elsewhere/\",\"Name\":\"B\"}]");
			using (IDisposable authorization = AuthorizationServer.Start(new Uri(_settings.AuthorizationServiceBaseAddress).Port, jobs,
				File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "private-key.xml"))))
			{
				var logger = new ServiceLogger(NoExternalLogger(), _settings);
				var service = new AuthorizationService(_settings, new AuthorizationServiceUri(_settings), new RsaEncryptionService(_settings), logger);

				var job = new HostingSyncJobConfiguration(service.GetSyncJobs().Result.Single(), _settings);

				Assert.Equal(new object[] { "A", 30, "Data Source=127.0.0.1;Initial Catalog=Pjm;User Id=u;Password=p", "http://127.0.0.1:9/EWS", "Exchange2007_SP1", "sync" },
					new object[] { job.Name, job.SyncInterval, job.ConnectionString, job.ExchangeWebServiceUri, job.ExchangeVersion, job.GetNetworkCredential().UserName });

				var strangerKey = new ServiceSettings(_folder, new RSACryptoServiceProvider(1024).ToXmlString(false));
				var stranger = new AuthorizationService(strangerKey, new AuthorizationServiceUri(strangerKey), new RsaEncryptionService(strangerKey), logger);
				Assert.IsType<UnauthorizedAccessException>(Assert.ThrowsAny<AggregateException>(() => stranger.GetSyncJobs().Wait()).InnerException);
			}
		}

		// A hearing of the test's user, 5 March 2025 10:30-11:30, reminder at 10:00.
		int Hearing(bool kadArbitr, string comments)
		{
			return Insert("INSERT INTO CourtMeeting (LegalCaseID, EmployeeID, Subject, StartTime, EndTime, Comments, CourtInstitutionID, Room, Judge, " +
				"ReminderTime, ReminderMinutesBeforeStart, IsSynchronizedWithKadArbitr) VALUES (@p0, @p1, 'Взыскание долга', '2025-03-05 10:30', " +
				"'2025-03-05 11:30', @p2, @p3, '305', 'Иванов И. И.', '2025-03-05 10:00', 30, @p4)", _case, _employee, (object)comments ?? DBNull.Value, _court, kadArbitr);
		}

		// The user moves the hearing to the next afternoon, rewrites the notes and removes the reminder, a second after the last pass.
		void ChangeInExchange(int hearing)
		{
			System.Threading.Thread.Sleep(1100);
			ExchangeCourtMeeting item = ExchangeCourtMeeting.Load(Mailbox(), ExchangeId(hearing));
			item.Start = new DateTime(2025, 3, 6, 14, 0, 0);
			item.End = new DateTime(2025, 3, 6, 15, 0, 0);
			item.Comments = "Взять паспорт\n\n" + item.Comments.Substring(item.Comments.IndexOf("====="));
			item.Reminder = null;
			item.Update();
		}

		void Sync()
		{
			new SyncJob(_jobConfiguration, NoExternalLogger(), _settings, new DateTimeService()).Run();
		}

		static ExternalExceptionLogger NoExternalLogger()
		{
			return new ExternalExceptionLogger(new List<IExceptionLoggerTarget>(), new DateTimeService(), -1);
		}

		ExchangeService Mailbox()
		{
			return new ExchangeService((ExchangeVersion)Enum.Parse(typeof(ExchangeVersion), _jobConfiguration.ExchangeVersion), TimeZoneInfo.Local)
			{
				Url = _jobConfiguration.GetExchangeWebServiceUri(),
				ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, Email)
			};
		}

		List<Item> CalendarItems()
		{
			return Mailbox().FindItems(WellKnownFolderName.Calendar, new SearchFilter.IsEqualTo(ExchangeItem.ProjectMateClass, "Pjm10.CourtMeeting"),
				new ItemView(100)).Items.ToList();
		}

		string ExchangeId(int hearing)
		{
			return (string)Query("SELECT ExchangeID FROM ExchangeLink WHERE EmployeeID = @p0 AND DocumentID = @p1", _employee, hearing).Single()[0];
		}

		// The sync reports mailed to the user, one after another.
		string Report()
		{
			string inbox = Path.Combine(_folder, "exchange", Email, "inbox");
			return string.Concat(Directory.GetFiles(inbox).Select(f => System.Xml.Linq.XElement.Load(f).Element("Body").Value));
		}

		int Insert(string sql, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(_jobConfiguration.ConnectionString))
			{
				connection.Open();
				Command(connection, sql, values).ExecuteNonQuery();
				return Convert.ToInt32(new SqlCommand("SELECT LAST_INSERT_ID()", connection).ExecuteScalar());
			}
		}

		List<object[]> Query(string sql, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(_jobConfiguration.ConnectionString))
			{
				connection.Open();
				List<object[]> rows = new List<object[]>();
				using (SqlDataReader reader = Command(connection, sql, values).ExecuteReader())
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				return rows;
			}
		}

		static SqlCommand Command(SqlConnection connection, string sql, object[] values)
		{
			SqlCommand command = new SqlCommand(sql, connection);
			for (int i = 0; i < values.Length; i++)
				command.Parameters.AddWithValue("@p" + i, values[i]);
			return command;
		}

		// The service's settings from its configuration file, with the logs in the test's folder.
		class ServiceSettings : IHostingConfig
		{
			readonly string _folder, _publicKey;

			public ServiceSettings(string folder, string publicKey = null)
			{
				_folder = folder;
				_publicKey = publicKey ?? ((AuthenticationConfigurationSection)ServiceConfiguration.GetSection("authentication")).PublicKey.RsaKeyValue;
			}

			static string Setting(string name)
			{
				return ServiceConfiguration.AppSettings.Settings[name].Value;
			}

			public string AppInsightsInstrumentationKey { get { return Setting("AppInsightsInstrumentationKey"); } }
			public string ExchangeSyncLoggerName { get { return Setting("loggerName"); } }
			public string ExchangeSyncSysLoggerName { get { return Setting("sysLoggerName"); } }
			public int ExceptionThrottleLimit { get { return int.Parse(Setting("exceptionThrottleLimit")); } }
			public string ExchangeSyncLoggerConfigFileFullPath { get { return Path.Combine(_folder, Setting("loggingConfigFile")); } }
			public string AuthorizationServiceBaseAddress { get { return Setting("AuthorizationServiceBaseAddress"); } }
			public string AuthenticationKey { get { return _publicKey; } }
			public string DataCenterUrl { get { return Setting("DataCenterUrl"); } }
			public string ConnectionStringTemplate { get { return Setting("ConnectionStringTemplate"); } }
		}
	}
}
