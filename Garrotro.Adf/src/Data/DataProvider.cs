#region Dependencies

using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Xml;
using Garrotro.Adf;

#endregion

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Responsible for providing database access for <see cref="IDataItem"/> instances.
	/// </summary>
	/// <remarks>
	/// This uses the XML element &lt;data-service&gt; and is generated from the XML 
	/// document format.
	/// </remarks>
	public class DataProvider : XmlObject, IDisposable
	{
		private void MakeCompilerHappy() { }
		
		public DataProvider(XmlNode root) : this(root, null)
		{
		}
		
		/// <summary>
		/// Holds the commands parsed from the XML. GetCommand hands out clones, so callers never
		/// change these originals.
		/// </summary>
		private ArrayList commands = new ArrayList();

		private DataSet documentTemplate;
		private DataTableMapping[] tableMapping;
		private Document owner;

		public DataProvider(XmlNode root, Document document) : base(root)
		{
			owner = document;
			
			// Ah, ok..read the commands.
			XmlNodeList commandNodes = root.SelectNodes("command");

			foreach (XmlNode commandNode in commandNodes)
			{
				commands.Add(new AdfCommand(commandNode));
			}
						
			// Read the dataset template
			XmlNode datasetNode = root.SelectSingleNode("dataset");
			if (datasetNode != null)
			{
				documentTemplate = Utils.XmlParseDataSet(datasetNode);
			}

			// Read the Table mappings.
			commandNodes = root.SelectNodes("dataset/table-mapping"); // now we reuse this..
			tableMapping = new DataTableMapping[commandNodes.Count];
			int i = 0;
			foreach (XmlNode tableMapNode in commandNodes)
			{
				// Each table-mapping element needs both source and destination attributes, or this
				// line throws NullReferenceException.
				tableMapping[i] = new DataTableMapping(tableMapNode.Attributes["source"].Value, tableMapNode.Attributes["destination"].Value);
				i++;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			if (commands != null)
			{
				commands.Clear();
				commands = null;
			}

			if (documentTemplate != null)
			{
				documentTemplate.Dispose();
				documentTemplate = null;
			}

			tableMapping = null;
		}

		#endregion
		
		/// <summary>
		/// Gets a standard command for a particular data command role.
		/// </summary>
		/// <param name="role">A <see cref="DataCommandRole"/> value indicating the role the command must play.</param>
		/// <returns>An <see cref="AdfCommand"/> instance or <see langword="null"/> if no command can be found for this role.</returns>
		public AdfCommand GetStandardCommand(DataCommandRole role)
		{
			switch (role)
			{
				case DataCommandRole.FlagUpdate:

					// First we need to find out which class(Document) this DataProvider is the provider for.
					string classTableName = App.DocumentManager.GetClassTable(owner.Guid);
					// Template classes have no table of their own, so they use the flag-update
					// procedure of the class they are based on.
					if (App.DocumentManager.GetClassName(owner.Guid) == "Pjm5.ProjectTemplate")
					{
						classTableName = App.DocumentManager.GetClassTable(App.DocumentManager.GetClassGuid("Pjm5.Project"));
					}
					if (App.DocumentManager.GetClassName(owner.Guid) == "Pjm6.BudgetTemplate")
					{
						classTableName = App.DocumentManager.GetClassTable(App.DocumentManager.GetClassGuid("Pjm6.Budget"));
					}

					// An empty class table name means no table is known, so null is returned
					// instead of naming a procedure.
					if (classTableName.Length == 0)
						return null;

					AdfCommand cmd = new AdfCommand(
						string.Format("adf{0}FlagUpdate", classTableName), null);
					cmd.CommandType = CommandType.StoredProcedure;
					// Parameters are read from the server-side procedure, which needs a connection
					// the command can reach.
					cmd.RefreshParameters();
					return cmd;

				default:
					throw new NotSupportedException();
			}
		}

        /// <summary>
        /// Gets a <see cref="AdfCommand"/> based on the <see cref="DataCommandRole"/>.
        /// </summary>
        /// <param name="dataCommandRole">A DataCommandRole</param>
        /// <returns>A command based on the role passed.</returns>
        public AdfCommand GetCommand(DataCommandRole dataCommandRole)
		{
			return GetCommand(dataCommandRole, Guid.Empty);
		}

        /// <summary>
        /// Gets a <see cref="AdfCommand"/> based on the <see cref="DataCommandRole"/> and the <see cref="Guid"/> value.
        /// </summary>
        /// <param name="dataCommandRole">A DataCommandRole</param>
        /// <param name="contextGuid">A contextGuid</param>
        /// <returns>A command matching the role or <c>null (C#)</c> <c>Nothing (VB)</c> if not found.</returns>
        public AdfCommand GetCommand(DataCommandRole dataCommandRole, Guid contextGuid)
		{
			int count = commands.Count;

			AdfCommand defaultCommand = null;
			for(int i = 0; i < count; i++)
			{
				AdfCommand command = (AdfCommand) commands[i];
				if(command.DataCommandRole == dataCommandRole)
				{
					// An exact match on the context Guid wins straight away; otherwise the last
					// command with an empty context Guid for the role is used. Passing Guid.Empty
					// therefore returns the first default command.
					if(command.ContextGuid == contextGuid)
						return command.Clone();
					
					if(command.ContextGuid == Guid.Empty)
						defaultCommand = command;
				}
			}

			if(defaultCommand != null)
				return defaultCommand.Clone();
			
			else
				return null;
		}

		/// <summary>
		/// Gets the <see cref="DataSet"/> which represents the base item for insert commands.
		/// </summary>
		public DataSet DocumentTemplate
		{
			get
			{
				if (documentTemplate != null)
				{
					// Clone copies the schema without rows, so each caller gets an empty set whose
					// "evaluate" defaults are worked out again at the time of the call.
					DataSet ds = documentTemplate.Clone();
					foreach (DataTable t in ds.Tables)
					{
						foreach (DataColumn c in t.Columns)
						{
							if (c.ExtendedProperties.ContainsKey("evaluate"))
							{
								string expression = (string)c.ExtendedProperties["evaluate"];
								c.DefaultValue = App.Eval(expression);
							}
						}
					}

					return ds;
				}
				return null;
			}
		}

		/// <summary>
		/// Determines if a certain data member is known by this data provider.
		/// </summary>
		public bool ContainsDataMember(string member)
		{
			if(string.IsNullOrEmpty(member))
				return false;
			// Throws if the provider has no dataset template, because DocumentTemplate then
			// returns null.
			return DocumentTemplate.Tables[0].Columns.Contains(member);
		}

		/// <summary>
		/// Returns the <see cref="Type"/> of this data member.
		/// </summary>
		public Type GetDataMemberType(string member)
		{
			return DocumentTemplate.Tables[0].Columns[member].DataType;
		}

		internal DataSet ExecuteDataset(AdfCommand command)
		{
			// DocumentTemplate is already a clone, so the second Clone only costs extra work.
			DataSet ds = DocumentTemplate.Clone();
			Fill(ds, command);
			return ds;
		}

		internal void Fill(DataSet ds, AdfCommand command)
		{
			using (AdfDataAdapter adapter = new AdfDataAdapter(command))
			{
				// Declared mappings replace the positional mapping entirely, so they must cover
				// every result set the commands return.
				if (tableMapping.Length > 0)
				{
					for (int i = 0; i < tableMapping.Length; i++)
					{
						adapter.TableMappings.Add(tableMapping[i].SourceTable,
							tableMapping[i].DataSetTable);
					}
				}
				else
				{
					adapter.TableMappings.Add("Table", ds.Tables[0].TableName);
					for (int i = 1; i < ds.Tables.Count; i++)
						adapter.TableMappings.Add("Table" + i.ToString(), ds.Tables[i].TableName);
				}
				adapter.Fill(ds);
			}
		}
	}
}
