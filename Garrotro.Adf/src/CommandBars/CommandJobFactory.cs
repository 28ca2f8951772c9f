using System;
using System.Collections;
using System.Reflection;
using System.Xml;

namespace Garrotro.Adf.CommandBars
{
    /// <summary>
    /// A factory that constructs job instances from xml nodes.
    /// </summary>
    public sealed class CommandJobFactory
    {
        /// <summary>
        /// Built-in job names mapped to types; other names are resolved as type names.
        /// </summary>
        private static readonly Hashtable jobTypes;
        
        static CommandJobFactory()
        {
            jobTypes = new Hashtable();
            jobTypes.Add("ExecuteDataMethod", typeof(ExecuteDataMethodCommandJob));
            jobTypes.Add("CreateDocument", typeof(CreateDocumentCommandJob));
            jobTypes.Add("OpenDocument", typeof(OpenDocumentCommandJob));
            jobTypes.Add("InvokeHandler", typeof(InvokeHandlerCommandJob));
            jobTypes.Add("OpenForm", typeof(OpenFormCommandJob));
            jobTypes.Add("ChainCommand", typeof(ChainCommandCommandJob));
            jobTypes.Add("OpenLink", typeof(OpenLinkCommandJob));
        }
        
        private CommandJobFactory()
        {
        }

        /// <summary>
        /// Creates a new intstance of a command job and initializes it from the
        /// specified xml node.
        /// </summary>
        /// <param name="node">An xml node that contains prototype instance data for the job to be created.</param>
        public static CommandJobBase CreateInstance(XmlNode node)
        {
            // Throws NullReferenceException if the node has no "type" attribute.
            string typeName = node.Attributes["type"].Value;
            
            //::--------------------------------------
            //:: Try to resolve the type from the cache
            Type type = (Type)jobTypes[typeName];

            //::---------------------
            //:: Resolve the type if not in cache
            if (type == null)
            {
                // Resolved types are not added to the table, so lookup repeats on each call.
                type = Common.ResolveType(typeName);
            }

            //::-----------------------------------
            //:: Get the XmlNode constructor info
            ConstructorInfo constructor = type.GetConstructor(new Type[] { typeof(XmlNode) });
            
            // The type must have a public constructor taking an XmlNode and derive from
            // CommandJobBase, otherwise this throws.
            return (CommandJobBase)constructor.Invoke(new object[] { node });
        }
    }
}
