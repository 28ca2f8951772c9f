using System;
using System.Data;
using System.Data.SqlClient;
using Garrotro.Adf;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a Microsoft SQL Server.
	/// </summary>
	public class SqlServer : DbObject
	{
		bool integratedSecurity;
		string userName;
		string password;
		DatabaseCollection databases;
		LoginCollection logins;
		AdfCommand sp_addlogin;
		AdfCommand sp_grantlogin;
		AdfCommand sp_defaultdb;
		AdfCommand sp_denylogin;
		AdfCommand sp_droplogin;
		AdfConnection connection;
		string db_name;

		internal SqlServer(string instanceName) : base(instanceName)
		{
			integratedSecurity = true;
			InitializeComponent();
		}

		internal SqlServer(string instanceName, string userName, string password) : base(instanceName)
		{
			this.integratedSecurity = false;
			this.userName = userName;
			this.password = password;
			InitializeComponent();
		}	

		/// <summary>
		/// Reading Connection here opens a connection while the object is still being constructed.
		/// </summary>
		void InitializeComponent()
		{
			sp_addlogin = new AdfCommand(@"dbo.[sp_addlogin]", Connection);
			sp_addlogin.CommandType = CommandType.StoredProcedure;
			sp_addlogin.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
			sp_addlogin.Parameters.Add(new SqlParameter("@passwd", SqlDbType.NVarChar, 128));
			sp_addlogin.Parameters.Add(new SqlParameter("@defdb", SqlDbType.NVarChar, 128));
			sp_addlogin.Parameters.Add(new SqlParameter("@deflanguage", SqlDbType.NVarChar, 128));
			sp_addlogin.Parameters.Add(new SqlParameter("@sid", SqlDbType.VarBinary, 16));
			sp_addlogin.Parameters.Add(new SqlParameter("@encryptopt", SqlDbType.VarChar, 20));
			sp_addlogin.UpdatedRowSource = UpdateRowSource.None;

			sp_grantlogin = new AdfCommand(@"dbo.[sp_grantlogin]", Connection);
			sp_grantlogin.CommandType = CommandType.StoredProcedure;
			sp_grantlogin.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_grantlogin.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
			sp_grantlogin.UpdatedRowSource = UpdateRowSource.None;

			sp_defaultdb = new AdfCommand(@"dbo.[sp_defaultdb]", Connection);
			sp_defaultdb.CommandType = CommandType.StoredProcedure;
			sp_defaultdb.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_defaultdb.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
			sp_defaultdb.Parameters.Add(new SqlParameter("@defdb", SqlDbType.NVarChar, 128));
			sp_defaultdb.UpdatedRowSource = UpdateRowSource.None;

			
			sp_denylogin = new AdfCommand(@"dbo.[sp_denylogin]", Connection);
			sp_denylogin.CommandType = CommandType.StoredProcedure;
			sp_denylogin.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_denylogin.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
			sp_denylogin.UpdatedRowSource = UpdateRowSource.None;

			sp_droplogin = new AdfCommand(@"dbo.[sp_droplogin]", Connection);
			sp_droplogin.CommandType = CommandType.StoredProcedure;
			sp_droplogin.Parameters.Add(new SqlParameter("@RETURN_VALUE", SqlDbType.Int,0, ParameterDirection.ReturnValue, false, ((System.Byte)(0)), ((System.Byte)(0)), "", DataRowVersion.Current, null));
			sp_droplogin.Parameters.Add(new SqlParameter("@loginame", SqlDbType.NVarChar, 128));
		}

		/// <summary>
		/// Gets parent <see cref="SqlServer"/> object.
		/// </summary>		
		public override SqlServer Server
		{
			get { return this; }
		}

		#region Public Members
		/// <summary>
		/// Establishes connection to database server instance.
		/// </summary>
		public void Connect()
		{
			// The field is assigned only after Open succeeds, so a failed open leaves the previous
			// state unchanged; the previous connection is closed.
			AdfConnection conn = new AdfConnection(this.ConnectionString);
			conn.Open();
			Disconnect();
			this.connection = conn;
		}

		/// <summary>
		/// Disconnects from database server instance.
		/// </summary>
		public void Disconnect()
		{
			if (connection != null)
			{
				connection.Dispose();
				connection = null;
			}
		}

		/// <summary>
		/// Unregisters database server instance.
		/// </summary>
		public void Unregister()
		{
			Disconnect();            
			// Removal matches by type and case-insensitive instance name.
			Application.Servers.Remove(this);                
		}
		#endregion Public Members

		#region Internal Members
		
		internal AdfConnection Connection
		{
			get
			{
				EnsureConnection();
				return connection;
			}
		}
		#endregion Internal Members
	
		#region Public Properties
		/// <summary>
		/// Gets connection string.
		/// </summary>
		public string ConnectionString
		{
			get 
			{
				if (IntegratedSecurity)
				{
					// The name is wrapped in double quotes; a value containing a double quote
					// would break the connection string.
					return String.Format(@"Data Source=""{0}"";Integrated Security=SSPI;", Name);
				}
				else
				{
					return String.Format(@"Data Source=""{0}"";User ID=""{1}"";Password=""{2}"";", Name, userName, password);
				}
			}
		}

		public int ExecuteNonQuery(string scriptText)
		{
			using (AdfCommand command = new AdfCommand(scriptText, Connection))
			{
				// Script commands allow 60 seconds each.
				command.CommandTimeout = 60;
				return command.ExecuteNonQuery();
			}
		}

		internal int ExecuteNonQuery(AdfCommand command)
		{
			try
			{
				command.Connection = Connection;
				return command.ExecuteNonQuery();
			}
			finally
			{
				// The shared command is detached after each run, whether or not it succeeds.
				command.Connection = null;
			}
		}

		/// <summary>
		/// Gets flag, p which specifies whether database server instance is connected.
		/// </summary>
		/// <value>Returns <see langword="true"/> if it is, and <see langword="false"/> otherwise.</value>
		public bool Connected
		{
			get { return this.connection != null && this.connection.State == ConnectionState.Open; }
		}		

		/// <summary>
		/// Gets flag, which determines whether windows authentication is used
		/// to connect to database server instance.
		/// </summary>
		public bool IntegratedSecurity
		{
			get { return integratedSecurity; }
		}
		#endregion Public Properties

		#region Public Members
		/// <summary>
		/// Gets collection of databases for this instance.
		/// </summary>
		public DatabaseCollection Databases
		{
			get 
			{
				if (databases == null)
				{
					databases = new DatabaseCollection(this);
				}
				return databases;
			}
		}

		/// <summary>
		/// Gets logins for this database server instance.
		/// </summary>
		public LoginCollection Logins
		{
			get
			{
				if (logins == null)
				{
					logins = new LoginCollection(this);
				}
				return logins;
			}
		}

		/// <summary>
		/// Adds a new Sql-login to this server instance.
		/// </summary>
		/// <param name="loginName">Login name.</param>
		/// <param name="password">Password for login.</param>
		/// <param name="defaultDatabase">Default database for login.</param>
		/// <returns>The <see cref="Login"/> object.</returns>
		public Login AddLogin(string loginName, string password, string defaultDatabase)
		{
			this.sp_addlogin.Parameters["@loginame"].Value = loginName;
			this.sp_addlogin.Parameters["@passwd"].Value = password;
			this.sp_addlogin.Parameters["@defdb"].Value = defaultDatabase;
			ExecuteNonQuery(this.sp_addlogin);
			Logins.Refresh();
			// Refresh reloads immediately; the lookup is by case-insensitive name and returns null
			// if nothing matches.
			return Logins[loginName];                
		}

		/// <summary>
		/// Adds a new Sql-login to this server instance.
		/// </summary>
		/// <param name="loginName">Login name.</param>
		/// <param name="password">Password for login.</param>		
		/// <returns>The <see cref="Login"/> object.</returns>
		public Login AddLogin(string loginName, string password)
		{
			return AddLogin(loginName, password, null);
		}

		/// <summary>
		/// Grants Windows-login access to this database server instance.
		/// </summary>
		/// <param name="loginName">Windows-login name.</param>
		/// <returns>New Windows-login object for this server instance.</returns>
		public Login GrantLogin(string loginName)
		{
			this.sp_grantlogin.Parameters["@loginame"].Value = loginName;
			ExecuteNonQuery(this.sp_grantlogin);
			Logins.Invalidate();
			return Logins[loginName];
		}

		/// <summary>
		/// Drops given login.
		/// </summary>
		/// <param name="loginName">Login name to be dropped.</param>
		public void DropLogin(string loginName)
		{
			this.sp_droplogin.Parameters["@loginame"].Value = loginName;
			ExecuteNonQuery(this.sp_droplogin);
			Logins.Invalidate();
		}

		public void DenyLogin(string loginName)
		{
			this.sp_denylogin.Parameters["@loginame"].Value = loginName;
			ExecuteNonQuery(this.sp_denylogin);
			Logins.Invalidate();
		}
		#endregion Public Members

		#region Private Methods
		void EnsureConnection()
		{
			if (connection == null)
			{
				Connect();
			}
		}

		public string DB_Name
		{
			get
			{
				if (db_name == null)
				{
					// A web-service connection is asked for DB_NAME() directly; otherwise the
					// session value is used. The result is cached after the first read.
					if (Connection.WebServiceConnection)
					{
						using (AdfCommand command = new AdfCommand(@"SELECT DB_NAME()", Connection))
						{
							command.CommandType = CommandType.Text;
							db_name = (string)command.ExecuteScalar();
						}
					}
					else
					{
						db_name = App.Session.Database;
					}
				}
				return db_name;
			}
		}

		#endregion Private Methods
	}
}
