using System.Data;
using System.Data.SqlClient;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// The procedures of the ProjectMate database the monitor calls: each property gives a new command with its
	/// own closed connection and the procedure's parameters.
	/// </summary>
	public class Db
	{
		private MonitorSettings settings;

		public Db(MonitorSettings settings)
		{
			this.settings = settings;
		}

		public SqlCommand IssueImport
		{
			get { return Procedure("IssueImport"); }
		}

		public SqlCommand MailParser
		{
			get { return Procedure("MailParser"); }
		}

		public SqlCommand ProjectMailboxes
		{
			get { return Procedure("ProjectMailboxes"); }
		}

		public SqlCommand BlobCreate
		{
			get { return Procedure("BlobCreate"); }
		}

		public SqlCommand BlobWrite
		{
			get { return Procedure("BlobWrite"); }
		}

		private SqlCommand Procedure(string name)
		{
			SqlCommand command = new SqlCommand(name, new SqlConnection(settings.ConnectionString));
			command.CommandType = CommandType.StoredProcedure;
			command.Connection.Open();
			SqlCommandBuilder.DeriveParameters(command);
			command.Connection.Close();
			return command;
		}
	}
}
