#region Dependencies

using System;
using System.Data;
using System.Xml;
using System.Collections;
using System.ComponentModel.Design;
using Microsoft.Win32;

using Garrotro.Adf;

#endregion

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Provides the base class functionality for managing data persistence in the 
	/// ADF.
	/// </summary>
	public class DataManager
	{
		/// <summary>
		/// Stores a <see cref="DataTable"/> result returned from SQL based on a particular
		/// query. This is useful when repeated accessing the same data set, less trips
		/// to the server.
		/// </summary>
		private class CacheEntry : IDisposable
		{
			/// <summary>
			/// Initializes a new instance of the <see cref="CacheEntry"/> class.
			/// </summary>
			/// <param name="key">The key.</param>
			/// <param name="dataTable">The data table.</param>
			public CacheEntry(string key, DataTable dataTable)
			{
				// The cached table is copied, so later changes to the caller's table do not reach
				// the cache and the entry owns its copy for disposal.
				this.dataTable = dataTable.Copy();
				this.created = DateTime.Now;
				this.key = key;
			}

			private DataTable dataTable;
			public DataTable DataTable
			{
				get { return dataTable; }
			}

			private DateTime created;
			public DateTime Created
			{
				get { return created; }
			}

			private string key;
			public string Key
			{
				get { return key; }
			}

			public void Dispose()
			{
				// After Dispose the DataTable property returns null.
				dataTable.Dispose();
				dataTable = null;
			}
		}

		private XmlDocument document;
		private Uri documentManagerUri;
		/// <summary>
		/// Keyed by query text and holding CacheEntry objects; nothing in this class reads or
		/// writes it yet.
		/// </summary>
		private Hashtable cache = new Hashtable();

		/// <summary>
		/// Initializes a new instance of the <see cref="DataManager"/> class.
		/// </summary>
		/// <param name="node">The &lt;data:manager&gt; node in the configuration file.</param>
		internal DataManager(XmlNode node)
		{
			// Only the URI is resolved here; the XML file is read lazily on the first command
			// lookup.
			this.documentManagerUri = Resolver.ResolveUri(App.BaseUri, node.Attributes["uri"].Value);
		}

		internal AdfCommand GetCommandInternal(string key)
		{
			if (this.document == null)
			{
				// The command file is loaded once and kept for the life of the manager, so later
				// edits to it are not picked up.
				this.document = Resolver.GetXmlDocument(this.documentManagerUri); 
			}
			// The key goes straight into the XPath literal, so a key containing a single quote
			// produces an invalid expression.
			string xpath = string.Format("data-manager/command[@key='{0}']", key);
			XmlNode commandNode = this.document.SelectSingleNode(xpath);

			if (commandNode != null)
			{
				return new AdfCommand(commandNode);
			}
			else
			{
				return null;
			}
		}

		#region Workspace sensitive convenience methods

		/// <summary>
		/// Executes the database query and returns the first column of the first row in the 
		/// resultset returned by the query using the current workspace database connection.
		/// </summary>
		public object ExecuteScalar(string commandName, params object[] arguments)
		{
			using (AdfConnection cn = App.Session.CreateConnection())
			{
				cn.Open();
				// Commands come from the application-wide DataManager, not from this instance.
				using (AdfCommand command = App.DataManager.GetCommand(commandName))
				{
					command.Connection = cn;

					// Arguments are assigned by position to every parameter except the return
					// value. For parameters (@RETURN_VALUE, @A, @B), the arguments are (a, b), so
					// @A=a and @B=b. Too few arguments throws IndexOutOfRangeException, and extra
					// ones are ignored.
					int j = 0;
					for (int i = 0; i < command.Parameters.Count; i++)
					{
						if (command.Parameters[i].Direction != ParameterDirection.ReturnValue)
						{ 
							command.Parameters[i].Value = arguments[j++];
						}
					}
					return command.ExecuteScalar();
				}
			}
		}

		/// <summary>
		/// Executes the database query without any resultset using the current workspace 
		/// database connection.
		/// </summary>
		/// <remarks>
		/// This method is usually used for executing INSERT, UPDATE and DELETE statements; 
		/// sometimes also used for executing stored procedures.
		/// </remarks>
		public void ExecuteNonQuery(string commandName, params object[] arguments)
		{
			using (AdfConnection cn = App.Session.CreateConnection())
			{
				cn.Open();
				using (AdfCommand command = App.DataManager.GetCommand(commandName))
				{
					command.Connection = cn;

					int j = 0;
					for (int i = 0; i < command.Parameters.Count; i++)
					{
						if (command.Parameters[i].Direction != ParameterDirection.ReturnValue)
						{ 
							command.Parameters[i].Value = arguments[j++];
						}
					}
					command.ExecuteNonQuery();
				}
			}
		}

		#endregion

		#region Executing SQL Statements

		/// <summary>
		/// Executes a non-query SQL statement implementing the current workspace 
		/// database connection.
		/// </summary>
		private static int ExecuteNonQuery(AdfCommand command, object[] args)
		{
			return command.ExecuteNonQuery(args, true);
		}

		/// <summary>
		/// Executes a non-query SQL statement implementing the current workspace 
		/// database connection.
		/// </summary>
		/// <remarks>
		/// This method is usually used for executing INSERT, UPDATE and DELETE statements; 
		/// sometimes also used for executing stored procedures.
		/// </remarks>
		public int Execute(string key)
		{
			// Passes an empty array explicitly, which selects the object[] overload instead of the
			// IDataParameter[] one.
			return Execute(key, new Object[] {});
		}

		/// <summary>
		/// Executes a non-query SQL statement implementing the current workspace 
		/// database connection.
		/// </summary>
		/// <remarks>
		/// This method is usually used for executing INSERT, UPDATE and DELETE statements; 
		/// sometimes also used for executing stored procedures.
		/// </remarks>
		public int Execute(string key, params Object[] args)
		{
			using (AdfConnection cn = App.Session.CreateConnection())
			{
				using (AdfCommand command = GetCommand(key))
				{
					command.Connection = cn;
					command.Connection.Open();
					return ExecuteNonQuery(command, args);
				}
			}
		}

		public int Execute(string key, params IDataParameter[] args)
		{
			// No connection is set on this command here, so AdfCommand.ExecuteNonQuery must
			// provide one itself.
			using (AdfCommand command = GetCommand(key))
			{
				command.InitializeParameters(args);
				return command.ExecuteNonQuery(null, true);
			}
		}

		#endregion
		
		private static AdfCommand CreateSimpleCommand(string procedureName)
		{
			return AdfCommand.CreateCommand(procedureName, App.Session.CreateConnection());
		}

		/// <summary>
		///     This method queries a XML document which defines queries.
		/// </summary>
		/// <param name="key">Contains the name of a query defined in the XML file.</param>
		/// <returns>
		///     An <see cref="AdfCommand"/> object. This object has been initialized with the matching
		///     query.
		/// </returns>
		public AdfCommand GetCommand(string key)
		{
			// A key not found in the XML is treated as a stored-procedure name and runs on a new
			// session connection.
			AdfCommand command = this.GetCommandInternal(key);

			if (command != null)
			{
				return command;
			}
			else
			{
				return CreateSimpleCommand(key);
			}
		}

		/// <summary>
		///     This method returns the result of a query  as a <see cref="DataTable"/>.
		/// </summary>
		/// <param name="key">Contains the name of a query defined in the XML file.</param>
		/// <param name="args">Contains arguments for the query defined in the XML file.
		/// </param>
		/// <returns>
		/// A <see cref="DataTable"/> object. The object contains the data returned by the query. 
		/// columns inside
		///     of the table are based on the columns definitions defind in the XML file.</returns>
		public DataTable ExecuteDataTable(string key, params object[] args)
		{
			// The command is not disposed here, unlike the other helpers.
			AdfCommand command = GetCommand(key);
			command.InitializeParameters(args);
			using (AdfDataAdapter adapter = new AdfDataAdapter(command))
			{
				DataTable table = new DataTable();
				adapter.Fill(table);
				return table;
			}
		}

		/// <summary>
		/// This mehtod returns the result of a query as a <see cref="IDataReader"/>.
		/// </summary>
		/// <param name="key">Contains the name of a query defined in the XML file.</param>
		/// <param name="args">Contains arguments for the query defined in the XML file.
		/// </param>
		/// <returns>A Object implementing the <see cref="IDataReader"/> interface.
		/// The object contains the result data returned by the query.
		/// </returns>
		public AdfDataReader ExecuteReader(string key, params object[] args)
		{
			using (AdfCommand command = GetCommand(key))
			{
				command.InitializeParameters(args);
				// CloseConnection hands the open connection to the reader, so the caller must
				// dispose the reader to release it.
				command.Connection = App.Session.CreateConnection();
				command.Connection.Open();
				return command.ExecuteReader(CommandBehavior.CloseConnection);
			}
		}
		
		/// <summary>
		/// This method queries a XML document which defines queries.
		/// </summary>
		/// <param name="key">Contains the name of a query defined in the XML file.</param>
		/// <returns>A <see cref="DataSet"/> object. The object contains the data returned by the query.</returns>
		public DataSet ExecuteDataSet(string key)
		{
			using (AdfCommand command = this.GetCommand(key))
			{
				using (AdfDataAdapter adapter = new AdfDataAdapter(command))
				{
					DataSet dataset = new DataSet();
					adapter.Fill(dataset);
					return dataset;
				}
			}
		}

		/// <summary>
		///     This method queries a XML document which defines 
		///     queries.
		/// </summary>
		/// <param name="table">This object will be filled with the result.</param>
		/// <param name="key">Contains the name of a query defined in the XML configuration file.</param>
		/// <param name="args">Contains arguments for the query defined in the XML file.
		/// </param>
		public void FillDataTable(DataTable table,
			string key, params object[] args)
		{
			using (AdfCommand command = this.GetCommand(key))
			{
				command.InitializeParameters(args);
				using (AdfDataAdapter adapter = new AdfDataAdapter(command))
				{
					adapter.Fill(table);
				}
			}
		}

		/// <summary>
		///     This method queries a XML document which defines queries.
		/// </summary>
		public void FillDataSet(DataSet dataset, string key, params object[] args)
		{
			using (AdfCommand command = this.GetCommand(key))
			{
				command.InitializeParameters(args);

				using (AdfDataAdapter adapter = new AdfDataAdapter(command))
				{
					// Adapter result sets arrive as Table, Table1, Table2 and so on; these are
					// mapped by position onto the dataset's existing tables, so the dataset needs
					// at least one table.
					adapter.TableMappings.Add("Table", dataset.Tables[0].TableName);
					for (int i = 1; i < dataset.Tables.Count; i++)
					{ 
						adapter.TableMappings.Add(
							string.Format("Table{0}", i), dataset.Tables[i].TableName);
					}
					adapter.Fill(dataset);
				}
			}
		}

		/// <summary>
		///     This method queries a XML document which defines queries.
		/// </summary>
		/// <param name="key">Contains the name of a query defined in the XML file.</param>
		/// <param name="args">Contains arguments for the query defined in the XML file.
		/// </param>
		/// <returns>A <see cref="DataSet"/> object. The object contains the data returned by the query.
		///     </returns>
		public DataSet ExecuteDataSet(string key, params object[] args)
		{
			using (AdfCommand command = this.GetCommand(key))
			{
				command.InitializeParameters(args);
				using (AdfDataAdapter adapter = new AdfDataAdapter(command))
				{
					DataSet dataset = new DataSet();
					adapter.Fill(dataset);
					return dataset;
				}
			}
		}

		/// <summary>
		/// Obtains a catergory list for the specified <see cref="IDataItem"/> instance.
		/// </summary>
		/// <example>
		/// This can be used to get a list of categories associated with a document:
		/// <code>
		///	MasterCategoryList categoryList = App.DataManager.GetCategories(customerItem);
		///	categoryList.Save();
		/// </code>
		/// </example>
		/// <param name="dataItem">The <see cref="IDataItem"/> for which the category data is required.</param>
		/// <returns>A <see cref="MasterCategoryList"/> instance.</returns>
		public MasterCategoryList GetCategories(IDataItem dataItem)
		{
			return new MasterCategoryList(dataItem);
		}

		/// <summary>
		/// Creates a new <see cref="DocumentRecord"/> instance.
		/// </summary>
		/// <param name="class">The class.</param>
		/// <param name="id">The ID.</param>
		public DocumentRecord GetDocumentRecord(short @class, int id)
		{
			return DocumentRecord.Load(@class, id);
		}

		/// <summary>
		/// Gets the document record.
		/// </summary>
		/// <param name="class">The @class.</param>
		/// <param name="id">The id.</param>
		public DocumentRecord GetDocumentRecord(string @class, int id)
		{
			return DocumentRecord.Load(App.DocumentManager.GetClass(@class), id);
		}

		/// <summary>
		/// Gets a <see cref="DocumentRecord"/> by its class and file alias..
		/// </summary>
		/// <param name="class">The class.</param>
		/// <param name="fileAs">The file alias.</param>
		public DocumentRecord GetDocumentRecord(short @class, string fileAs)
		{
			return DocumentRecord.Suggest(@class, fileAs);
		}

		/// <summary>
		/// Gets the document record.
		/// </summary>
		/// <param name="class">The @class.</param>
		/// <param name="fileAs">The file alias.</param>
		public DocumentRecord GetDocumentRecord(string @class, string fileAs)
		{
			return DocumentRecord.Suggest(App.DocumentManager.GetClass(@class), fileAs);
		}
	}
}
