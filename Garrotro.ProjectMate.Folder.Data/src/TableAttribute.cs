using System;


namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Specifies that an entity class represents a table or view in a SQL database.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple=false)]
	public sealed class TableAttribute : Attribute
	{
		/// <summary>
		/// AllowMultiple=false allows at most one table name per entity class. The value stays null
		/// until set.
		/// </summary>
		string _name;

		/// <summary>
		/// Initializes a new instance of the <see cref="TableAttribute"/> class.
		/// </summary>
		public TableAttribute() { }


		/// <summary>
		/// Gets or sets the name of the table in the database. If omitted, the name of the entity class is used.
		/// </summary>
		/// <value>
		/// The name of the table in the database.
		/// </value>
		public string Name
		{
			get { return _name; }
			set { _name = value;}
		}
	}
}
