using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Reflection;


namespace Garrotro.ProjectMate.Folder.Data
{
	/// <summary>
	/// Represents the underlying metadata for a stored procedure method.
	/// </summary>
	public class FunctionMetadata
	{
		private DataContext _context;
		private MethodInfo _method;
		private StoredProcedureAttribute _attribute;
		private ParameterMetadata[] _parameters;


		/// <summary>
		/// Initializes a new instance of the <see cref="FunctionMetadata"/> class for a method.
		/// </summary>
		/// <param name="context">Specifies the data context.</param>
		/// <param name="method">Specifies the method that corresponds to a stored procedure.</param>
		internal FunctionMetadata(DataContext context, MethodInfo method)
		{
			_context = context;
			_method = method;
			// With inherit set to false, an attribute declared only on a base method's declaration
			// is not found. The result is null when the method has none, and Name then uses the
			// method name.
			_attribute = (StoredProcedureAttribute) Attribute.GetCustomAttribute(method, typeof(StoredProcedureAttribute), false);

			// initialize parameter collection
			ParameterInfo[] parameters = method.GetParameters();
			// A method with no parameters leaves _parameters null, and Parameters then returns an
			// empty array.
			if (parameters.Length > 0)
			{
				_parameters = new ParameterMetadata[parameters.Length];
				// Entries keep the method's declared parameter order.
				for (int indexParameter = 0; indexParameter < parameters.Length; indexParameter++)
					_parameters[indexParameter] = new ParameterMetadata(this, parameters[indexParameter]);
			}
		}


		/// <summary>
		/// Gets the data context for which this stored procedure is defined.
		/// </summary>
		/// <value>
		/// The data context for which this stored procedure is defined.
		/// </value>
		public DataContext Context
		{
			get { return _context; }
		}


		/// <summary>
		/// Gets the method that corresponds to this stored procedure, as defined in the data context.
		/// </summary>
		/// <value>
		/// The method that corresponds to this stored procedure, as defined in the data context.
		/// </value>
		public MethodInfo Method
		{
			get { return _method; }
		}


		/// <summary>
		/// Gets the name of this stored procedure.
		/// </summary>
		/// <value>
		/// The name of this stored procedure.
		/// </value>
		public string Name
		{
			get
			{
				// An empty attribute name counts as unset: [StoredProcedure(Name="")] on a method
				// GetTasks yields "GetTasks".
				if (_attribute != null && !String.IsNullOrEmpty(_attribute.Name))
					return _attribute.Name;

				return _method.Name;
			}
		}


		/// <summary>
		/// Gets the collection of parameters for this stored procedure.
		/// </summary>
		/// <value>
		/// The collection of parameters for this stored procedure.
		/// </value>
		public IList<ParameterMetadata> Parameters
		{
			get
			{
				// Each call wraps the same array in a new read-only view, so callers cannot
				// replace entries.
				if (_parameters != null)
					return new ReadOnlyCollection<ParameterMetadata>(_parameters);

				return new ParameterMetadata[0];
			}
		}
	}
}
