using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using ExchangeApp.EWS;
using Exchange2007;
using Garrotro.ProjectMate.Exchange.Properties;
using Xunit;

namespace Garrotro.Tests.MailboxMonitor
{
	/// <summary>
	/// Passes of the mailbox monitor (Garrotro.ProjectMate.Exchange) over the Exchange 2007 stand-in, started on the port of the service's UrlEWS
	/// with a fresh mailbox per test, and the database of the service's ConnectionString.
	/// </summary>
	public class MailboxMonitorTests : IDisposable
	{
		static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";
		readonly string _store = Path.Combine(Path.GetTempPath(), "mailmon-" + Guid.NewGuid().ToString("N"));
		readonly string _mark = Guid.NewGuid().ToString("N").Substring(0, 12);
		readonly HttpListener _exchange;

		public MailboxMonitorTests()
		{
			_exchange = ExchangeServer.Start(new Uri(Settings.Default.UrlEWS).Port, _store);
		}

		public void Dispose()
		{
			_exchange.Close();
			Settings.Default.Reload();
			Directory.Delete(_store, true);
		}

		[Fact]
		public void UnreadMailToAProjectsMailboxBecomesAnIssueOfThatProjectWithItsAttachments()
		{
			string mailbox = Project();
			Put("1", Message(mailbox, "Printer broken " + _mark, "<p>The printer is <b>broken</b>.</p>",
				new XElement(T + "FileAttachment", new XElement(T + "Name", "note.txt"), new XElement(T + "Content", "aGVsbG8=")),
				new XElement(T + "ItemAttachment", new XElement(T + "Name", "original"),
					new XElement(T + "Message", new XElement(T + "MimeContent", "U3ViamVjdDogaGk=")))));

			new MailBoxMonitorEWS().Run();

			object[] issue = Query("SELECT i.ID, i.Subject, i.Comments, i.EmailFrom FROM Issue i JOIN Project p ON p.ID = i.ProjectID WHERE p.Code = @p0", _mark).Single();
			Assert.Equal(new object[] { "Printer broken " + _mark, "The printer is broken.", "anna@example.com" }, issue.Skip(1));
			Assert.Equal(new[] { "note.txt:hello", "original.msg:Subject: hi" },
				Query("SELECT CONCAT(Name, ':', CAST(Data AS CHAR)) FROM Attachment WHERE DocumentClass = 5 AND DocumentID = @p0 ORDER BY ID", issue[0]).Select(r => r[0]));
			Assert.Equal("true", (string)XElement.Load(Path.Combine(_store, "inbox", "1.xml")).Element(T + "IsRead"));
		}

		[Fact]
		public void MailNoProjectTakesGoesToBadMailAndAFailingMailIsReportedToTheAdministrator()
		{
			Settings.Default["Administrator"] = "admin@example.com";
			Put("1", Message("nobody-" + _mark + "@example.com", "No project " + _mark, "text"));
			Put("2", Message(Project(), "No body " + _mark, null));

			new MailBoxMonitorEWS().Run();

			Assert.Equal(new[] { "1.xml", "2.xml" }, Directory.GetFiles(Path.Combine(_store, "inbox", "Bad Mail")).Select(Path.GetFileName).OrderBy(f => f));
			Assert.Empty(Query("SELECT ID FROM Issue WHERE Subject LIKE @p0", "%" + _mark));
			XElement alert = Sent().Single();
			Assert.Equal("admin@example.com", (string)alert.Element(T + "ToRecipients").Element(T + "Mailbox").Element(T + "EmailAddress"));
			Assert.StartsWith("Maibox Monitor Error: ", (string)alert.Element(T + "Subject"));
		}

		[Fact]
		public void TheSenderGetsAReplyWithTheIssueNumberWhenSet()
		{
			Settings.Default["SendReplyOnIssueCreate"] = true;
			Put("1", Message(Project(), "Question " + _mark, "text"));

			new MailBoxMonitorEWS().Run();

			XElement reply = Sent().Single();
			Assert.Equal("anna@example.com", (string)reply.Element(T + "ToRecipients").Element(T + "Mailbox").Element(T + "EmailAddress"));
			Assert.Equal("RE: Question " + _mark, (string)reply.Element(T + "Subject"));
			Assert.Contains(_mark + "-", (string)reply.Element(T + "Body"));
		}

		// A project whose code is the test's mark; returns its mailbox.
		string Project()
		{
			string mailbox = _mark + "@example.com";
			Query("INSERT INTO Project (Code, Name, Mailbox) VALUES (@p0, @p0, @p1)", _mark, mailbox);
			return mailbox;
		}

		static XElement Message(string to, string subject, string html, params XElement[] attachments)
		{
			return new XElement(T + "Message", new XElement(T + "Subject", subject),
				html == null ? null : new XElement(T + "Body", new XAttribute("BodyType", "HTML"), html),
				attachments.Length == 0 ? null : new XElement(T + "Attachments", attachments),
				new XElement(T + "ToRecipients", new XElement(T + "Mailbox", new XElement(T + "EmailAddress", to))),
				new XElement(T + "From", new XElement(T + "Mailbox", new XElement(T + "EmailAddress", "anna@example.com"))));
		}

		void Put(string name, XElement message)
		{
			message.Save(Path.Combine(_store, "inbox", name + ".xml"));
		}

		IEnumerable<XElement> Sent()
		{
			return Directory.GetFiles(Path.Combine(_store, "sentitems")).Select(XElement.Load);
		}

		static List<object[]> Query(string sql, params object[] values)
		{
			using (SqlConnection connection = new SqlConnection(Settings.Default.ConnectionString))
			using (SqlCommand command = new SqlCommand(sql, connection))
			{
				for (int i = 0; i < values.Length; i++)
					command.Parameters.AddWithValue("@p" + i, values[i]);
				connection.Open();
				List<object[]> rows = new List<object[]>();
				using (SqlDataReader reader = command.ExecuteReader())
					while (reader.Read())
					{
						object[] row = new object[reader.FieldCount];
						reader.GetValues(row);
						rows.Add(row);
					}
				return rows;
			}
		}
	}
}
