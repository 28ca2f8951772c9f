using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Garrotro.Adf.Data;
using Xunit;

namespace Garrotro.Tests.WebAccess
{
	/// <summary>
	/// The client's web-service connection (an AdfConnection whose data source is the service's address) against the web
	/// data service (Garrotro.ProjectMate.WebAccess), served by the ASP.NET host stand-in from a folder laid out as its build output, on the
	/// database of the service's web.config (127.0.0.1, ProjectMate); checks go straight to that database.
	/// </summary>
	public class WebAccessTests : IClassFixture<WebAccessTests.Service>
	{
		readonly string url;
		readonly string mark = Guid.NewGuid().ToString("N").Substring(0, 10);

		public WebAccessTests(Service service)
		{
			url = service.Url;
		}

		public class Service : IDisposable
		{
			readonly AspNetHost.Host host;

			public Service()
			{
				string bin = AppDomain.CurrentDomain.BaseDirectory, folder = Path.Combine(bin, "WebAccess");
				Directory.CreateDirectory(Path.Combine(folder, "bin"));
				foreach (string file in new[] { "Garrotro.ProjectMate.WebAccess.dll", "Microsoft.Web.Services3.dll" })
					File.Copy(Path.Combine(bin, file), Path.Combine(folder, "bin", file), true);
				TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				int port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
				host = AspNetHost.Program.Start(folder, port);
				Url = "http://127.0.0.1:" + port + "/SqlDataService.asmx";
			}

			public string Url { get; private set; }

			public void Dispose()
			{
				host.Stop();
			}
		}

		AdfConnection Connection(string user, string password)
		{
			return new AdfConnection("Data Source=" + url + ";Initial Catalog=ProjectMate;User Id=" + user + ";Password=" + password);
		}

