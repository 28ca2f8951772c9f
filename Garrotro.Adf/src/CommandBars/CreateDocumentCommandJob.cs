/*
 * Opens a window for a new data item of one document type, identified by GUID. The job is built
 * either from XML, where the guid and window fields come from attributes, or from a Command, where
 * the command's GUID is used and the window class falls back to the document's own.
 */
using System;
using System.Xml;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.CommandBars
{
    public class CreateDocumentCommandJob : CommandJobBase
    {
        [XmlObjectField("guid")]
        private Guid documentGuid;
        [XmlObjectField("window")]
        private string windowClass;
        #region Make the compiler happy
        private void MakeCompilerHappy()
        {
            this.documentGuid = documentGuid;
            this.windowClass = windowClass;
        }
        #endregion //Make the compiler happy

        public CreateDocumentCommandJob(XmlNode root)
            : base(root)
        {
        }

        public CreateDocumentCommandJob(Command command)
            : base(command.Name, string.Empty)
        {
            this.documentGuid = command.CommandID.Guid;
            this.windowClass = null;
        }

        protected Document Document { get { return App.DocumentManager.Documents[DocumentGuid]; } }

        protected Guid DocumentGuid { get { return documentGuid; } }

        protected string WindowClass
        {
            get
            {
                // A null or empty window setting means the document's default window class is
                // used.
                if (windowClass == null || windowClass.Length == 0)
                {
                    return this.Document.WindowClass;
                }
                return windowClass;
            }
        }

        protected override void Execute(IContext context, CommandEventArgs e)
        {
            // When offline and going online fails, nothing opens and e.Handled stays unchanged.
            if (App.Offline && !App.TrySetOnline())
            {
                return;
            }

            bool allow = true;

            // The extra check applies only when the selected item's GUID is among the document's
            // default values. The owner must then be a FrameWindowBase that permits the action.
            if (context != null && context.Owner != null && context.SelectedItem != null && this.Document.DefaultValues != null && this.Document.DefaultValues.Contains(context.SelectedItem.Guid))
            {
                FrameWindowBase frame = context.Owner as FrameWindowBase;
                allow = (frame != null && frame.CanExecuteAction());
            }

            if (allow)
            {
                //::-------------------------
                //:: Check command defaluts:
                CreateCommandsDefaults commandsDefaults = ApplicationCommandCollection.Instance.CreateCommandsDefaults[e.Command.Name];

                App.WindowManager.Open(this.Document.CreateDataItem(context), WindowClass, context, commandsDefaults);
            }
            // Set even when the check refused, so the command counts as handled either way.
            e.Handled = true;
        }
    }
}
