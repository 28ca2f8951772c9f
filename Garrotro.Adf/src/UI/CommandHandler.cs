/*
 * Routes menu and toolbar commands for a frame window and keeps their enabled states in step with
 * what the window shows. OnCommandExecuted gives each command to three stages in turn: registered
 * jobs, then default command jobs, then its own dispatch on the CommandID, mostly to private Do
 * helpers. It stops at the first stage that sets e.Handled. After each call, OnUpdateUI recomputes
 * command states from the selection, or from the first grid record when nothing is selected, and
 * from the active presentation and printer availability. Two constructors cover a top-level frame
 * and a gadget inside one; they differ only in which window supplies the context.
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.UI.Layout;
using Garrotro.Adf.Properties;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI
{
    public class CommandHandler : ICommandHandler
    {
        /// <summary>
        /// Commands passed to ReminderManager. The same list gates dispatch in OnCommandExecuted
        /// and is enabled or disabled as a group in OnUpdateUI.
        /// </summary>
        private static readonly CommandID[] ReminderCommands = { Commands.ReminderAddID, Commands.ReminderListID, Commands.ReminderTodayID,
            Commands.ReminderTommorowID, Commands.ReminderThisWeekID, Commands.ReminderNextWeekID, Commands.ReminderRemoveID };

        /// <summary>
        /// Form whose command manager, selection and presentation drive every command. Both
        /// constructors set it.
        /// </summary>
        private FrameWindowBase owner;

        /// <summary>
        /// The gadget when built through the IFrameWindow constructor, null otherwise.
        /// CreateContext prefers it over owner.
        /// </summary>
        private IFrameWindow frame;

        public CommandHandler(FrameWindowBase owner)
        {
            this.owner = owner;
        }

        /// <summary>
        /// For a part of a frame window (a gadget): commands run in its context, the frame's
        /// command states are refreshed.
        /// </summary>
        public CommandHandler(IFrameWindow frame)
            : this((FrameWindowBase)((Control)frame).FindForm())
        {
            // Set after the chained constructor, so owner holds the containing form while frame
            // keeps the gadget itself.
            this.frame = frame;
        }

        protected IContext CreateContext(CommandEventArgs e)
        {
            // For a plain frame the owner form is cast to IFrameWindow, so it must implement that
            // interface.
            IFrameWindow window = frame ?? (IFrameWindow)Owner;
            return new Context((ICommand)e.Command, window.PrimarySelection, window);
        }

        /// <summary>
        /// Left empty, so command texts are never changed here.
        /// </summary>
        void ICommandHandler.OnQueryCommandText(QueryCommandTextEventArgs e)
        {
        }

        public virtual void OnCommandExecuted(CommandEventArgs e)
        {
            // A command handled before it arrives skips all dispatch but still gets the state
            // refresh at the end.
            if (!e.Handled)
            {
                IContext context = CreateContext(e);

                // Execute job if there are any registered for the command.
                App.Context.Jobs.Execute(context, e);
                // Each stage ends the chain once it sets Handled, so a registered job overrides
                // both the default jobs and the built-in cases below.
                if (e.Handled)
                    return;

                // Execute default jobs if there are any registered for the action.
                DefaultCommandJob.Execute(context, e);
                if (e.Handled)
                    return;

                // A command matching none of these branches stays unhandled.
                CommandID cid = e.Command.CommandID;
                if (cid == Commands.ActivateProductID)
                    DoActivateProduct(e);
                else if (cid == Commands.SupportRequestID)
                    DoSupportRequest(e);
                else if (cid == Commands.AboutID)
                {
                    AboutDialog.ShowAbout(owner);
                    e.Handled = true;
                }
                else if (cid == Commands.PropertiesID)
                {
                    PropertiesDialog.Show(owner.PrimarySelection);
                    e.Handled = true;
                }
                else if (cid == Commands.CloseID)
                {
                    DoClose(e);
                    e.Handled = true;
                    // Leaves without the state refresh at the end, since the owner form has been
                    // asked to close.
                    return;
                }
                else if (cid == Commands.RefreshID)
                {
                    owner.DoRefresh();
                    e.Handled = true;
                }
                else if (cid == Commands.ExitID)
                {
                    DoExit(e);
                    // Also returns early; DoExit closes the main window, which need not be this
                    // owner.
                    return;
                }
                else if (cid == Commands.ChangePasswordID)
                {
                    App.ChangePassword();
                    e.Handled = true;
                }
                else if (cid == Commands.NewID)
                {
                    // Handled takes the create command's own Execute result. When no create
                    // command is found, the command stays unhandled.
                    Command createCommand = FindDefaultCreateCommand();
                    if (createCommand != null)
                        using (new WaitCursor())
                            e.Handled = createCommand.Execute();
                }
                else if (cid == Commands.HideWhenMinimizedID)
                {
                    // Checked is read as the new toggle state. A minimized form is hidden when it
                    // is set and shown again when it is cleared.
                    App.Settings.HideWhenMinimized = e.Command.Checked;

                    if (owner.WindowState == FormWindowState.Minimized)
                        owner.Visible = !e.Command.Checked;

                    e.Handled = true;
                }
                else if (cid == Commands.SynchronizeID)
                    DoSynchronize(e);
                else if (cid == Commands.EmployeeCalendarID)
                    DoEmployeeCalendar(e);
                else if (cid == Commands.PrintID)
                    DoPrint(e);
                else if (cid == Commands.PrintImmediateID)
                    DoPrintImmediate(e);
                else if (cid == Commands.PrintPreviewID)
                    DoPrintPreview(e);
                else if (Array.IndexOf(ReminderCommands, cid) >= 0)
                {
                    // The reminder commands act on the selected document for the current user.
                    new Garrotro.Adf.UI.Reminder.ReminderManager().ExecuteCommand(e, owner.PrimarySelection, App.Session.User.ID);
                    e.Handled = true;
                }
            }

            // Refreshes command states after every call, handled or not, unless the form has no
            // handle yet or is disposed.
            if (owner.IsHandleCreated && !owner.IsDisposed)
                OnUpdateUI();
        }

        public virtual void OnUpdateUI()
        {
            try
            {
                Presentation presentation = Owner.ActivePresentation;
                // The selection wins over the window's own data item; when both are null the grid
                // fallback below is used.
                IDataItem data = Owner.PrimarySelection != null ? Owner.PrimarySelection : Owner.DataItem;

                CommandManager commandManager = owner.CommandManager;

                if (data != null)
                {
                    // Update document.
                    Guid guid = data.Guid;
                    // Documents are looked up by the item's Guid; a null result skips the
                    // document-specific states.
                    Document doc = App.DocumentManager.Documents[guid];
                    if (doc != null)
                    {
                        doc.UpdateCommandState(Owner.CommandManager, data);
                        UpdateParentDataItemCommands();
                    }

                    // Update form
                    Command delCmd = Owner.CommandManager.Commands[Commands.DeleteID];
                    // Delete, Properties and all reminder commands stay off for an item in state
                    // New.
                    if (delCmd != null && data.State == DataItemState.New)
                        delCmd.Enabled = false;
                    commandManager.EnableCommand(Commands.PropertiesID, data.State != DataItemState.New);
                    foreach (CommandID id in ReminderCommands)
                        commandManager.EnableCommand(id, data.State != DataItemState.New);
                    // Categories needs a known document whose data source type implements
                    // IDataItemWithCategories.
                    commandManager.EnableCommand(Commands.CategoriesID, doc != null && typeof(IDataItemWithCategories).IsAssignableFrom(doc.DataSourceType));
                }
                else
                {
                    // With nothing selected, the document of the first shown record still sets the
                    // command states when the presentation is a grid.
                    Grid grid = Owner.PresentationControl as Grid;
                    if (grid != null)
                    {
                        // In a grouped grid the first row is a group header, so its children are
                        // taken instead. Only one level is descended, so with nested groups the
                        // first row is still a header and no record is used.
                        GridEXRow[] rows = grid.GetRows();

                        // Follow link to first child row
                        if (rows.Length > 0 && rows[0].RowType == RowType.GroupHeader)
                            rows = rows[0].GetChildRows();

                        if (rows.Length > 0 && rows[0].RowType == RowType.Record)
                        {
                            DataRow row = ((DataRowView)rows[0].DataRow).Row;
                            data = new SelectedItem(row);

                            Guid guid = data.Guid;
                            Document doc = App.DocumentManager.Documents[guid];
                            if (doc != null)
                                doc.UpdateCommandState(Owner.CommandManager, data);
                        }

                        UpdateParentDataItemCommands();
                    }

                    // These per-item commands are forced off after any UpdateCommandState call
                    // above, whatever that call set.
                    commandManager.EnableCommand(Commands.CutID, false);
                    commandManager.EnableCommand(Commands.CopyID, false);
                    commandManager.EnableCommand(Commands.DeleteID, false);
                    commandManager.EnableCommand(Commands.OpenID, false);
                    commandManager.EnableCommand(Commands.PropertiesID, false);
                    commandManager.EnableCommand(Commands.CategoriesID, false);
                    foreach (CommandID id in ReminderCommands)
                        commandManager.EnableCommand(id, false);
                }

                // If ActivePresentation is null this throws, and the empty catch leaves the
                // filter, print and support commands as they were.
                PresentationLayout layout = presentation.Layout;
                commandManager.EnableCommand(Commands.FilterPaneID, layout != null && layout.Filter != null);

                // Update printing commands.
                bool canPrint = false, canPreview = false;
                // Printing needs both an installed printer and a presentation control implementing
                // IPrintable; otherwise all three print commands are disabled.
                if (SystemParameters.PrinterInstalled)
                {
                    IPrintable printable = Owner.PresentationControl as IPrintable;
                    if (printable != null)
                    {
                        canPrint = printable.CanPrint();
                        canPreview = printable.CanPreview();
                    }
                }

                commandManager.EnableCommand(Commands.PrintID, canPrint);
                commandManager.EnableCommand(Commands.PrintImmediateID, canPrint);
                commandManager.EnableCommand(Commands.PrintPreviewID, canPreview);

                // Support requests need a non-empty support address, which DoSupportRequest puts
                // into the mailto link.
                commandManager.EnableCommand(Commands.SupportRequestID, App.Context.SupportEmail.Length > 0);

                // Always disabled here; nothing in this handler enables them.
                commandManager.EnableCommand(Commands.MarkAsReadID, false);
                commandManager.EnableCommand(Commands.MarkAsUnreadID, false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Lets the window's own data item also set command states, but only when some action of
        /// the active presentation allows multiple conditions.
        /// </summary>
        private void UpdateParentDataItemCommands()
        {
            if (Owner.DataItem != null && Owner.ActivePresentation != null && Owner.ActivePresentation.Actions != null)
            {
                IDataItem parentDataItem;
                // find out whether this presentation allows multiple select conditions
                Boolean MultipleConditions = false;
                for (int i = 0; i < Owner.ActivePresentation.Actions.Length; i++)
                {
                    if (Owner.ActivePresentation.Actions[i].AllowMultipleConditions)
                    {
                        MultipleConditions = true;
                        break;
                    }
                }
                if (MultipleConditions)
                {
                    // get the parent
                    parentDataItem = Owner.DataItem;
                    Guid guid = parentDataItem.Guid;
                    Document doc = App.DocumentManager.Documents[guid];
                    if (doc != null)
                    {
                        // Runs after the selected item's UpdateCommandState in OnUpdateUI, so
                        // states this document sets overwrite the item's.
                        doc.UpdateCommandState(Owner.CommandManager, parentDataItem);
                    }
                }
            }
        }

        public FrameWindowBase Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Puts into the data set's Assignments table (EmployeeID, AssignmentID) the employees chosen
        /// for a project (of the document class) with their assignment to it, if any; with check,
        /// people who are not employees are left out.
        /// </summary>
        public static void GetAndCheckAssignments(DataSet dataSet, object projectID, Guid classGuid, DocumentRecord[] employees, bool check)
        {
            // Reuses an existing Assignments table and adds the two int columns only when it has
            // none, so repeated calls append rows to the same table.
            DataTable table = dataSet.Tables.Contains("Assignments") ? dataSet.Tables["Assignments"] : dataSet.Tables.Add("Assignments");
            if (table.Columns.Count == 0)
            {
                table.Columns.Add("EmployeeID", typeof(int));
                table.Columns.Add("AssignmentID", typeof(int));
            }
            // Class code is looked up once by name and compared with each record's Class only when
            // check is set.
            short employeeClass = App.DocumentManager.GetClass("Adf.Employee");
            foreach (DocumentRecord employee in employees)
            {
                if (check && employee.Class != employeeClass)
                    continue;
                // One scalar query per record, using projectID and the record ID; a null result is
                // stored as DBNull. With check off, three records give three rows whatever their
                // class.
                object assignment = App.DataManager.ExecuteScalar("pjm5AssignmentGetByEmployee", projectID, employee.ID);
                table.Rows.Add(employee.ID, assignment ?? DBNull.Value);
            }
        }

        /// <summary>
        /// Finds the command New runs. It tries the presentation's DefaultCreateCommandID, then the
        /// first visible, enabled command under the New menu, then the same under the New toolbar
        /// button's drop-down, and returns null if none qualifies.
        /// </summary>
        private Command FindDefaultCreateCommand()
        {
            if (Owner.ActivePresentation != null)
            {
                CommandID cmdID = Owner.ActivePresentation.DefaultCreateCommandID;
                if (cmdID != null)
                {
                    // A non-null default id returns here even if the command manager has no
                    // command for it, so the menu and toolbar are not searched.
                    return Owner.CommandManager.Commands[cmdID];
                }
            }

            // Use first available creation command from the menu
            if (Owner.Menu != null)
            {
                MenuItem newMenuItem = MenuItem.FindMenuItem(Owner.Menu.MenuItems, Commands.NewID);
                if (newMenuItem != null)
                {
                    foreach (MenuItem itemMenu in newMenuItem.MenuItems)
                    {
                        if (itemMenu.Visible && itemMenu.Command != null && itemMenu.Command.Enabled)
                            return itemMenu.Command;
                    }
                }
            }

            // Use first available creation command from the toolbar
            if (Owner.ToolBar != null)
            {
                IToolBar frameWindowToolBar = (IToolBar)Owner.ToolBar;
                IToolBarButton btn = frameWindowToolBar.FindButton(Commands.NewID);
                if (btn != null && btn.DropDownMenu != null)
                {
                    foreach (MenuItem itemMenu in btn.DropDownMenu.MenuItems)
                    {
                        if (itemMenu.Visible && itemMenu.Command != null && itemMenu.Command.Enabled)
                            return itemMenu.Command;
                    }
                }
            }

            return null;
        }

        #region Command handling methods

        private void DoSupportRequest(CommandEventArgs e)
        {
            try
            {
                RuntimeLicense license;
                license = (RuntimeLicense)App.License;

                // %20 - space
                // %0D%0A - new line
                // %26 - &
                string subject = Uri.EscapeUriString(string.Format(Resources.SR_Subject, App.ProductName, license.SerialNumber));
                string body = Uri.EscapeUriString(Resources.SR_Body);

                // The escaped subject and body go into a mailto link; Process.Start hands it to
                // the default mail handler.
                string url = string.Format("mailto:{0}?subject={1}&body={2}", App.Context.SupportEmail, subject, body);

                System.Diagnostics.Process.Start(url);
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }

            // Handled is set even when starting the mail handler failed and the error was shown.
            e.Handled = true;
        }

        private void DoSynchronize(CommandEventArgs e)
        {
            ProgressDialog.Synchronize();
            e.Handled = true;
        }

        private void DoEmployeeCalendar(CommandEventArgs e)
        {
            try
            {
                // Filters for employees with State 1 whose UserID is the current user. Only the
                // first match is used, and no match leaves the command handled with nothing shown.
                DataView employees = App.ComboDataSources["Employee"].GetDataView(string.Format("[State]=1 AND [UserID]={0}", App.Session.User.ID), String.Empty);
                if (employees.Count > 0)
                {
                    IDictionary parameters = new Hashtable();
                    parameters["@EmployeeID"] = employees[0]["ID"];
                    parameters["Caption"] = string.Format("{0} - {1}", employees[0]["Name"], Resources.Calendar);
                    // Opens a child frame of the EmployeeCalendar window class, passing the
                    // employee as @EmployeeID and a caption of name and calendar text.
                    BrowserChildFrame childFrame = new BrowserChildFrame(App.WindowManager.WindowClasses["ChildFrame.EmployeeCalendar"], parameters);
                    childFrame.Show();
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            finally
            {
                // In finally, so the command counts as handled on success, on no match and on
                // failure alike.
                e.Handled = true;
            }
        }

        private void DoClose(CommandEventArgs e)
        {
            owner.Close();
            e.Handled = true;
        }

        private void DoExit(CommandEventArgs e)
        {
            App.WindowManager.MainWindow.Close();
            e.Handled = true;
        }

        private void DoPrint(CommandEventArgs e)
        {
            // Unchecked cast; OnUpdateUI enables the print commands only when the control is
            // IPrintable.
            IPrintable printable = (IPrintable)Owner.PresentationControl;
            // The flag passed to Print is the only difference from DoPrintImmediate.
            printable.Print(false);
        }

        private void DoPrintImmediate(CommandEventArgs e)
        {
            IPrintable printable = (IPrintable)Owner.PresentationControl;
            printable.Print(true);
        }

        private void DoPrintPreview(CommandEventArgs e)
        {
            IPrintable printable = (IPrintable)Owner.PresentationControl;
            printable.PrintPreview();
        }

        private void DoActivateProduct(CommandEventArgs e)
        {
            // Most states only show a message. No license opens the activation dialog with
            // DisableTrial false; trial or expired opens it with DisableTrial true, and only after
            // the user answers Yes.
            switch (App.GetRuntimeInfo())
            {
                case App.RuntimeInfo.Adf:
                    App.ShowMessage(Resources.Activation_NotRequired);
                    break;
                case App.RuntimeInfo.Permanent:
                    App.ShowMessage(Resources.Activation_AlreadyActivated);
                    break;
                case App.RuntimeInfo.Tampered:
                    App.ShowMessage(Resources.Activation_Tampered);
                    break;
                case App.RuntimeInfo.NoLicense:
                    Activate(false);
                    break;
                case App.RuntimeInfo.Expired:
                case App.RuntimeInfo.Trial:
                    if (App.Question(Resources.Activation_Trial) == DialogResult.Yes)
                        Activate(true);
                    break;
            }

            e.Handled = true;
        }

        /// <summary>
        /// The success message appears only on DialogResult.OK; the using disposes the dialog
        /// either way.
        /// </summary>
        private void Activate(bool disableTrial)
        {
            using (ActivateProduct activator = new ActivateProduct())
            {
                activator.DisableTrial = disableTrial;

                if (activator.ShowDialog() == DialogResult.OK)
                    App.ShowMessage(string.Format(Resources.Activation_OK, App.ProductName));
            }
        }

        #endregion
    }
}