		static object Database(string sql, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection("Data Source=" + (Environment.GetEnvironmentVariable("PJM_SQL_SERVER") ?? "127.0.0.1") +
				";Initial Catalog=" + (Environment.GetEnvironmentVariable("PJM_SQL_DATABASE") ?? "ProjectMate") + ";User Id=pjm;Password=pjm"))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				return command.ExecuteScalar();
			}
		}

		// The program's clock check at login (Session.CheckTimeSync).
		static DateTime Clock(AdfConnection connection)
		{
			AdfCommand command = connection.CreateCommand("SELECT GETUTCDATE()");
			command.CommandType = CommandType.Text;
			return (DateTime)command.ExecuteScalar();
		}

		[Fact]
		public void ACommandReadsADataSetAndAScalarThroughTheService()
		{
			using (AdfConnection connection = Connection("pjm", "pjm"))
			{
				AdfCommand browse = AdfCommand.CreateCommand("adfUserBrowse", connection);
				browse.Parameters["@OnlyActive"].Value = true;
				DataSet users = new DataSet();
				new AdfDataAdapter(browse).Fill(users);
				Assert.Contains(users.Tables[0].Rows.Cast<DataRow>(), row => "pjm".Equals(row["SQLLogin"]));

				Assert.InRange(Clock(connection), DateTime.UtcNow.AddMinutes(-5), DateTime.UtcNow.AddMinutes(5));
			}
		}

		[Fact]
		public void ANonQueryChangesARowAndBringsBackItsOutputs()
		{
			using (AdfConnection connection = Connection("pjm", "pjm"))
			{
				AdfCommand set = AdfCommand.CreateCommand("adfUserParameterSet", connection);
				set.Parameters["@Name"].Value = mark;
				set.Parameters["@Value"].Value = 42;
				set.ExecuteNonQuery();
				Assert.Equal(42, Convert.ToInt32(Database("SELECT Value FROM UserParameter WHERE Name = @p0", mark)));

				AdfCommand get = AdfCommand.CreateCommand("adfParameterGet", connection);
				get.Parameters["@Group"].Value = "Pjm5";
				get.Parameters["@Name"].Value = "WorkTime";
				get.ExecuteNonQuery();
				Assert.Equal(Convert.ToInt32(Database("SELECT Value FROM Parameter WHERE GroupName = 'Pjm5' AND Name = 'WorkTime'")), get.Parameters["@Value"].Value);

				// An empty string stays an empty string, as on a direct connection.
				Database("INSERT INTO Parameter (GroupName, Name, Value, ValueBaseType) VALUES ('Test', @p0, 'x', 'nvarchar')", mark);
				AdfCommand clear = AdfCommand.CreateCommand("adfParameterSet", connection);
				clear.Parameters["@Group"].Value = "Test";
				clear.Parameters["@Name"].Value = mark;
				clear.Parameters["@Value"].Value = string.Empty;
				clear.ExecuteNonQuery();
				Assert.Equal(string.Empty, Database("SELECT Value FROM Parameter WHERE GroupName = 'Test' AND Name = @p0", mark));
				Database("DELETE FROM Parameter WHERE GroupName = 'Test' AND Name = @p0", mark);
			}
		}

		[Fact]
		public void AnXmlReaderReturnsTheProceduresXml()
		{
			Database("INSERT INTO Contact (LastName, IsEmployee, Login) VALUES (@p0, 1, @p0)", mark);
			int employee = Convert.ToInt32(Database("SELECT LAST_INSERT_ID()"));
			Database("INSERT INTO Project (Code, Name) VALUES (@p0, @p0)", mark);
			Database("INSERT INTO LegalCase (ProjectID, Number, Subject, Side) VALUES (LAST_INSERT_ID(), @p0, @p0, 'Истец')", mark);
			Database("INSERT INTO CourtMeeting (LegalCaseID, EmployeeID, Subject, StartTime, EndTime) VALUES (LAST_INSERT_ID(), @p0, @p1, '2025-03-05 10:30', '2025-03-05 11:30')", employee, mark);
			using (AdfConnection connection = Connection("pjm", "pjm"))
			{
				AdfCommand command = AdfCommand.CreateCommand("ExchangeSyncGetCourtMeetings", connection);
				command.Parameters["@EmployeeID"].Value = employee;
				XmlDocument meetings = new XmlDocument();
				meetings.Load(command.ExecuteXmlReader());
				Assert.Equal(mark, meetings.SelectSingleNode("CourtMeetings/CourtMeeting/@FileAs").Value);
			}
		}

		[Fact]
		public void AWrongPasswordIsRefused()
		{
			using (AdfConnection connection = Connection("pjm", "wrong"))
			{
				Assert.Contains("Login failed for user 'pjm'", Assert.Throws<SqlException>(() => Clock(connection)).Message);
			}
		}

		[Fact]
		public void AServiceFaultBringsBackTheServersSqlErrorAndNothingButAnException()
		{
			// A command's SQL error comes back in the output parameters, as a failed login does in the fault's details (above).
			using (AdfConnection connection = Connection("pjm", "pjm"))
			{
				AdfCommand command = connection.CreateCommand("SELECT * FROM " + mark);
				command.CommandType = CommandType.Text;
				Assert.Contains(mark, Assert.Throws<SqlException>(() => command.ExecuteScalar()).Message);
			}

			// Fault details that hold anything but an exception are refused before they are read.
			MemoryStream details = new MemoryStream();
			new BinaryFormatter().Serialize(details, new Version(1, 0));
			byte[] fault = Encoding.UTF8.GetBytes("<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
				"<faultcode>soap:Server</faultcode><faultstring>fault</faultstring><detail><adf-details xmlns=\"urn:seltatia-ru:adf:sqldataservice\">" +
				Convert.ToBase64String(details.ToArray()) + "</adf-details></detail></soap:Fault></soap:Body></soap:Envelope>");
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			string address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
			probe.Stop();
			using (HttpListener server = new HttpListener())
			{
				server.Prefixes.Add(address);
				server.Start();
				server.BeginGetContext(result =>
				{
					HttpListenerResponse response = server.EndGetContext(result).Response;
					response.StatusCode = 500;
					response.ContentType = "text/xml; charset=utf-8";
					response.OutputStream.Write(fault, 0, fault.Length);
					response.Close();
				}, null);
				using (AdfConnection connection = new AdfConnection("Data Source=" + address + "SqlDataService.asmx;Initial Catalog=ProjectMate;User Id=pjm;Password=pjm"))
					Assert.Throws<SerializationException>(() => Clock(connection));
			}
		}

		[Fact]
		public void APasswordChangeTakesEffect()
		{
			Database("CALL master.sp_addlogin(@p0, 'old', NULL, NULL, NULL, NULL)", mark);
			try
			{
				Database("CALL sp_grantdbaccess(@p0, @p0)", mark);
				using (AdfConnection connection = Connection(mark, "old"))
					connection.CreateCommand(string.Empty).ChangePassword("new");
				using (AdfConnection connection = Connection(mark, "new"))
					Clock(connection);
				using (AdfConnection connection = Connection(mark, "old"))
					Assert.Throws<SqlException>(() => Clock(connection));
			}
			finally
			{
				Database("CALL master.sp_droplogin(@p0)", mark);
			}
		}
	}
}
