/*
 * Runs a named data command against the database, either for the owner window's selection or once
 * with no target, and then refreshes the window. Execute opens a connection and gets the command
 * from App.DataManager by the configured name. It then runs the command per selected item through
 * ExecuteSimple, or runs it plainly when use-context is off.
 */
using System;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.CommandBars
{
    public class ExecuteDataMethodCommandJob : CommandJobBase
    {
        [XmlObjectField("@name", XmlFieldNodeFlags.Required)]
        private string methodName;
        [XmlObjectField("@use-context", true)]
        private bool useContext;
        #region Make the compiler happy
        private void MakeCompilerHappy()
        {
            this.methodName = methodName;
            this.useContext = useContext;
        }
        #endregion //Make the compiler happy

        public ExecuteDataMethodCommandJob(XmlNode root) : base(root) {}

        protected override void Execute(IContext context, CommandEventArgs e)
        {
            FrameWindowBase owner = (FrameWindowBase)context.Owner;
           
            if (owner.CanExecuteAction())
            {
                // Refresh is locked while the command runs. The finally block unlocks and
                // refreshes even when an exception escapes, and in that case e.Handled stays
                // unset.
                owner.LockRefresh = true;
                try
                {
                    IBrowserControl browser = owner.PresentationControl as IBrowserControl;
                    using (AdfConnection con = App.Session.CreateConnection())
                    {
                        con.Open();
                        using (AdfCommand command = App.DataManager.GetCommand(this.methodName))
                        {
                            command.Connection = con;
                            // A browser control supplies all selected items; any other
                            // presentation control supplies only the primary selection.
                            if (useContext)
                            {
                                if (browser != null)
                                {
                                    System.Collections.ICollection items = browser.GetSelectedItems();
                                    foreach (IDataItem item in items)
                                    {
                                        // Each item is opened through its document before the
                                        // command runs on it.
                                        App.DocumentManager.Documents[item.Guid].OpenDataItem(item);
                                        ExecuteSimple(owner, command, item);
                                    }
                                }
                                else
                                {
                                    IDataItem dataItem = owner.PrimarySelection;
                                    ExecuteSimple(owner, command, dataItem);
                                }
                            }
                            else
                            {
                                command.ExecuteNonQuery();
                            }
                        }
                    }
                    e.Handled = true;
                }
                finally
                {
                    owner.LockRefresh = false;
                    owner.DoRefresh();
                }
            }
        }

        /// <summary>
        /// Errors are shown per item and not rethrown, so the remaining selected items are still
        /// processed and the job still counts as handled.
        /// </summary>
        private void ExecuteSimple(FrameWindowBase owner, AdfCommand method, IDataItem target)
        {
            try
            {
                method.ExecuteNonQuery(target);
                App.OnDocumentOperationCompleted(owner, target, Operation._COUNT);
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }
    }
}
