/*
 * Turns a fragment of C# member declarations into a loaded in-memory assembly. CompileCode wraps
 * the fragment in a public class inside the given namespace, imports common framework and
 * Garrotro.Adf namespaces, and adds a constructor that stores a FrameWindowBase reachable through
 * the private Context property. CompileFromCodeDOM then compiles that unit and returns the
 * assembly, or throws AdfException with every compiler message.
 */
using System;
using System.CodeDom.Compiler;
using System.CodeDom;
using System.Windows.Forms;
using System.Reflection;
using System.Text;
using System.IO;
using Microsoft.CSharp;
using Garrotro.Adf.UI;

namespace Garrotro.Adf
{
    class CodeDOMCompiler
    {
        public CodeDOMCompiler()
        {
        }

        /// <summary>
        /// For nsName "N", typeName "T" and code holding a method M, the result contains N.T with
        /// M, and M can use Context to reach the window passed to T's constructor.
        /// </summary>
        public static Assembly CompileCode(string nsName, string typeName, string code)
        {
            CodeCompileUnit unit = new CodeCompileUnit();
            CodeNamespace ns = new CodeNamespace(nsName);
            ns.Imports.Add(new CodeNamespaceImport("System"));
            ns.Imports.Add(new CodeNamespaceImport("System.Xml"));
            ns.Imports.Add(new CodeNamespaceImport("System.Windows.Forms"));
            ns.Imports.Add(new CodeNamespaceImport("Garrotro.Adf"));
            ns.Imports.Add(new CodeNamespaceImport("Garrotro.Adf.Data"));
            ns.Imports.Add(new CodeNamespaceImport("Garrotro.Adf.UI"));
            ns.Imports.Add(new CodeNamespaceImport("Garrotro.Adf.CommandBars"));

            CodeTypeDeclaration cls = new CodeTypeDeclaration(typeName);
            cls.IsClass = true;
            cls.Attributes = MemberAttributes.Public;

            CodeMemberField fld = new CodeMemberField(typeof(FrameWindowBase), "context");
            fld.Attributes = MemberAttributes.Private;
            cls.Members.Add(fld);

            CodeConstructor ctor = new CodeConstructor();
            ctor.Attributes = MemberAttributes.Public;
            ctor.Parameters.Add(new CodeParameterDeclarationExpression(typeof(FrameWindowBase), "context"));
            ctor.Statements.Add(new CodeSnippetStatement("this.context = context;"));
            cls.Members.Add(ctor);

            CodeMemberProperty prop = new CodeMemberProperty();
            prop.Attributes = MemberAttributes.Private;
            prop.Name = "Context";
            prop.Type = new CodeTypeReference(typeof(FrameWindowBase));
            prop.HasGet = true;
            prop.HasSet = false;
            prop.GetStatements.Add(new CodeSnippetStatement("return this.context;"));
            cls.Members.Add(prop);

            // The fragment is inserted verbatim as class members, so it must hold member
            // declarations only and may use any of the imported namespaces without qualification.
            CodeSnippetTypeMember snippet = new CodeSnippetTypeMember(code);
            cls.Members.Add(snippet);

            ns.Types.Add(cls);
            unit.Namespaces.Add(ns);

            //::-----------
            return CompileFromCodeDOM(unit);
        }

        private static Assembly CompileFromCodeDOM(CodeCompileUnit unit)
        {
            using (CSharpCodeProvider provider = new CSharpCodeProvider())
            {
                // Folder of the running executable, used to locate the framework assembly
                // referenced below.
                string path = Path.GetDirectoryName(Application.ExecutablePath);
                // The framework assembly is referenced by full path from the executable's folder; it
                // must exist there or compilation fails.
                CompilerParameters compilerParameters = new CompilerParameters(new string[]{ 
                    "mscorlib.dll",
                    "System.dll",
                    "System.Windows.Forms.dll",
                    "System.Xml.dll",
                    "System.Drawing.dll",
                    Path.Combine(path, "Garrotro.Adf.dll"),
                });

                // GenerateInMemory makes CompiledAssembly available already loaded into the
                // current process.
                compilerParameters.GenerateInMemory = true;

                CompilerResults results = provider.CompileAssemblyFromDom(compilerParameters, unit);
                // The collection also holds warnings, so any warning aborts just like an error.
                // Each entry's text goes on its own line of the exception message.
                if (results.Errors.Count > 0)
                {
                    StringBuilder sb = new StringBuilder();
                    foreach (CompilerError error in results.Errors)
                    {
                        sb.AppendFormat("{0}\r\n", error.ToString());
                    }
                    throw new AdfException(sb.ToString());
                }

                //::------------------
                return results.CompiledAssembly;
            }
        }
    }
}
