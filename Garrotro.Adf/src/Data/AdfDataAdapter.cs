using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Fills tables and data sets from a command; result sets arrive as Table, Table1, ... and go
	/// through TableMappings, on SQL Server and web-service connections alike.
	/// </summary>
	public class AdfDataAdapter : DataAdapter
	{
		private readonly AdfCommand command;
		private readonly SqlDataAdapter adapter = new SqlDataAdapter();

		public event RowUpdatingEventHandler RowUpdating;
		public event RowUpdatedEventHandler RowUpdated;

		public AdfDataAdapter(AdfCommand command)
		{
			this.command = command;
			adapter.RowUpdating += (s, e) => { if (RowUpdating != null) RowUpdating(this, new AdfRowUpdatingEventArgs(e)); };
			adapter.RowUpdated += (s, e) => { if (RowUpdated != null) RowUpdated(this, new AdfRowUpdatedEventArgs(e)); };
		}

		public AdfCommand SelectCommand
		{
			get { return command; }
		}

		public int Fill(DataTable table)
		{
			if (Prepare())
			{
				DataSet result = command.Connection.WebService.ExecuteDataSet(command);
				table.Load(result.Tables[0].CreateDataReader(), LoadOption.OverwriteChanges);
				return result.Tables[0].Rows.Count;
			}
			return adapter.Fill(table);
		}

		public override int Fill(DataSet dataSet)
		{
			if (Prepare())
			{
				DataSet result = command.Connection.WebService.ExecuteDataSet(command);
				int count = 0;
				for (int i = 0; i < result.Tables.Count; i++)
				{
					string source = i == 0 ? "Table" : "Table" + i;
					DataTableMapping mapping = DataTableMappingCollection.GetTableMappingBySchemaAction(TableMappings, source, source, MissingMappingAction.Passthrough);
					DataTable target = dataSet.Tables.Contains(mapping.DataSetTable) ? dataSet.Tables[mapping.DataSetTable] : dataSet.Tables.Add(mapping.DataSetTable);
					target.Load(result.Tables[i].CreateDataReader(), LoadOption.OverwriteChanges);
					count += result.Tables[i].Rows.Count;
				}
				return count;
			}
			return adapter.Fill(dataSet);
		}

		/// <summary>
		/// Returns true for a web-service connection; otherwise hands the SQL command and the table
		/// mappings to the SqlClient adapter.
		/// </summary>
		private bool Prepare()
		{
			SqlParameterCollection parameters = command.Parameters;
			command.EnsureConnection();
			if (command.Connection.WebServiceConnection)
				return true;
			adapter.SelectCommand = command.NativeCommand;
			adapter.TableMappings.Clear();
			foreach (DataTableMapping mapping in TableMappings)
				adapter.TableMappings.Add(mapping.SourceTable, mapping.DataSetTable);
			return false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				adapter.Dispose();
			base.Dispose(disposing);
		}
	}
}
