namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Represents a base class for providing stored procedure execution services to <see cref="DataContext"/>.
	/// </summary>
	public abstract class DataService
	{
		/// <summary>
		/// Set only in the constructor and never reassigned, so this service always works against
		/// one context.
		/// </summary>
		private DataContext _context;


		/// <summary>
		/// Initializes a new instance of the <see cref="DataService"/> class for a data context.
		/// </summary>
		/// <param name="context">Specifies the data context to which to attach this data service.</param>
		protected DataService(DataContext context)
		{
			// The context is stored without a null check, so a null argument is accepted and later
			// returned by Context.
			_context = context;
		}


		/// <summary>
		/// Executes a stored procedure.
		/// </summary>
		/// <param name="method">Specifies the method that corresponds to the stored procedure.</param>
		/// <param name="values">Specifies the values of the parameters with which to call the stored procedure.</param>
		/// <returns>A result object upon successfully executing the stored procedure.</returns>
		public abstract StoredProcedureResult ExecuteStoredProcedure(System.Reflection.MethodInfo method, params object[] values);


		/// <summary>
		/// Gets the data context to which this data service is attached.
		/// </summary>
		/// <value>
		/// The data context to which this data service is attached.
		/// </value>
		public DataContext Context
		{
			// Read-only, so derived services cannot move themselves to another context.
			get { return _context; }
		}
	}
}
