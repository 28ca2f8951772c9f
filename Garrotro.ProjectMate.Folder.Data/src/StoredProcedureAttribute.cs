using System;


namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Specifies that a method represents a stored procedure in a SQL database.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple=false)]
	public sealed class StoredProcedureAttribute : Attribute
	{
		/// <summary>
		/// AllowMultiple=false allows one attribute per method, so each method maps to a single
		/// procedure name.
		/// </summary>
		string _name;

		/// <summary>
		/// Initializes a new instance of the <see cref="StoredProcedureAttribute"/> class.
		/// </summary>
		public StoredProcedureAttribute() { }


		/// <summary>
		/// Gets or sets the name of the stored procedure in the database. If omitted, the name of the attributed method is used.
		/// </summary>
		/// <value>
		/// The name of the stored procedure in the database.
		/// </value>
		public string Name
		{
			// Null until set.
			get { return _name; }
			set { _name = value;}
		}
	}
}
