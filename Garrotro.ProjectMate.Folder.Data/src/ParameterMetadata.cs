/*
 * Describes one parameter of a procedure method. The database name and type come from an optional
 * ParameterAttribute, otherwise from the reflected parameter, and SqlDataService reads them to
 * build SqlParameters.
 */
using System;
using System.Reflection;

namespace Garrotro.ProjectMate.Folder.Data {
	public class ParameterMetadata {
		FunctionMetadata _function;
		ParameterInfo _parameter;
		ParameterAttribute _attribute;

		public ParameterMetadata(FunctionMetadata function, ParameterInfo parameter) {
			_function = function;
			_parameter = parameter;
			_attribute = (ParameterAttribute)Attribute.GetCustomAttribute(parameter, typeof(ParameterAttribute), false);
		}

		public FunctionMetadata Function {
			get { return _function; }
		}

		public ParameterInfo Parameter {
			get { return _parameter; }
		}
		
		public Type ParameterType {
			get { return _parameter.ParameterType; }
		}
		
		public string Name {
			get {
				if (_attribute != null && !String.IsNullOrEmpty(_attribute.Name))
					return _attribute.Name;
				return _parameter.Name;
			}
		}

		public string DBType {
			get {
				// Unlike ColumnMetadata, this returns the attribute's DBType even when it is
				// empty. The command builder treats null and empty alike and infers the type from
				// the CLR type.
				if (_attribute != null)
					return _attribute.DBType;
				return null;
			}
		}
	}
}
