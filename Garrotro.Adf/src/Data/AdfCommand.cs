using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// A database command. Commands read from configuration (a &lt;command&gt; node: text or name
	/// attribute or the node text, type, role, context, timeout, parameter source columns) learn the parameters of their
	/// stored procedure from the server on first use; a command without a connection uses a new
	/// connection of the current session.
	/// </summary>
	public class AdfCommand : IDbCommand, ICloneable
	{
		protected SqlCommand nativeCommand;
		private AdfConnection connection;
		private DataCommandRole dataCommandRole;
		private Guid contextGuid = Guid.Empty;
		private bool deriveParameters;
		private XmlNodeList sourceColumns;

		public AdfCommand(string commandText, AdfConnection connection)
		{
			nativeCommand = new SqlCommand(commandText);
			Connection = connection;
		}

		internal AdfCommand(SqlCommand command)
		{
			nativeCommand = command;
		}

		public AdfCommand(XmlNode node)
		{
			string text = Utils.XmlAttributeValue(node, "text", Utils.XmlAttributeValue(node, "name", node.InnerText.Trim()));
			nativeCommand = new SqlCommand(text);
			string type = Utils.XmlAttributeValue(node, "type", "StoredProcedure").Replace("-", string.Empty);
			nativeCommand.CommandType = (CommandType)Enum.Parse(typeof(CommandType), type, true);
			string timeout = Utils.XmlAttributeValue(node, "timeout");
			if (timeout != null)
				nativeCommand.CommandTimeout = int.Parse(timeout);
			string role = Utils.XmlAttributeValue(node, "role");
			if (role != null)
				dataCommandRole = (DataCommandRole)Enum.Parse(typeof(DataCommandRole), role.Replace("-", string.Empty), true);
			string context = Utils.XmlAttributeValue(node, "context");
			if (context != null)
				contextGuid = new Guid(context);
			deriveParameters = nativeCommand.CommandType == CommandType.StoredProcedure;
			sourceColumns = node.SelectNodes("parameter[@source-column]");
		}

		/// <summary>
		/// A stored-procedure command whose parameters are read from the server at once.
		/// </summary>
		public static AdfCommand CreateCommand(string procedureName, AdfConnection connection)
		{
			AdfCommand command = new AdfCommand(procedureName, connection);
			command.CommandType = CommandType.StoredProcedure;
			command.RefreshParameters();
			return command;
		}

		#region Properties

		public string CommandText
		{
			get { return nativeCommand.CommandText; }
			set { nativeCommand.CommandText = value; }
		}

		public CommandType CommandType
		{
			get { return nativeCommand.CommandType; }
			set { nativeCommand.CommandType = value; }
		}

		public int CommandTimeout
		{
			get { return nativeCommand.CommandTimeout; }
			set { nativeCommand.CommandTimeout = value; }
		}

		public UpdateRowSource UpdatedRowSource
		{
			get { return nativeCommand.UpdatedRowSource; }
			set { nativeCommand.UpdatedRowSource = value; }
		}

		public AdfConnection Connection
		{
			get { return connection; }
			set
			{
				connection = value;
				nativeCommand.Connection = value == null ? null : value.NativeConnection;
			}
		}

		public SqlParameterCollection Parameters
		{
			get
			{
				if (deriveParameters)
				{
					deriveParameters = false;
					EnsureConnection();
					AdfParameterCache.RefreshParameters(this);
					// <parameter name="@X" source-column="Y"/>: the field (or bound control) a parameter takes its value from.
					if (sourceColumns != null)
						foreach (XmlNode parameter in sourceColumns)
							nativeCommand.Parameters[parameter.Attributes["name"].Value].SourceColumn = parameter.Attributes["source-column"].Value;
				}
				return nativeCommand.Parameters;
			}
		}

		public SqlCommand NativeCommand
		{
			get { return nativeCommand; }
		}

		/// <summary>
		/// The job of the command in a document's data provider.
		/// </summary>
		public DataCommandRole DataCommandRole
		{
			get { return dataCommandRole; }
			set { dataCommandRole = value; }
		}

		/// <summary>
		/// The document type for which this command replaces the default command of its role.
		/// </summary>
		public Guid ContextGuid
		{
			get { return contextGuid; }
			set { contextGuid = value; }
		}

		#endregion

		/// <summary>
		/// Gives a command without a connection a new connection of the current session.
		/// </summary>
		protected internal void EnsureConnection()
		{
			if (connection == null)
				Connection = SessionHelper.CreateConnection();
		}

		/// <summary>
		/// Reloads the parameters of the stored procedure (cached per procedure and connection).
		/// </summary>
		public void RefreshParameters()
		{
			deriveParameters = false;
			EnsureConnection();
			nativeCommand.Parameters.Clear();
			AdfParameterCache.RefreshParameters(this);
		}

		#region Parameter binding

		/// <summary>
		/// Assigns the values by position to the parameters other than the return value; missing
		/// values leave their parameters as they are.
		/// </summary>
		public void InitializeParameters(params object[] args)
		{
			if (args == null)
				return;
			int j = 0;
			foreach (SqlParameter p in Parameters)
			{
				if (j >= args.Length)
					break;
				if (p.Direction != ParameterDirection.ReturnValue)
					p.Value = args[j++] ?? DBNull.Value;
			}
		}

		/// <summary>
		/// Takes each parameter's value from the field of the data item named by its source column,
		/// or by its name without the @.
		/// </summary>
		public void InitializeParameters(IDataItem dataItem)
		{
			if (dataItem == null)
				return;
			foreach (SqlParameter p in Parameters)
			{
				if (p.Direction == ParameterDirection.ReturnValue)
					continue;
				string field = p.SourceColumn.Length != 0 ? p.SourceColumn : p.ParameterName.TrimStart('@');
				if (dataItem.Contains(field))
					p.Value = dataItem[field] ?? DBNull.Value;
			}
		}

		public void InitializeParameters(IDataParameter[] args)
		{
			if (args == null)
				return;
			foreach (IDataParameter arg in args)
				Parameters[arg.ParameterName].Value = arg.Value ?? DBNull.Value;
		}

		#endregion

		#region Execution

		/// <summary>
		/// Runs the command on its connection, opening the connection for the call when it is
		/// closed.
		/// </summary>
		private T Run<T>(Func<T> action)
		{
			EnsureConnection();
			bool close = connection.State != ConnectionState.Open;
			if (close)
				connection.Open();
			try
			{
				return action();
			}
			finally
			{
				if (close)
					connection.Close();
			}
		}

		public int ExecuteNonQuery()
		{
			SqlParameterCollection parameters = Parameters;
			return Run(() => connection.WebServiceConnection ? connection.WebService.ExecuteNonQuery(this) : nativeCommand.ExecuteNonQuery());
		}

		/// <summary>
		/// Assigns the arguments by position (past the return value when skipReturnValue is set)
		/// and runs the command.
		/// </summary>
		public int ExecuteNonQuery(object[] args, bool skipReturnValue)
		{
			if (args != null)
			{
				int j = 0;
				foreach (SqlParameter p in Parameters)
				{
					if (j >= args.Length)
						break;
					if (!skipReturnValue || p.Direction != ParameterDirection.ReturnValue)
						p.Value = args[j++] ?? DBNull.Value;
				}
			}
			return ExecuteNonQuery();
		}

		public int ExecuteNonQuery(IDataItem dataItem)
		{
			InitializeParameters(dataItem);
			return ExecuteNonQuery();
		}

		public AdfDataReader ExecuteReader()
		{
			return ExecuteReader(CommandBehavior.Default);
		}

		/// <summary>
		/// A connection opened here is closed with the reader.
		/// </summary>
		public AdfDataReader ExecuteReader(CommandBehavior behavior)
		{
			SqlParameterCollection parameters = Parameters;
			EnsureConnection();
			if (connection.WebServiceConnection)
				return new AdfDataReader(connection.WebService.ExecuteReader(this));
			if (connection.State != ConnectionState.Open)
			{
				connection.Open();
				behavior |= CommandBehavior.CloseConnection;
			}
			return new AdfDataReader(nativeCommand.ExecuteReader(behavior));
		}

		public object ExecuteScalar()
		{
			SqlParameterCollection parameters = Parameters;
			return Run(() =>
			{
				if (!connection.WebServiceConnection)
					return nativeCommand.ExecuteScalar();
				using (IDataReader reader = connection.WebService.ExecuteReader(this))
					return reader.Read() && reader.FieldCount > 0 ? reader.GetValue(0) : null;
			});
		}

		public XmlReader ExecuteXmlReader()
		{
			SqlParameterCollection parameters = Parameters;
			EnsureConnection();
			if (connection.WebServiceConnection)
				return new XmlNodeReader(connection.WebService.ExecuteXmlReader(this) ?? new XmlDocument());
			if (connection.State != ConnectionState.Open)
				connection.Open();
			return nativeCommand.ExecuteXmlReader();
		}

		/// <summary>
		/// Changes the password of the login of this command's connection.
		/// </summary>
		public void ChangePassword(string newPassword)
		{
			EnsureConnection();
			if (connection.WebServiceConnection)
				connection.WebService.ChangePassword(connection, newPassword);
			else
				SqlConnection.ChangePassword(connection.ConnectionString, newPassword);
		}

		#endregion

		/// <summary>
		/// A copy with its own parameters (values included) on the same connection.
		/// </summary>
		public AdfCommand Clone()
		{
			AdfCommand command = (AdfCommand)MemberwiseClone();
			command.nativeCommand = nativeCommand.Clone();
			return command;
		}

		object ICloneable.Clone()
		{
			return Clone();
		}

		public void Cancel()
		{
			nativeCommand.Cancel();
		}

		public void Prepare()
		{
			nativeCommand.Prepare();
		}

		public void Dispose()
		{
			nativeCommand.Dispose();
		}

		#region IDbCommand Members

		IDbConnection IDbCommand.Connection
		{
			get { return connection; }
			set { Connection = (AdfConnection)value; }
		}

		IDbTransaction IDbCommand.Transaction
		{
			get { return nativeCommand.Transaction; }
			set { nativeCommand.Transaction = (SqlTransaction)value; }
		}

		IDataParameterCollection IDbCommand.Parameters
		{
			get { return Parameters; }
		}

		IDbDataParameter IDbCommand.CreateParameter()
		{
			return nativeCommand.CreateParameter();
		}

		IDataReader IDbCommand.ExecuteReader()
		{
			return ExecuteReader();
		}

		IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		#endregion
	}
}
