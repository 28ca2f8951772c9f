using System;
using System.Data;
using System.Data.SqlClient;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// A database connection: a SQL Server connection, or, when the data source is an http(s)
	/// address, a connection to the SQL data web service, which runs each command for the user
	/// named in the connection string.
	/// </summary>
	public class AdfConnection : IDbConnection
	{
		private readonly SqlConnection nativeConnection;
		private readonly SqlConnectionStringBuilder builder;
		private MasterWebServiceAdapter webService;
		private ConnectionState webServiceState = ConnectionState.Closed;

		public AdfConnection(string connectionString)
		{
			builder = new SqlConnectionStringBuilder(connectionString);
			if (!WebServiceConnection)
				nativeConnection = new SqlConnection(connectionString);
		}

		/// <summary>
		/// A new connection of the current session.
		/// </summary>
		public static AdfConnection CreateConnection()
		{
			return SessionHelper.CreateConnection();
		}

		/// <summary>
		/// True when the data source is the address of the SQL data web service.
		/// </summary>
		public bool WebServiceConnection
		{
			get
			{
				string source = builder.DataSource;
				return source.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || source.StartsWith("https://", StringComparison.OrdinalIgnoreCase);
			}
		}

		public string ConnectionString
		{
			get { return builder.ConnectionString; }
			set { throw new NotSupportedException(); }
		}

		public string UserName
		{
			get { return builder.UserID; }
		}

		public string Password
		{
			get { return builder.Password; }
		}

		/// <summary>
		/// The address of the web service (the data source of a web-service connection).
		/// </summary>
		public string Url
		{
			get { return builder.DataSource; }
		}

		public string Database
		{
			get { return builder.InitialCatalog; }
		}

		public int ConnectionTimeout
		{
			get { return builder.ConnectTimeout; }
		}

		public ConnectionState State
		{
			get { return nativeConnection != null ? nativeConnection.State : webServiceState; }
		}

		public string ServerVersion
		{
			get
			{
				if (nativeConnection != null)
					return nativeConnection.ServerVersion;
				using (AdfCommand command = CreateCommand("SELECT CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128))"))
				{
					command.CommandType = CommandType.Text;
					return (string)command.ExecuteScalar();
				}
			}
		}

		internal SqlConnection NativeConnection
		{
			get { return nativeConnection; }
		}

		internal MasterWebServiceAdapter WebService
		{
			get
			{
				if (webService == null)
					webService = new MasterWebServiceAdapter(true);
				return webService;
			}
		}

		public void Open()
		{
			if (nativeConnection != null)
				nativeConnection.Open();
			else
				webServiceState = ConnectionState.Open;
		}

		public void Close()
		{
			if (nativeConnection != null)
				nativeConnection.Close();
			else
				webServiceState = ConnectionState.Closed;
		}

		public void Dispose()
		{
			Close();
			if (nativeConnection != null)
				nativeConnection.Dispose();
		}

		/// <summary>
		/// A stored-procedure command on this connection; its parameters are added by the caller.
		/// </summary>
		public AdfCommand CreateCommand(string commandText)
		{
			AdfCommand command = new AdfCommand(commandText, this);
			command.CommandType = CommandType.StoredProcedure;
			return command;
		}

		IDbCommand IDbConnection.CreateCommand()
		{
			return new AdfCommand(string.Empty, this);
		}

		IDbTransaction IDbConnection.BeginTransaction()
		{
			return nativeConnection.BeginTransaction();
		}

		IDbTransaction IDbConnection.BeginTransaction(IsolationLevel il)
		{
			return nativeConnection.BeginTransaction(il);
		}

		void IDbConnection.ChangeDatabase(string databaseName)
		{
			nativeConnection.ChangeDatabase(databaseName);
		}
	}
}
