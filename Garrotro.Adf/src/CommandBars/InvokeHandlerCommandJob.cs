/*
 * Invokes a static handler method named in the job's XML, passing the context, the event arguments
 * and an optional string argument. When the handler marks the event handled, the owner window is
 * refreshed.
 */
using System;
using System.Reflection;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.CommandBars
{
    public class InvokeHandlerCommandJob : CommandJobBase
    {
        [XmlObjectField("handler/@class", XmlFieldNodeFlags.Required)]
        private string className;
        [XmlObjectField("handler/@method", XmlFieldNodeFlags.Required)]
        private string methodName;
        [XmlObjectField("handler/@argument", "")]
        private string argument;
        private MethodInfo methodInfo;
        #region Make the compiler happy
        private void MakeCompilerHappy()
        {
            this.className = className;
            this.methodName = methodName;
            this.argument = argument;
        }
        #endregion //Make the compiler happy

        public InvokeHandlerCommandJob(XmlNode node)
            : base(node)
        {
        }

        private MethodInfo MethodInfo
        {
            get 
            {
                // The method is resolved once and cached. GetMethod finds a public method by name,
                // and the null target used at invocation requires it to be static.
                if (methodInfo == null)
                {
                    Type type = Common.ResolveType(className);
                    methodInfo = type.GetMethod(methodName);
                }
                return methodInfo; 
            }
        }

        protected override void Execute(IContext context, CommandEventArgs e)
        {
            FrameWindowBase owner = (FrameWindowBase)context.Owner;
            // Nothing runs when the owner refuses the action.
            if (owner.CanExecuteAction())
            {
                MethodInfo.Invoke(null, new object[] { context, e, argument });
                if (e.Handled)
                {
                    // Read before DoRefresh so the completion notice names the item that was
                    // selected when the handler ran.
                    IDataItem primarySelection = owner.PrimarySelection;
                    owner.DoRefresh();
                    //::----------------
                    //:: For forms
                    if (primarySelection != null)
                    {
                        App.OnDocumentOperationCompleted(owner, primarySelection, Operation._COUNT);
                    }
                }
            }
        }
    }
}
