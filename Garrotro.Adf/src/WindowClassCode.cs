using System;
using System.Reflection;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
	/// <summary>
	/// Code of a window definition, compiled once per window class: an instance is made for each
	/// window, and a link's condition (of the window's link manager) names a method of it that decides whether the link shows.
	/// </summary>
	public class WindowClassCode
	{
		private readonly Type type;

		private WindowClassCode(Type type)
		{
			this.type = type;
		}

		public static WindowClassCode Create(LinkManager linkManager, string code)
		{
			string typeName = "WindowCode" + Guid.NewGuid().ToString("N");
			Assembly assembly = CodeDOMCompiler.CompileCode("Garrotro.Adf.Generated", typeName, code);
			return new WindowClassCode(assembly.GetType("Garrotro.Adf.Generated." + typeName, true));
		}

		public object CreateInstance(FrameWindowBase window)
		{
			return Activator.CreateInstance(type, window);
		}

		/// <summary>
		/// Calls the method named by the link's condition, with the link when it takes an argument.
		/// </summary>
		public bool EvaluateCondition(object instance, Link link)
		{
			MethodInfo method = type.GetMethod(link.Condition, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			object[] args = method.GetParameters().Length == 0 ? new object[0] : new object[] { link };
			return (bool)method.Invoke(instance, args);
		}
	}
}
