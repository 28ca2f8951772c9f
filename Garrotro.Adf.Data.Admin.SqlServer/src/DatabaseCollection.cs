using System.Data;

namespace Garrotro.Adf.Data.Admin.SqlServer
{
	/// <summary>
	/// Represents a <see cref="Database"/> collection.
	/// </summary>
	public class DatabaseCollection : DbObjectCollection
	{
		AdfCommand database_list;

		internal DatabaseCollection(SqlServer owner) : base(owner)
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.database_list = new AdfCommand(@"SELECT [dbid], [name] FROM master..sysdatabases ORDER BY [name]", Server.Connection);
			this.database_list.UpdatedRowSource = UpdateRowSource.None;            
		}                		

		protected override DbObject CreateInstance(IDataRecord record)
		{
			return new Database((SqlServer)Owner, record);
		}

		protected override AdfCommand GetCommand()
		{
			return database_list;
		}

		/// <summary>
		/// Gets Database by its index from collection.
		/// </summary>
		/// <param name="index">Database index.</param>
		/// <returns>The database object specified by index.</returns>
		public new Database this[int index]
		{
			get
			{
				return (Database)base[index];
			}
		}

		/// <summary>
		/// Gets Database from collection by given name
		/// </summary>
		/// <param name="name">Name of database to be retrieved.</param>
		/// <returns>The <see cref="Database"/> instance if it found in collection and <see langword="null"/> otherwise.</returns>
		public new Database this[string name]
		{
			get
			{
				return (Database)base[name];
			}
		}            
	}
}
