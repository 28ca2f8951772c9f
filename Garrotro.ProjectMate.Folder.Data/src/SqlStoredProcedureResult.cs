/*
 * Holds one stored procedure execution. Execute opens a fresh session connection and starts a data
 * reader. The first read of ReturnValue converts the reader output into the method's declared
 * return type, caches it and closes the connection. Supported results are an IEnumerable<T> of
 * mapped objects, an Int32 or void return code, DataSet and DataTable subclasses, and otherwise a
 * single object mapped from the first row. Dispose releases the command and the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using static Garrotro.Adf.App;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder.Data {
	internal class SqlStoredProcedureResult : StoredProcedureResult {
		/// <summary>
		/// This sentinel is distinct from null, so a result that is legitimately null is not
		/// reprocessed on every read.
		/// </summary>
		private static readonly object UnsetValue = new object();
		DataService _dataService;
		AdfConnection _connection;
		AdfCommand _command;
		FunctionMetadata _function;
		AdfDataReader _reader;
		object _returnValue;

		public SqlStoredProcedureResult(DataService dataService, AdfCommand command, FunctionMetadata function) {
			_dataService = dataService;
			_command = command;
			_function = function;
			_returnValue = UnsetValue;
		}

		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					_command.Dispose();
					if (_connection != null)
						_connection.Dispose();
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}

		public override Object ReturnValue {
			get { 				
				if (_returnValue == UnsetValue) {
					_returnValue = ProcessResults();
				}				
				// Requires Execute to have run first, since _connection is null before that.
				if (_connection.State == System.Data.ConnectionState.Open)
					_connection.Close();
				return _returnValue;
			}
		}

		public override object GetParameterValue(int index) {
			return _command.Parameters[index].Value;
		}

		public override void Execute() {
			_connection = Session.CreateConnection();
			_connection.Open();
			_command.Connection = _connection;
			_reader = _command.ExecuteReader();
		}

		private object ProcessResults() {
			Type resultType = _function.Method.ReturnType;
			// Enumerable
			if (resultType.IsGenericType && resultType.GetGenericTypeDefinition() == typeof(IEnumerable<>)) {
				Type elementType = resultType.GetGenericArguments()[0];
				TypeMetadata typeMeta = _dataService.Context.GetTypeMetadata(elementType);
				IList<ColumnMetadata> columns = typeMeta.Columns;
				int columnCount = columns.Count;
				int[] ordinals = new int[columnCount];
				// Ordinals are resolved once by column name before the rows are read. GetOrdinal
				// throws if the result set lacks a column for any public field of the element
				// type.
				for (int i = 0; i < columnCount; i++) {
					ordinals[i] = _reader.GetOrdinal(columns[i].Name);
				}
				IList result = typeMeta.CreateList();
				while (_reader.Read()) {
					Object item = typeMeta.CreateInstance();
					for (int i = 0; i < columnCount; i++) {
						int ordinal = ordinals[i];
						Object value;
						if (_reader.IsDBNull(ordinal))
							value = null;
						else
							value = _reader.GetValue(ordinal);
						columns[i].Field.SetValue(item, value);
					}
					result.Add(item);
				}
				return result;
			}
			if (resultType == typeof(Int32) || resultType == typeof(void)) {
				// The return value parameter is populated only once the reader is closed, so the
				// reader is closed before it is read.
				_reader.Close();
				return _command.Parameters["@RETURN_VALUE"].Value;
			}
			if (typeof(System.Data.DataSet).IsAssignableFrom(resultType)) {
				DataSet result = (DataSet)Activator.CreateInstance(resultType);
				// each result set is loaded into a DataTable within the DataSet
				while (!_reader.IsClosed) {
					DataTable table = new DataTable();
					table.Load(_reader);
					result.Tables.Add(table);
				}
				return result;
			}
			if (typeof(System.Data.DataTable).IsAssignableFrom(resultType)) {
				DataTable result = (DataTable)Activator.CreateInstance(resultType);
				result.Load(_reader);
				return result;
			}
			// Single object
			if (!_reader.Read())
				throw new InvalidOperationException("CanNotReadObject");
			TypeMetadata metadata = _dataService.Context.GetTypeMetadata(resultType);
			Object obj = metadata.CreateInstance();
			foreach (ColumnMetadata column in metadata.Columns) {
				Object value = _reader[column.Name];
				if (value == DBNull.Value)
					value = null;
				column.Field.SetValue(obj, value);
			}
			return obj;
		}
	}
}
