using System.Data;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Names the binary value a SqlStream reads or writes: a column of the row of a table found
	/// by its key.
	/// </summary>
	public class SqlStreamSettings
	{
		private readonly IDbConnection connection;
		private readonly string table;
		private readonly string column;
		private readonly string keyColumn;
		private readonly object key;

		public SqlStreamSettings(IDbConnection connection, string table, string column, string keyColumn, object key)
		{
			this.connection = connection;
			this.table = table;
			this.column = column;
			this.keyColumn = keyColumn;
			this.key = key;
		}

		public IDbConnection Connection
		{
			get { return connection; }
		}

		public string Table
		{
			get { return table; }
		}

		public string Column
		{
			get { return column; }
		}

		public string KeyColumn
		{
			get { return keyColumn; }
		}

		public object Key
		{
			get { return key; }
		}
	}
}
