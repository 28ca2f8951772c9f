namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Represents a base class for supporting data context schema member selection and view creation.
	/// </summary>
	public abstract class Schema
	{
		/// <summary>
		/// Assigned once in the constructor and exposed read-only, so a schema stays bound to one
		/// context.
		/// </summary>
		private DataContext _context;


		/// <summary>
		/// Initializes a new instance of the <see cref="Schema"/> class for a data context.
		/// </summary>
		/// <param name="context">Specifies the data context to which to attach this schema.</param>
		protected Schema(DataContext context)
		{
			// No null check is made here.
			_context = context;
		}


		/// <summary>
		/// Gets the data context to which this schema is attached.
		/// </summary>
		/// <value>
		/// The data context to which this schema is attached.
		/// </value>
		public DataContext Context
		{
			get { return _context; }
		}
	}
}
