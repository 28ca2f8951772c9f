/*
 * Turns a procedure method and its argument values into a stored procedure command and runs it.
 * Metadata comes from the context, and BuildCommand maps each method parameter to a SqlParameter
 * in order, then appends the return value. The result object opens the connection and reader. If
 * execution throws, the result is disposed before the exception is rethrown, releasing the command
 * and any opened connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Data.SqlClient;
using static Garrotro.Adf.App;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Folder.Data {
	internal class SqlDataService : DataService {
		public SqlDataService(DataContext context) : base(context) {}

		public override StoredProcedureResult ExecuteStoredProcedure(MethodInfo method, params object[] values) {
			if (method == null)
				throw new ArgumentNullException("method");

			FunctionMetadata function = Context.GetFunction(method);
			AdfCommand cmd = BuildCommand(function, values);
			StoredProcedureResult result = new SqlStoredProcedureResult(this, cmd, function);
			try {
				result.Execute();
			} catch {
				IDisposable disposable = result as IDisposable;
				if (disposable != null)
					disposable.Dispose();
				throw;
			}
			return result;
		}

		private static AdfCommand BuildCommand(FunctionMetadata function, params object[] values) {
			AdfCommand cmd = new AdfCommand(function.Name, null);
			cmd.CommandType = CommandType.StoredProcedure;

			IList<ParameterMetadata> parameters = function.Parameters;
			for (int i = 0; i < parameters.Count; i++) {
				ParameterMetadata p = parameters[i];
				SqlParameter sp = new SqlParameter();
				// Names get an '@' prefix unless they already have one, so "Id" and "@Id" both
				// become "@Id".
				if (p.Name[0] != '@')
					sp.ParameterName = "@" + p.Name;
				else
					sp.ParameterName = p.Name;

				Type valueType = p.ParameterType;
				// A ref or out parameter appears as a by-ref type, and its element type is used
				// for matching and mapping.
				if (valueType.IsByRef) {
					valueType = valueType.GetElementType();
					sp.Direction = ParameterDirection.InputOutput; // Required to get output params
				}
				if (SqlTypeMetadata.IsNullable(valueType))
					valueType = Nullable.GetUnderlyingType(valueType);

				object value = values[i];
				// The value's runtime type must equal the parameter type exactly once by-ref and
				// Nullable are stripped. An int? parameter accepts a boxed int, but a long passed
				// for an int is rejected. values must hold one entry per parameter, in declaration
				// order.
				if (value != null && value.GetType() != valueType)
					throw new ArgumentException("Type mismatch", "parameters");

				SqlTypeMetadata smd;
				// An explicit DBType string takes precedence over inference from the CLR type.
				if (String.IsNullOrEmpty(p.DBType))
					smd = SqlTypeMetadata.From(valueType);
				else
					smd = SqlTypeMetadata.Parse(p.DBType);

				sp.SqlDbType = smd.SqlDbType;
				sp.Size = smd.Size;
				sp.Precision = smd.Precision;
				sp.Scale = smd.Scale;

				if (value == null)
					sp.Value = DBNull.Value;
				else
					sp.Value = value;

				cmd.Parameters.Add(sp);
			}

			// Add the return value parameter
			SqlParameter rp = new SqlParameter("@RETURN_VALUE", SqlDbType.Int);
			// The return value is always added after the method's parameters, so GetParameterValue
			// indexes match the method's parameter order.
			rp.Direction = ParameterDirection.ReturnValue;
			cmd.Parameters.Add(rp);

			return cmd;
		}
	}
}
