/*
 * Holds the login state of one database connection and everything read through it. Initialize
 * first tries integrated security and otherwise shows a connect dialog. Both paths go through
 * InitializeUser, which checks the clock difference to the server and then stores server,
 * database, user and password. ConnectionString is built lazily from those fields and reused by
 * every later call. Parameter, property and UDF reads each open a fresh connection and run a
 * stored procedure with an output parameter. The cached feature flags and the condition checks are
 * built on those reads, and SqlIdentity carries the SQL login name and password for GetIdentity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Security.Permissions;
using System.Security.Policy;
using System.Security.Principal;
using System.Windows.Forms;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.Services;
using Garrotro.Adf.UI;
using Garrotro.Adf.Security;
using Garrotro.Adf.Properties;
using System.ComponentModel.Design;

namespace Garrotro.Adf
{
	/// <summary>
	/// Instances come only from CreateInstance, because the constructor is private. Many members
	/// read through App.Session rather than this, so they act on whichever session App currently
	/// holds.
	/// </summary>
	public class Session : ISession
	{
		#region Members

		private UserCollection users;
		private string serverName;
		private string databaseName;
		private string userName;
		/// <summary>
		/// Set by InitializeUser, by the connect handler's password-change path and by
		/// ChangePassword. GetConnectionStringInternal embeds it, and GetIdentity passes it to
		/// SqlIdentity.
		/// </summary>
		internal string password;
		private Hashtable sessionState;
		/// <summary>
		/// Cached connection string. Null or empty means the next ConnectionString read rebuilds it
		/// from the stored fields, and ChangePassword clears it for that reason.
		/// </summary>
		private string connectionString;
		private UserParameterCollection userParameters;
    private string _serverVersion;
    
    private LastDocumentManager lastDocumentsManager;
    private ButtonMenuManager buttonMenuManager;
    private bool? _advancedTimeExpenseForm;
    /// <summary>
    /// Read once from group "Pjm5" with default false, so a missing or DBNull value yields false.
    /// Setting it to null makes the next read query the database again.
    /// </summary>
    public bool? AdvancedTimeExpenseform
		{
			get
			{
				if (!_advancedTimeExpenseForm.HasValue)
					_advancedTimeExpenseForm = (bool) App.Session.GetParameterValue("Pjm5",
																																					"AdvancedTimeExpensesForm", false);
				return _advancedTimeExpenseForm;
			}
			set { _advancedTimeExpenseForm = value; }
		}

		private bool? _EnabledTasks;
		/// <summary>
		/// A DBNull parameter counts as enabled, so an unset "EnabledTasks" reads as true. The
		/// result is cached until the setter replaces it.
		/// </summary>
		public bool? EnabledTasks
		{
			get
			{
				if (!_EnabledTasks.HasValue)
				{
					object res = App.Session.GetParameterValue("Pjm6",
					                                           "EnabledTasks");
					_EnabledTasks = (res == DBNull.Value) || ((bool) res == true);
				}
				return _EnabledTasks;
			}
			set { _EnabledTasks = value; }
		}

		private bool? _EnabledServiceRequest;
		/// <summary>
		/// Same rule as EnabledTasks: DBNull means enabled, and the value is cached after the first
		/// read.
		/// </summary>
		public bool? EnabledServiceRequest
		{
			get
			{
				if (!_EnabledServiceRequest.HasValue)
				{
					object res = App.Session.GetParameterValue("Pjm6",
					                                           "EnabledServiceRequest");
					_EnabledServiceRequest = (res == DBNull.Value) || ((bool) res == true);
				}
				return _EnabledServiceRequest;
			}
			set { _EnabledServiceRequest = value; }
		}


		private bool? _UseNorms;
		/// <summary>
		/// There is no setter, so once read the value stays fixed for the lifetime of this session
		/// object.
		/// </summary>
		public bool? UseNorms
		{
			get
			{
				if (!_UseNorms.HasValue)
				{
					object res = App.Session.GetParameterValue("Pjm7",
					                                           "UseNorms");
					_UseNorms = (res == DBNull.Value) || ((bool) res == true);
				}
				return _UseNorms;
			}
		}

		private bool? _UseCompanyRelationships;
    public bool? UseCompanyRelationships
		{
			get
			{
				if (!_UseCompanyRelationships.HasValue)
				{
					object res = App.Session.GetParameterValue("Pjm7",
					                                           "UseCompanyRelationships");
					_UseCompanyRelationships = (res == DBNull.Value) || ((bool) res == true);
				}
				return _UseCompanyRelationships;
			}
		}

		/// <summary>
		/// Delegates to App.Session, not to any particular instance, so the result follows the
		/// session App currently holds.
		/// </summary>
		public static bool? UseCompanyRelationshipsStatic
		{
			get { return App.Session.UseCompanyRelationships; }
		}

		/// <summary>
		/// DBNull counts as enabled, and reversed inverts the answer. For example, a stored false
		/// with reversed true returns true.
		/// </summary>
		public bool CheckCondition(string parameterName, string parameterGroup,
		                           bool reversed = false
			)
		{
			object res = App.Session.GetParameterValue(parameterGroup,
			                                           parameterName);
			bool enabled = (res == DBNull.Value || (bool) res == true);
			return reversed ? !enabled : enabled;
		}

		/// <summary>
		/// Ordinal comparison is case-sensitive, so two codes differing only in letter case count
		/// as different. The value is never null despite the nullable type.
		/// </summary>
		public static bool? BaseCurrencyEqualsNationalStatic
		{
			get
			{
				return string.Compare(GlobalSettings.BaseCurrency,
				                      GlobalSettings.NationalCurrency,
				                      StringComparison.Ordinal) == 0;
			}
		}

		public bool CheckCondition(bool parameterVisible, string parameterTablename,
		                           string parameterColumn, string parameterFilter,
		                           string parameterValue
			)
		{
			try
			{
				string commandText = String.Format("SELECT [{0}] FROM [{1}] WHERE {2}",
				                                   QuoteIdentifier(parameterColumn),
				                                   QuoteIdentifier(parameterTablename),
				                                   parameterFilter.Replace("'", "^"));
				string val;
				// Only one assert may be active per stack frame, so each RevertAssert must come
				// before the next Assert. The SQL permission covers opening and executing, with
				// SkipVerification asserted in between. The key restriction stops a "Persist
				// Security Info=" key from being used with this connection string.
				var sqlPerm =
					new SqlClientPermission(
						PermissionState.None);
				sqlPerm.Add(
					ConnectionString,
					"Persist Security Info=",
					KeyRestrictionBehavior.PreventUsage);
				var secPerm =
					new SecurityPermission(
						SecurityPermissionFlag.SkipVerification);

				sqlPerm.Assert();

				using (
					AdfConnection
						con = App.Session.CreateConnection())
				{
					con.Open();
					// A successful open is taken as proof that the application is online again.
					App.Offline = false;

					CodeAccessPermission.RevertAssert();
					secPerm.Assert();

					using (
						AdfCommand
							cmd = App.DataManager.GetCommand(
								"adfGetValueForCommands"))
					{
						cmd.Parameters["@RequestString"].Value = commandText;
						cmd.Parameters["@Output"].Value = DBNull.Value;
						cmd.Parameters["@Output"].Direction =
							ParameterDirection.Output;
						cmd.Connection = con;

						CodeAccessPermission.RevertAssert();
						sqlPerm.Assert();
						cmd.ExecuteNonQuery();
						CodeAccessPermission.RevertAssert();

						val =
							cmd.Parameters["@Output"].Value.ToString();
					}
				}
				// Plain string equality, so the comparison is case-sensitive. A DBNull output
				// becomes "" through ToString. Example: visible true, value "1", output "1" gives
				// true, and output "0" gives false.
				return parameterVisible ? val.Equals(parameterValue) : !val.Equals(parameterValue);
			}
			catch (SqlException)
			{
				// Only when not already offline does it try to go online, marking the app offline
				// if that fails. It then falls through to the fallback, so a visible-when
				// condition shows while the server is unreachable.
				if (!App.Offline)
				{
					bool ok = App.TrySetOnline();
					if (!ok)
						App.Offline = true;
				}
			}
			return parameterVisible;
		}

		/// <summary>
		/// Doubles closing brackets so the name stays inside the caller's [ ]: "a]b" becomes
		/// "a]]b". Null passes through unchanged.
		/// </summary>
		private static string QuoteIdentifier(string identifier)
		{
			return identifier == null ? null : identifier.Replace("]", "]]");
		}

		public bool CheckCondition(XmlNode conditionNode)
		{
			// A "visible-when" element builds the Parameter with true and any other element name
			// with false. That flag later decides whether a match means true or false.
			var parameter = conditionNode.Name == "visible-when" ? new Parameter(conditionNode, true) : new Parameter(conditionNode, false);
			bool result;
			if (parameter.ParameterType == ParameterType.Class)
			{
				result =
					CheckCondition(parameter.ParameterVisible,
					               parameter.ClassName,
					               parameter.PropertyName,
					               parameter.ParameterValue);
			}
			else
			{
				result = CheckCondition(parameter.ParameterVisible,
				                        parameter.ParameterTablename,
				                        parameter.ParameterColumn,
				                        parameter.ParameterFilter,
				                        parameter.ParameterValue);
			}
			return result;
		}

		/// <summary>
		/// Resolves the type and calls the property getter with a null target, so the property must
		/// be static. Both sides are lower-cased before comparing, so "True" matches "true".
		/// </summary>
		public bool CheckCondition(bool parameterVisible, string className, string propertyName,
		                           string parameterValue)
		{
			bool result;
			Type type = Common.ResolveType(className);
			PropertyInfo propInfo = type.GetProperty(propertyName);
			MethodInfo mc = propInfo.GetGetMethod();
			object val = mc.Invoke(null, null);
			string s = val.ToString();
			result = parameterVisible ? s.ToLower().Equals(parameterValue.ToLower()) : !s.ToLower().Equals(parameterValue.ToLower());
			return result;
		}

		#endregion

		#region Constructors and Destructors

		private Session()
		{
		}

    /// <summary>
    /// The change is issued with the current, old credentials. Only afterwards is the new password
    /// stored and the cached string cleared, so the next ConnectionString read embeds the new
    /// password.
    /// </summary>
    public void ChangePassword(string newPassword)
    {
      AdfCommand cmd = new AdfCommand(string.Empty, new AdfConnection(ConnectionString));
      cmd.ChangePassword(newPassword);
      password = newPassword;
      connectionString = null;
    }

		#endregion

		/// <summary>
		/// Guid.Empty marks "not yet loaded" for the Guid property.
		/// </summary>
		private Guid guid = Guid.Empty;

		/// <summary>
		/// Gets last document manager.
		/// </summary>
		/// <value>The last documents manager.</value>
		public LastDocumentManager LastDocumentsManager
		{
			get
			{
				if (lastDocumentsManager == null)
					lastDocumentsManager = new LastDocumentManager();
				return lastDocumentsManager;
			}
		}


		public ButtonMenuManager ButtonMenuManager {
			get
			{
				if(buttonMenuManager == null)
					buttonMenuManager = new ButtonMenuManager();
				return buttonMenuManager;
			}
		}

		/// <summary>
		/// Returns the static User.Current, which InitializeUser sets up through User.Initialize.
		/// It is not stored on this session.
		/// </summary>
		public global::Garrotro.Adf.Security.User User
		{
			get { return global::Garrotro.Adf.Security.User.Current; }
		}

		IUser ISession.User
		{
			get { return User; }
		}

		public UserCollection Users
		{
			get
			{
				if (users == null)
					users = new UserCollection();
				return users;
			}
		}

		public string Server
		{
			get { return serverName; }
		}

		public string Database
		{
			get { return databaseName; }
		}

		/// <summary>
		/// Gets the version of the database server.
		/// </summary>
		public string ServerVersion
		{
			get
			{
        // Opens a connection only while the cached value is null or empty, so the first successful
        // read is reused.
        if(string.IsNullOrEmpty(_serverVersion))
				  using (AdfConnection con = CreateConnection())
				  {
					  con.Open();
					  _serverVersion = con.ServerVersion;
				  }
				return _serverVersion;
			}
		}


		public Guid Guid
		{
			get
			{
				// Loaded from parameter group "Instance", name "Instance", and cast to Guid. A
				// stored Guid.Empty would be queried again on every access.
				if (guid == Guid.Empty)
					guid = (Guid) GetParameterValue("Instance", "Instance");
				return guid;
			}
		}

		public string InstanceUserDataPath
		{
			get
			{
				// Folder under the user application-data path named after the current session's
				// Guid. It is created on first use, so the returned path exists.
				var instanceUserPath = Path.Combine(App.UserAppDataPath, App.Session.Guid.ToString());
				if (!Directory.Exists(instanceUserPath))
					Directory.CreateDirectory(instanceUserPath);
				return instanceUserPath;
			}
		}

		public IDictionary State
		{
			get
			{
				// Created on first access and kept for the session's lifetime. Callers share this
				// one Hashtable.
				if (sessionState == null)
					sessionState = new Hashtable();
				return sessionState;
			}
		}

		public UserParameterCollection UserParameters
		{
			get
			{
				if (userParameters == null)
					userParameters = new UserParameterCollection();
				return userParameters;
			}
		}

		public object GetParameterValue(string parameterName)
		{
			// Shortcut for the default group "Parameter".
			return GetParameterValue("Parameter", parameterName);
		}

		public object GetParameterValue(string groupName, string parameterName, object defaultValue)
		{
			object value;
			value = GetParameterValue(groupName, parameterName);
			// Both null and DBNull fall back to defaultValue. For example, an unset
			// Pjm6/MaxPoolSize with default 0 returns 0.
			if ((value != null) && (value != DBNull.Value))
				return value;
			return defaultValue;
		}

		public void SetParameterValue(string parameterName, object value)
		{
			SetParameterValue("Parameter", parameterName, value);
		}

		public object GetDatabasePropertyValue(string propertyName)
		{
			var sqlPerm =
				new SqlClientPermission(
					PermissionState.None);
			sqlPerm.Add(
				ConnectionString,
				"Persist Security Info=",
				KeyRestrictionBehavior.PreventUsage);
			var secPerm =
				new SecurityPermission(
					SecurityPermissionFlag.SkipVerification);

			sqlPerm.Assert();

			using (
				AdfConnection con =
					App.Session.CreateConnection())
			{
				con.Open();

				CodeAccessPermission.RevertAssert();
				secPerm.Assert();

				using (AdfCommand cmd = App.DataManager.GetCommand("adfDatabasePropertyGet"))
				{
					cmd.Parameters["@Name"].Value = propertyName;
					cmd.Parameters["@Value"].Value = DBNull.Value;
					cmd.Connection = con;

					CodeAccessPermission.RevertAssert();
					sqlPerm.Assert();

					cmd.ExecuteNonQuery();

					CodeAccessPermission.RevertAssert();

					return cmd.Parameters["@Value"].Value;
				}
			}
		}

		public object GetParameterValue(string groupName, string parameterName)
		{
			var sqlPerm =
				new SqlClientPermission(
					PermissionState.None);
			sqlPerm.Add(
				ConnectionString,
				"Persist Security Info=",
				KeyRestrictionBehavior.PreventUsage);
			var secPerm =
				new SecurityPermission(
					SecurityPermissionFlag.SkipVerification);

			sqlPerm.Assert();

			using (
				AdfConnection con =
					App.Session.CreateConnection())
			{
				con.Open();

				CodeAccessPermission.RevertAssert();
				secPerm.Assert();

				using (AdfCommand cmd = App.DataManager.GetCommand("adfParameterGet"))
				{
					cmd.Parameters["@Group"].Value = groupName;
					cmd.Parameters["@Name"].Value = parameterName;
					cmd.Parameters["@Value"].Value = DBNull.Value;
					cmd.Connection = con;

					CodeAccessPermission.RevertAssert();
					sqlPerm.Assert();

					cmd.ExecuteNonQuery();

					CodeAccessPermission.RevertAssert();

					return cmd.Parameters["@Value"].Value;
				}
			}
		}

		public void SetParameterValue(string groupName, string parameterName, object value)
		{
			using (AdfConnection con = App.Session.CreateConnection())
			{
				con.Open();
				using (AdfCommand cmd = App.DataManager.GetCommand("adfParameterSet"))
				{
					cmd.Connection = con;
					cmd.Parameters["@Group"].Value = groupName;
					cmd.Parameters["@Name"].Value = parameterName;
					cmd.Parameters["@Value"].Value = value;
					cmd.ExecuteNonQuery();
					if ((int) cmd.Parameters["@RETURN_VALUE"].Value != 0)
						throw new ArgumentException("specified parameter does not exist.");
				}
			}
		}

		public object GetUdfValue(string className, int id, string udfName)
		{
			var sqlPerm =
				new SqlClientPermission(
					PermissionState.None);
			sqlPerm.Add(
				ConnectionString,
				"Persist Security Info=",
				KeyRestrictionBehavior.PreventUsage);
			var secPerm =
				new SecurityPermission(
					SecurityPermissionFlag.SkipVerification);

			sqlPerm.Assert();

			using (
				AdfConnection con =
					App.Session.CreateConnection())
			{
				con.Open();

				CodeAccessPermission.RevertAssert();
				secPerm.Assert();

				using (AdfCommand cmd = App.DataManager.GetCommand("pjm5UDFGet"))
				{
					cmd.Parameters["@Class"].Value = className;
					cmd.Parameters["@ID"].Value = id;
					cmd.Parameters["@Name"].Value = udfName;
					cmd.Parameters["@Value"].Value = DBNull.Value;
					cmd.Connection = con;

					CodeAccessPermission.RevertAssert();
					sqlPerm.Assert();

					cmd.ExecuteNonQuery();

					CodeAccessPermission.RevertAssert();

					return cmd.Parameters["@Value"].Value;
				}
			}
		}

		/// <summary>
		/// With integrated security this returns the current Windows identity; otherwise it returns
		/// a SqlIdentity built from the stored user name and password.
		/// </summary>
		public IIdentity GetIdentity(Evidence evidence)
		{
			if (App.Context.IntegratedSecurity)
				return WindowsIdentity.GetCurrent();
			return new SqlIdentity(userName, password);
		}

		/// <summary>
		/// Every call returns a new, unopened connection, so the caller opens and disposes it.
		/// </summary>
		public AdfConnection CreateConnection()
		{
			return new AdfConnection(ConnectionString);
		}

		#region Static Methods

		/// <summary>
		/// Returns null when Initialize reports failure, so callers must check before use.
		/// </summary>
		public static Session CreateInstance()
		{
			Session result = new Session();
			if (result.Initialize())
				return result;
			return null;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Holding Shift skips the integrated-security attempt and goes straight to the dialog.
		/// That attempt also needs a non-empty default server and database. Its errors are only
		/// logged before falling back to the dialog.
		/// </summary>
		internal bool Initialize()
		{
			bool ok;

			ok = false;
			// if integrated security is present and application runs on a workstation that is logged into
			// the the same domain as the server, we need not to ask for database, server user name and password
			if (App.Context.IntegratedSecurity && ((Control.ModifierKeys & Keys.Shift) == 0))
			{
				databaseName = App.Context.DefaultDatabase;
				serverName = App.Context.DefaultServer;
				if ((databaseName.Length != 0) && (serverName.Length != 0))
					try
					{
						InitializeUser(string.Empty, string.Empty, serverName, databaseName);
						ok = true;
					}
					catch (Exception e)
					{
						App.LogError(e);
					}
			}
			if (!ok)
			{
				// next try: ask for database server and user name (integrated security cannot be used)
				App.Context.IntegratedSecurity = false;
				// Any failure sets e.Cancel to tell the dialog the attempt failed. For SQL error
				// numbers 18488 and 18487, server, database and password are stored first so
				// ChangePassword can build a connection string. userName already holds the typed
				// login, because InitializeUser sets it before connecting.
				ConnectEventHandler connect =
					delegate(object o, ConnectEventArgs e)
					{
						try
						{
							InitializeUser(e.User,
														 e.Password, 
														 e.Server,
														 e.Database);
						} catch (SqlException ex)
						{
							App.ShowError(ex);
							e.Cancel = true;
							switch(ex.Number)
							{
								case 18488:
								case 18487:
									serverName = e.Server;
									databaseName = e.Database;
									password = e.Password;
									using (var cp = new ChangePassword(userName))
									{
										if (cp.ShowDialog(Form.ActiveForm) ==
												DialogResult.OK)
										{
											App.ShowMessage(SR.GetString("PasswordChanged"));
										}
									}
									break;
								default:
									break;
							}
							
						}
						catch (Exception ex)
						{
							App.ShowError(ex);
							e.Cancel = true;
						}
					};
				ok = ConnectDialog.Connect(connect);
			}
			if (ok)
			{
				// load custom application settings from the database
				if (!App.IsInternalApplication)
					try
					{
						using (AdfConnection cn = CreateConnection())
						{
							cn.Open();
							using (AdfCommand cmd = cn.CreateCommand("adfApplicationSettingsRead"))
							{
								cmd.CommandType = CommandType.StoredProcedure;
								object result = cmd.ExecuteScalar();
								if (result != DBNull.Value)
									App.Settings.LoadXml((string) result);
							}
						}
					}
					catch
					{
					}
				// Registration happens only after a successful login.
				ServiceManager.Add(typeof (ISession), this);
			}
			return ok;
		}

		public string ConnectionString
		{
			get
			{
				// Built on demand from the fields InitializeUser stored. Unlike the validation
				// connection, it uses the App.UseConnectionPooling setting.
				if (string.IsNullOrEmpty(connectionString))
					connectionString = GetConnectionStringInternal();
				return connectionString;
			}
		}

		string ISession.ConnectionString
		{
			get { return ConnectionString; }
		}

		private static string QuoteValue(string value)
		{
			// Doubles double quotes so a value stays inside its "...": a"b becomes a""b.
			return value == null ? null : value.Replace("\"", "\"\"");
		}

		private string GetConnectionStringInternal()
		{
			// Application name in the form "Product (version;language-tag)", for example "App
			// (3.0;en-US)".
			string appName =
				string.Format(
					"{0} ({1};{2})",
					App.ProductName,
					App.Version,
					App.CurrentUICulture.IetfLanguageTag);
			if (App.Context.IntegratedSecurity)
				return
					"Integrated Security=SSPI;Data Source=\"" + serverName + "\";Initial Catalog=\"" +
					databaseName + "\";Pooling=" + App.UseConnectionPooling.ToString() +
					";Workstation Id=\"" + Environment.MachineName +
					"\";Application Name=\"" + appName + "\";";
			return
				"Data Source=\"" + serverName + "\";Initial Catalog=\"" + databaseName + "\";User Id=\"" +
				QuoteValue(userName) + "\";Password=\"" + QuoteValue(password) + "\";Pooling=" + App.UseConnectionPooling.ToString() +
				";Workstation Id=\"" + Environment.MachineName +
				"\";Application Name=\"" + appName + "\";";
		}

    /// <summary>
    /// GetParameterValue reads ConnectionString first, so the cached field is built before the
    /// append. A value of 50 appends Max Pool Size="50";. The addition lives only in the cached
    /// field, so clearing it (as ChangePassword does) drops it until this runs again.
    /// </summary>
    public void UpdateConnectionString()
    {
      int maxPoolSize = (int)App.Session.GetParameterValue("Pjm6",
                                                                  "MaxPoolSize",
                                                                  0);
      string add = string.Empty;
      if (maxPoolSize > 0) add = "Max Pool Size=\"" + maxPoolSize + "\";";
      else return;
      connectionString += add;
    }

		/// <summary>
		/// An empty user selects SSPI and takes userName from the Windows account; otherwise a SQL
		/// login is used. This validation string always uses Pooling=false. server, database and
		/// password are stored only after CheckTimeSync and User.Initialize succeed, while userName
		/// and the IntegratedSecurity flag change earlier.
		/// </summary>
		private void InitializeUser(string user, string password, string server,
		                            string database)
		{
			string connection;
			string appName =
				string.Format(
					"{0} ({1};{2})",
					App.ProductName,
					App.Version,
					App.CurrentUICulture.IetfLanguageTag);
			// no user name specified, so we will try integrated security
			if (string.IsNullOrEmpty(user))
			{
				connection =
					"Integrated Security=SSPI;Data Source=\"" + server + "\";Initial Catalog=\"" + database +
					"\";Pooling=false;Workstation Id=\"" + Environment.MachineName +
					"\";Application Name=\"" + appName + "\";";
				App.Context.IntegratedSecurity = true;
				userName = WindowsIdentity.GetCurrent().Name;
			}
			else
			// user name is specified, so we will try to use a named login
			{
				connection =
					"Data Source=\"" + server + "\";Initial Catalog=\"" + database + "\";User Id=\"" + QuoteValue(user) +
					"\";Password=\"" + QuoteValue(password) + "\";Pooling=false;Workstation Id=\"" +
					Environment.MachineName + "\";Application Name=\"" + appName + "\";";
				App.Context.IntegratedSecurity = false;
				userName = user;
			}
			CheckTimeSync(connection);
			global::Garrotro.Adf.Security.User.Initialize(connection);
			serverName = server;
			databaseName = database;
			this.password = password;
		}


		/// <summary>
		/// Compares the server's UTC time with local UTC and throws Resources.TimeSync beyond 5
		/// minutes either way. Example: server 10:00 and client 10:06 gives d = -6, so it throws.
		/// </summary>
		private static void CheckTimeSync(string connectionS)
		{
			using (AdfConnection cn = new AdfConnection(connectionS))
			{
				cn.Open();
				using (AdfCommand cmd = cn.CreateCommand("SELECT GETUTCDATE()"))
				{
					cmd.CommandType = CommandType.Text;
					object val = null;
					try
					{
						val = cmd.ExecuteScalar();
					}
					catch (Exception ex)
					{
						// First maps the WSE910/WSE065 message chain to an update message. Then
						// the WSE910/WSE066 chain becomes TimeSync, and anything else is rethrown
						// unchanged.
						WSE910WSE065Check(ex);

						if (ex.InnerException != null && ex.Message.StartsWith("WSE910:")
							&& ex.InnerException.InnerException != null && ex.InnerException.InnerException.Message.StartsWith("WSE066:"))
							throw new Exception(Resources.TimeSync);
						throw;
					}

					if (val != null && val != DBNull.Value)
					{
						DateTime server = (DateTime)val;
						DateTime client = DateTime.Now.ToUniversalTime();
						double d = (server - client).TotalMinutes;
						if (Math.Abs(d) > 5)
							throw new Exception(Resources.TimeSync);
					}
				}
			}
		}

		/// <summary>
		/// Acts only when the outer message and the inner exception's inner message start with the
		/// given prefixes. OS major version 6 selects one resource message and any other version
		/// the second, with the original exception kept as inner.
		/// </summary>
		private static void WSE910WSE065Check(Exception ex)
		{
			if (ex.InnerException != null && ex.Message.StartsWith("WSE910")
				&& ex.InnerException.InnerException != null && ex.InnerException.InnerException.Message.StartsWith("WSE065"))
			{
				OperatingSystem osInfo = Environment.OSVersion;
				if (osInfo.Version.Major == 6)
					throw new Exception(Resources.SystemRequiresUpdate, ex);
				
				throw new Exception(Resources.SystemRequiresUpdateXP, ex);
			}
		}

		#endregion
  }

	#region SqlIdentity class

	/// <summary>
	/// IsAuthenticated is always true and AuthenticationType is always "Basic". Name and Password
	/// return exactly the strings passed to the constructor.
	/// </summary>
	public class SqlIdentity : IIdentity
	{
		public SqlIdentity(string userName, string password)
		{
			this.userName = userName;
			this.password = password;
		}

		public bool IsAuthenticated
		{
			get { return true; }
		}

		private string userName;

		public string Name
		{
			get { return userName; }
		}

		public string AuthenticationType
		{
			get { return "Basic"; }
		}

		private string password;

		public string Password
		{
			get { return password; }
		}
	}

	#endregion
}
