using System;
using System.Reflection;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Marks a public static method as a workflow transition handler (pre- or post-process method
	/// of a Transition) of the given document type. The handler is found by the type's name, which
	/// is the document class name without its prefix ("Pjm5.Invoice" -> Invoice).
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class ProcessFiredHandlerAttribute : Attribute
	{
		private readonly Type documentType;

		public ProcessFiredHandlerAttribute(Type documentType)
		{
			this.documentType = documentType;
		}

		public Type DocumentType
		{
			get { return documentType; }
		}

		/// <summary>
		/// The type holding the handler named <paramref name="methodName"/> marked for a document type
		/// named <paramref name="className"/> in the loaded assemblies; null when none is marked.
		/// </summary>
		internal static Type FindHandlerType(string className, string methodName)
		{
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.IsDynamic)
					continue;
				Type[] types;
				try
				{
					types = assembly.GetExportedTypes();
				}
				catch (Exception)
				{
					continue;
				}
				foreach (Type type in types)
				{
					MethodInfo method = type.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static);
					if (method == null)
						continue;
					ProcessFiredHandlerAttribute attribute = (ProcessFiredHandlerAttribute)GetCustomAttribute(method, typeof(ProcessFiredHandlerAttribute));
					if (attribute != null && attribute.documentType != null && attribute.documentType.Name == className)
						return type;
				}
			}
			return null;
		}
	}
}
