/*
 * Extends the base Grid for a project's task list. It turns the insert, delete and task-index
 * commands on or off depending on whether the window's data set holds MsProject rows, and it
 * catches several commands before the base grid sees them. Deleting a row of the Pjm5.Project
 * class unlinks that subproject through a database command instead of doing a normal delete. Any
 * command not marked handled reaches base.OnCommandExecuted.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Janus.Windows.GridEX;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    class ProjectTasksGrid : Grid
    {
        public ProjectTasksGrid()
        {
        }

        protected override void OnUpdateUI(CommandManager cm)
        {
            base.OnUpdateUI(cm);

            // en is true once the MsProject table has at least one row; insert is then hidden, and
            // delete and task-index editing are turned off whatever the selection.
            bool en = !(ParentFrame.DataItem.DataSet.Tables["MsProject"].Rows.Count == 0);
            cm.EnableCommand("Pjm6.InsertProject", !en);
            cm.VisibleCommand("Pjm6.InsertProject", !en);

            bool hasrows = (PrimarySelection != null) && !en;
            cm.EnableCommand("Delete", hasrows);
            cm.EnableCommand("Pjm6.TaskIndexAndWBS", hasrows);
            cm.VisibleCommand("Pjm6.TaskIndexAndWBS", hasrows);
        }
        #region OnCommandExecuted
        public override void OnCommandExecuted(CommandEventArgs e)
        {
            if (e.Command.Name == "Pjm6.TaskIndexAndWBS")
            {
                try
                {
                    GridEXRow row = GetRow();
                    // TaskIndex must hold an int, because the unboxing cast throws on any other
                    // type, DBNull included.
                    DataRowView drv = (DataRowView)row.DataRow;
                    using (TaskIndexAndWbsDialog d = new TaskIndexAndWbsDialog(
                        drv["TaskID"],
                        (int)drv["TaskIndex"],
                        drv["Wbs"].ToString()))
                    {
                        if (d.ShowDialog() == DialogResult.OK)
                        {
                            this.Requery();
                        }
                    }
                }
                finally
                {
                    // The command is marked handled even when the dialog throws, so the base grid
                    // never runs it; the exception still propagates.
                    e.Handled = true;
                }
            }
            else if (e.Command.CommandID == Commands.DeleteID)
            {
                // With no rows, or with no current row, the command is swallowed so the base grid
                // never attempts a delete.
                if (RowCount == 0)
                {
                    e.Handled = true;
                    return;
                }
                GridEXRow row = GetRow();
                if (row == null)
                {
                    e.Handled = true;
                    return;
                }
                // Only record rows of the project class are unlinked here; group rows and ordinary
                // tasks stay unhandled and fall through to the base delete.
                if (row.RowType == RowType.Record)
                {
                    DataRowView drv = (DataRowView)row.DataRow;
                    if (drv["Class"].Equals(App.DocumentManager.GetClass("Pjm5.Project")))
                    {
                        e.Handled = true;
                        RemoveSubproject(drv["ID"]);
                    }
                }
            }
            else if (e.Command.Name == "Pjm5.ProjectClose")
            {
                // Closes the window's project, not the task selected: from the window's first tab, its card, which asks
                // about the linked task and the active tasks first and shows the closed project read-only.
                FrameWindowBase frame = ParentFrame;
                e.Handled = true;
                // BeginInvoke defers the tab switch and the re-dispatch until this handler has
                // returned, so the frame runs the command again only after navigation.
                frame.BeginInvoke((MethodInvoker)delegate
                {
                    frame.LinkManager.Links[0].Navigate();
                    frame.ExecuteCommand(e.Command.Name);
                });
            }
            if (!e.Handled)
            {
                base.OnCommandExecuted(e);
            }
        }
        #endregion

        private void RemoveSubproject(object id)
        {
            try
            {
                // The project document is loaded only to put its name into the confirmation text.
                IDataItem doc = App.DocumentManager.Documents["Pjm5.Project"].GetByID(id);
                String message = String.Format(Properties.Resources.RemoveSubprojectQuery, doc.Name);
                if (App.Question(message) == DialogResult.Yes)
                {
                    using (AdfConnection c = App.Session.CreateConnection())
                    {
                        c.Open();
                        using (AdfCommand cmd = App.DataManager.GetCommand("pjm6SubProjectRemove"))
                        {
                            cmd.Connection = c;
                            cmd.Parameters["@SubProjectID"].Value = id;
                            cmd.ExecuteNonQuery();
                        }
                        c.Close();
                    }
                    // The grid is requeried only after the command succeeds; any failure,
                    // including the lookup, goes to App.ShowError and the grid keeps its current
                    // rows.
                    Requery();
                }
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
            }
        }
    }
}
