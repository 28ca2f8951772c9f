/*
 * Runs stored procedures that are described by CLR methods. On construction it creates a
 * SQL-backed DataService and fills each public Schema-typed field of the derived class with a new
 * instance bound to this context. Procedure calls pass through to the service, which asks back
 * here for FunctionMetadata and TypeMetadata. Both kinds of metadata are built on first request
 * and cached per MethodInfo or Type.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Garrotro.ProjectMate.Folder.Data {
	public class DataContext {
		DataService _dataService;
		Dictionary<MethodInfo, FunctionMetadata> _functions = new Dictionary<MethodInfo, FunctionMetadata>();
		Dictionary<Type, TypeMetadata> _types = new Dictionary<Type, TypeMetadata>();

		public DataContext() {
			_dataService = new SqlDataService(this);
			Initialize();
		}

		private void Initialize() {
			// GetType() returns the runtime subclass, so fields declared on a derived context are
			// found. Each Schema type needs a public constructor that accepts this context as its
			// single argument.
			FieldInfo[] fields = GetType().GetFields(BindingFlags.Public | BindingFlags.Instance);
			foreach (FieldInfo field in fields) {
				Type type = field.FieldType;
				if (typeof(Schema).IsAssignableFrom(type)) {
					Schema schema = (Schema)Activator.CreateInstance(type, new object[] { this });
					field.SetValue(this, schema);
				}
			}
		}

		/// <summary>
		/// Uses the calling method, one stack frame up, as the procedure to run, so it must be
		/// called directly from the annotated method, which must not be inlined
		/// ([MethodImpl(MethodImplOptions.NoInlining)]); neither may this method be.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public StoredProcedureResult ExecuteStoredProcedure(params object[] values) {
			StackTrace st = new StackTrace(false);
			// Frame 0 is this method and frame 1 is its caller. The cast to MethodInfo requires
			// that caller to be an ordinary method, not a constructor.
			StackFrame sf = st.GetFrame(1);
			String str = String.Format("{0}", "pause");
			return _dataService.ExecuteStoredProcedure((MethodInfo)sf.GetMethod(), values);
		}

		public StoredProcedureResult ExecuteStoredProcedure(MethodInfo method, params object[] values) {
			return _dataService.ExecuteStoredProcedure(method, values);
		}

		public FunctionMetadata GetFunction(MethodInfo method) {
			FunctionMetadata result;
			// Repeated lookups of the same method return the same instance, so the reflection
			// inside FunctionMetadata runs once per method.
			if (!_functions.TryGetValue(method, out result)) {
				result = new FunctionMetadata(this, method);
				_functions.Add(method, result);
			}
			return result;
		}

		public TypeMetadata GetTypeMetadata(Type type) {
			TypeMetadata result;
			// Like the function cache, this builds each type's column list and constructor lookup
			// only on its first request.
			if (!_types.TryGetValue(type, out result)) {
				result = new TypeMetadata(type);
				_types.Add(type, result);
			}
			return result;
		}
	}
}
