using System;


namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Specifies that a field or abstract property represents a column in a table or view in a SQL database.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple=false)]
	public sealed class ColumnAttribute : Attribute
	{
		/// <summary>
		/// Both values stay null until set through the properties. A null Name means the attributed
		/// member's name applies, as the property documentation states.
		/// </summary>
		string _name;
		string _dbType;

		/// <summary>
		/// Initializes a new instance of the <see cref="ColumnAttribute"/> class.
		/// </summary>
		public ColumnAttribute() { }


		/// <summary>
		/// Gets or sets the name of the column in the database. If omitted, the name of the attributed object is used.
		/// </summary>
		/// <value>
		/// The name of the column in the database.
		/// </value>
		public string Name
		{
			get { return _name; }
			set { _name = value;}
		}


		/// <summary>
		/// Gets or sets the data type of the column, formatted in the database's own vendor-specific syntax (for example, decimal(10,2)).
		/// </summary>
		/// <value>
		/// The data type of the column.
		/// </value>
		public string DBType
		{
			// Returned exactly as stored, with no parsing or checking here.
			get { return _dbType; }
			set { _dbType = value;}
		}
	}
}
