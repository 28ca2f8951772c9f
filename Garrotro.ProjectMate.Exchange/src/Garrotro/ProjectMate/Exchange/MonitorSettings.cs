using System.Data.SqlClient;
using Garrotro.ProjectMate.Exchange.Properties;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// The settings of one import, read anew for each message: the service's settings, and the mailbox to project
	/// code map of MeetingMapping together with the mailboxes of the projects in the database.
	/// </summary>
	public class MonitorSettings
	{
		private string connectionString = Settings.Default.ConnectionString;
		private bool mailParser = Settings.Default.MailParser;
		private bool skipAttachment = Settings.Default.SkipAttachment;
		private MeetingProjectMap mailboxMapping = new MeetingProjectMap();

		public MonitorSettings()
		{
			using (SqlCommand command = new Db(this).ProjectMailboxes)
			using (SqlConnection connection = command.Connection)
			{
				connection.Open();
				using (SqlDataReader reader = command.ExecuteReader())
					while (reader.Read())
						if (mailboxMapping[reader.GetString(0)] == null)
							mailboxMapping.Add(reader.GetString(0), reader.GetString(1));
			}
		}

		public string ConnectionString
		{
			get { return connectionString; }
		}

		public MeetingProjectMap MailboxMapping
		{
			get { return mailboxMapping; }
		}

		public bool MailParser
		{
			get { return mailParser; }
		}

		public bool SkipAttachment
		{
			get { return skipAttachment; }
		}
	}
}
