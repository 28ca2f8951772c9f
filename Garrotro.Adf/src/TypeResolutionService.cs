using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Reflection;
using System.Xml;

namespace Garrotro.Adf
{
	/// <summary>
	/// Finds types named in the configuration: by full (assembly-qualified) name first, then in the
	/// assemblies the configuration references, then in every loaded assembly.
	/// </summary>
	public class TypeResolutionService : ITypeResolutionService
	{
		private static readonly TypeResolutionService instance = new TypeResolutionService();
		private readonly List<Assembly> assemblies = new List<Assembly>();

		private TypeResolutionService()
		{
		}

		public static TypeResolutionService Instance
		{
			get { return instance; }
		}

		/// <summary>
		/// Loads the assemblies of reference nodes (an assembly attribute or the node text).
		/// </summary>
		public void Initialize(XmlNodeList references)
		{
			foreach (XmlNode node in references)
			{
				string name = Utils.XmlAttributeValue(node, "assembly", node.InnerText.Trim());
				Assembly assembly = GetAssembly(new AssemblyName(name), true);
				if (!assemblies.Contains(assembly))
					assemblies.Add(assembly);
			}
		}

		public Assembly GetAssembly(AssemblyName name)
		{
			return GetAssembly(name, false);
		}

		public Assembly GetAssembly(AssemblyName name, bool throwOnError)
		{
			try
			{
				return Assembly.Load(name);
			}
			catch (Exception)
			{
				if (throwOnError)
					throw;
				return null;
			}
		}

		public string GetPathOfAssembly(AssemblyName name)
		{
			Assembly assembly = GetAssembly(name);
			return assembly == null ? null : assembly.Location;
		}

		public Type GetType(string name)
		{
			return GetType(name, false, false);
		}

		public Type GetType(string name, bool throwOnError)
		{
			return GetType(name, throwOnError, false);
		}

		public Type GetType(string name, bool throwOnError, bool ignoreCase)
		{
			Type type = Type.GetType(name, false, ignoreCase);
			if (type == null && name.IndexOf(',') < 0)
			{
				foreach (Assembly assembly in assemblies)
					if ((type = assembly.GetType(name, false, ignoreCase)) != null)
						return type;
				foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
					if ((type = assembly.GetType(name, false, ignoreCase)) != null)
						return type;
			}
			if (type == null && throwOnError)
				throw new TypeLoadException(string.Format("type '{0}' not found", name));
			return type;
		}

		public void ReferenceAssembly(AssemblyName name)
		{
			Assembly assembly = GetAssembly(name, true);
			if (!assemblies.Contains(assembly))
				assemblies.Add(assembly);
		}
	}
}
