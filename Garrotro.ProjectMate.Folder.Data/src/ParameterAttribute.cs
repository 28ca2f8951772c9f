using System;


namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Specifies that a formal parameter represents a parameter of a stored procedure in a SQL database.
	/// </summary>
	[AttributeUsage(AttributeTargets.Parameter, AllowMultiple=false)]
	public sealed class ParameterAttribute : Attribute
	{
		/// <summary>
		/// Both stay null until set. The summary states that a null Name falls back to the
		/// attributed parameter's name.
		/// </summary>
		private string _name;
		private string _dbType;

		/// <summary>
		/// Initializes a new instance of the <see cref="ParameterAttribute"/> class.
		/// </summary>
		public ParameterAttribute() { }


		/// <summary>
		/// Gets or sets the name of the parameter in the database. If omitted, the name of the attributed parameter is used.
		/// </summary>
		/// <value>
		/// The name of the parameter in the database.
		/// </value>
		public string Name
		{
			get { return _name; }
			set { _name = value;}
		}


		/// <summary>
		/// Gets or sets the data type of the parameter, formatted in the database's own vendor-specific syntax (for example, decimal(10,2)).
		/// </summary>
		/// <value>
		/// The data type of the parameter.
		/// </value>
		public string DBType
		{
			// Stored and returned as given, with no check that the text is valid for the database.
			get { return _dbType; }
			set { _dbType = value;}
		}
	}
}
