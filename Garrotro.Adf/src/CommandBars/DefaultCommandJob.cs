/*
 * Handles commands that have no configured job, by verb. InsertNew creates and registers a
 * CreateDocumentCommandJob for the command and runs it. ChangeState first confirms the selected
 * document's stored state matches the list, then asks the user, moves the document through a
 * workflow transition, runs optional pre- and post-processing handlers found by reflection, and
 * refreshes the owner window. Any other verb, or a command whose name is already in
 * App.Context.Jobs, returns without setting e.Handled.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;
using Garrotro.Adf.Workflow;

namespace Garrotro.Adf.CommandBars
{
    public class DefaultCommandJob
    {
        public DefaultCommandJob()
        {
        }

        public static void Execute(IContext context, CommandEventArgs e)
        {
            //::-------------------------------------
            //:: If the same job is already in context
            //::then invoke job from the context
            if (App.Context.Jobs.Contains(e.Command.Name))
            {
                return;
            }

            //::-------------------------------------
            switch (e.Command.Verb)
            {
                //::---------------
                case CommandVerb.InsertNew:
                    // Built from the command itself: its GUID selects the document, and the window
                    // class is the document's default.
                    CommandJobBase job = new CreateDocumentCommandJob(e.Command);
                    App.Context.Jobs.Add(job);
                    job.InvokeExecute(context, e);
                    break;

                //::--------------
                case CommandVerb.ChangeState:
                    ChangeDocumentState(context, e);
                    break;

                //::--------------
                default:
                    return;
            }
        }

        private static void ChangeDocumentState(IContext context, CommandEventArgs e)
        {
            if (App.Offline && !App.TrySetOnline())
            {
                return;
            }

            // Assumes the context owner is a FrameWindowBase. If the owner refuses the action, the
            // call ends with e.Handled unset.
            FrameWindowBase owner = (FrameWindowBase)context.Owner;
            if (!owner.CanExecuteAction())
            {
                return;
            }

            Guid documentGuid = context.SelectedItem.Guid;
            short documentClassId = App.DocumentManager.Documents[documentGuid].Class;


            // Rereads the record from the data source. A state different from the listed item's
            // means the list is out of date, and the change is refused with an exception.
            DocumentRecord fullRecord = App.DataManager.GetDocumentRecord(documentClassId, (int)context.SelectedItem["ID"]);
            if (fullRecord.State != context.SelectedItem.State)
            {
                throw new InvalidOperationException(Garrotro.Adf.Properties.Resources.OperationFailed);
            }

            Document doc = App.DocumentManager.Documents[documentGuid];
            DataSet dataSet = doc.DataProvider.DocumentTemplate;

            // The key passed to the handlers is the value of the template table's only primary key
            // column, or the ID column when there are zero or several key columns.
            int primaryKeyItem = int.MinValue;
            DataColumn[] primaryKeys = dataSet.Tables[0].PrimaryKey;
            if (primaryKeys.Length == 1)
            {
                primaryKeyItem = (int)context.SelectedItem[primaryKeys[0].ColumnName];
            }
            else
            {
                primaryKeyItem = (int)context.SelectedItem["ID"];
            }

            Garrotro.Adf.Workflow.Transition tr = DocumentManager.GetTransition(context.SelectedItem, e.Command.Name);
            string windowTitle = App.DocumentManager.Documents[documentGuid].Caption;
            ICompleteState completeState = CompleteState.CreateCompleteState(windowTitle);

            LastDocumentManager manager = App.Session.LastDocumentsManager;
            // When the transition's target state counts as a completed state for this document
            // caption, entries with the same ID and FileAs are removed from this class's
            // recent-documents list.
            if (completeState != null && tr != null && manager.Lists.ContainsKey(documentClassId))
            {
                bool deleteAction = completeState.CompareState(tr.ToState.Value);
                if (deleteAction)
                {
                    for (int i = 0; i < manager.Lists[documentClassId].Items.Count; i++)
                    {
                        if ((manager.Lists[documentClassId].Items[i].DocumentID == primaryKeyItem) &&
                            (manager.Lists[documentClassId].Items[i].DocumentRecord.FileAs == fullRecord.FileAs))
                        {
                            manager.Lists[documentClassId].Items.Remove(manager.Lists[documentClassId].Items[i]);
                        }
                    }
                }
            }

            // A missing transition, or any answer other than Yes, leaves the state unchanged,
            // skips the refresh and leaves e.Handled unset.
            if (tr != null && (tr.ConfirmTransition() == DialogResult.Yes))
            {
                try
                {
                    // The state is forced only if pre-processing reports success. Post-processing
                    // runs in either case and receives the pre-processing result.
                    ProcessData preProcessData = PreProcessTransition(tr, documentGuid, primaryKeyItem);
                    if (preProcessData.Result)
                    {
                        // forcing status
                        DocumentManager.ChangeDocumentState(context.SelectedItem, tr.ToState.Value);
                    }

                    PostProcessTransition(tr, documentGuid, primaryKeyItem, preProcessData);
                }
                catch (Exception exc)
                {
                    // Failures in the handlers or the state change are shown to the user, and the
                    // window is still refreshed afterwards.
                    App.ShowError(exc);
                }
                // LockRefresh is held during DoRefresh and the completion notification, and
                // released in finally even if they throw.
                owner.LockRefresh = true;
                try
                {
                    owner.DoRefresh();
                    //::------------------
                    App.OnDocumentOperationCompleted(owner, context.SelectedItem, Operation.Update);
                }
                finally
                {
                    owner.LockRefresh = false;
                }
                e.Handled = true;
            }
        }

        /// <summary>
        /// Resolves and calls the pre-processing method named on the transition. The class name is
        /// the second dot-separated segment of the document's ClassName, e.g. "X.Y" gives "Y". The
        /// type comes from ProcessFiredHandlerAttribute.FindHandlerType, or else is the first
        /// exported type with that simple name in a non-dynamic loaded assembly. The method is
        /// found by name and invoked with a null target, so it must be public and static, take the
        /// int id and return ProcessData.
        /// </summary>
        private static ProcessData PreProcessTransition(Garrotro.Adf.Workflow.Transition transitionTemplate, Guid documentGuid, int id)
        {
            // empty process data
            ProcessData processData = new ProcessData(false);

            // if there is nothing to pre-process, return true result
            if (transitionTemplate.PreProcessMethod == null)
            {
                return new ProcessData(true);
            }

            //::-------------
            //:: Know info for class initialization
            string clsName = App.DocumentManager.Documents[documentGuid].ClassName.Split('.')[1];

            //::-----------
            //:: Searching for type: a marked handler first, else the first type of that name
            Type cls = ProcessFiredHandlerAttribute.FindHandlerType(clsName, transitionTemplate.PreProcessMethod);
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (cls == null)
            foreach (Assembly assembly in assemblies)
            {
                if (!assembly.IsDynamic)
                {
                    try
                    {
                        // Assemblies whose exported types cannot be listed are logged and skipped,
                        // and the search goes on.
                        Type[] exported = assembly.GetExportedTypes();
                        cls = exported.Where(t => t.Name == clsName).FirstOrDefault();
                    }
                    catch (Exception exc)
                    {
                        App.LogError(exc);
                        continue;
                    }

                    if (cls != null)
                        break;
                }
            }

            // A missing type or method ends the call with an exception, which ChangeDocumentState
            // catches and shows.
            if (cls == null)
                throw new Exception(string.Format("PreProcessor: Cannot find type {0}", clsName));

            MethodInfo method = cls.GetMethod(transitionTemplate.PreProcessMethod);

            if (method == null)
                throw new Exception(string.Format("PreProcessor: Cannot find preprocessor method {0} in type {1}", transitionTemplate.PreProcessMethod, clsName));

            //::-----------
            //:: Invoke method
            processData = (ProcessData)method.Invoke(null, new object[] { id });

            return processData;
        }

        /// <summary>
        /// Uses the same lookup as PreProcessTransition, but the method receives the id and the
        /// ProcessData returned by pre-processing, and returns its own ProcessData.
        /// </summary>
        private static ProcessData PostProcessTransition(Garrotro.Adf.Workflow.Transition transitionTemplate, Guid documentGuid, int id, ProcessData preProcessResult)
        {
            // empty process data
            ProcessData processData = new ProcessData(false);

            // if there is nothing to post-process, return true result
            if (transitionTemplate.PostProcessMethod == null)
            {
                return new ProcessData(true);
            }

            //::-------------
            //:: Know info for class initialization
            string clsName = App.DocumentManager.Documents[documentGuid].ClassName.Split('.')[1];

            //::-----------
            //:: Searching for type: a marked handler first, else the first type of that name
            Type cls = ProcessFiredHandlerAttribute.FindHandlerType(clsName, transitionTemplate.PostProcessMethod);
            Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
            if (cls == null)
            foreach (Assembly assembly in assemblies)
            {
                if (!assembly.IsDynamic)
                {
                    Type[] exported = assembly.GetExportedTypes();
                    cls = exported.Where(t => t.Name == clsName).FirstOrDefault();
                    if (cls != null)
                        break;
                }
            }

            if (cls == null)
                throw new Exception(string.Format("PostProcessor: Cannot find type {0}", clsName));

            MethodInfo method = cls.GetMethod(transitionTemplate.PostProcessMethod);

            if (method == null)
                throw new Exception(string.Format("PostProcessor: Cannot find postprocessor method {0} in type {1}", transitionTemplate.PostProcessMethod, clsName));

            //::-----------
            //:: Invoke method
            processData = (ProcessData)method.Invoke(null, new object[] { id, preProcessResult });

            return processData;
        }
    }
}
