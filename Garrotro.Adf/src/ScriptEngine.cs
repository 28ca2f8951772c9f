using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Reflection;
using System.Text;
using System.Xml;
using Microsoft.CSharp;

namespace Garrotro.Adf
{
	/// <summary>
	/// Evaluates C# expressions of the configuration (default values, bindings, filters). Each
	/// expression is compiled once, together with the members written in the configuration's
	/// script node, which expressions may call.
	/// </summary>
	public class ScriptEngine
	{
		private readonly string members;
		private readonly Hashtable compiled = new Hashtable();

		public ScriptEngine(XmlNode node)
		{
			members = node == null ? string.Empty : node.InnerText;
		}

		/// <summary>
		/// False when the expression does not compile.
		/// </summary>
		public bool Evaluate(string expression, out object value)
		{
			MethodInfo method = (MethodInfo)compiled[expression];
			if (method == null && !compiled.ContainsKey(expression))
				compiled[expression] = method = Compile(expression);
			value = method == null ? null : method.Invoke(null, null);
			return method != null;
		}

		private MethodInfo Compile(string expression)
		{
			StringBuilder code = new StringBuilder();
			code.AppendLine("using System; using System.Data; using System.Xml; using System.Windows.Forms; using Garrotro.Adf; using Garrotro.Adf.Data;");
			code.AppendLine("public static class Script {");
			code.AppendLine(members);
			code.Append("public static object Eval() { return (object)(").Append(expression).AppendLine("); } }");
			CompilerParameters parameters = new CompilerParameters(new string[] {
				"System.dll", "System.Data.dll", "System.Xml.dll", "System.Drawing.dll", "System.Windows.Forms.dll", typeof(App).Assembly.Location });
			parameters.GenerateInMemory = true;
			using (CSharpCodeProvider provider = new CSharpCodeProvider())
			{
				CompilerResults results = provider.CompileAssemblyFromSource(parameters, code.ToString());
				if (results.Errors.HasErrors)
					return null;
				return results.CompiledAssembly.GetType("Script").GetMethod("Eval");
			}
		}
	}
}
