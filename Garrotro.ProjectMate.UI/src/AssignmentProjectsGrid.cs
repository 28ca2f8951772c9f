/*
 * Shows projects in a grid and drives the "Pjm5.DeactivateAssignment" command for them. OnUpdateUI
 * hides and disables the command when the grid is empty. Otherwise it shows the command only when
 * the selected project's row has IsProjectMember set, and enables it only if the user also has the
 * "EditAssignment" right. When the command runs, OnCommandExecuted pairs the selected row's ID
 * with the parent frame's ID, finds the matching active Assignment records and moves each one to
 * the Deleted state. It then requeries the grid.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.UI;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI
{
    public class AssignmentProjectsGrid : Grid
    {
        public AssignmentProjectsGrid()
        {
            this.InitializeComponent();
        }

        #region Methods

        protected override void OnUpdateUI(CommandManager cm)
        {
            base.OnUpdateUI(cm);

            // An empty grid both disables and hides the command. The early return also skips the
            // membership lookup, which needs a selected row.
            if (RowCount == 0)
            {
                cm.EnableCommand("Pjm5.DeactivateAssignment", false);
                cm.VisibleCommand("Pjm5.DeactivateAssignment", false);
                return;
            }

            // Visibility depends only on membership. The access right only decides whether the
            // command is enabled, so a member without "EditAssignment" sees a disabled command.
            bool haveRights = IsParticipantOfSelectedProject();
            cm.VisibleCommand("Pjm5.DeactivateAssignment", haveRights);

            bool haveAccess = App.Session.User.HasAccess("EditAssignment");
            cm.EnableCommand("Pjm5.DeactivateAssignment", haveAccess && haveRights);
        }

        /// <summary>
        /// Является ли пользователь участником текущего проекта
        /// </summary>
        /// <returns>true, если является</returns>
        private bool IsParticipantOfSelectedProject()
        {
            // With no selection the result is false, which makes OnUpdateUI hide the command.
            if (SelectedItems.Count > 0)
            {
                // The ID cell of the first selected row must hold an int, and DataSource must be a
                // DataView. Table.Select searches the whole underlying table, not just the rows
                // passing the view's filter.
                int projectId = (int)SelectedItems[0].GetRow()
                    .Cells["ID"].Value;
                DataRow[] row
                    = (DataSource as DataView).Table.Select(
                        string.Format("[ID]={0}", projectId));
                // Uses the first row whose ID matches. If no row matches, the result is false.
                if (row.Length > 0)
                    return (bool)row[0]["IsProjectMember"];
                return false;
            }
            else
                return false;
        }

        #endregion

        #region Event Handling

        public override void OnCommandExecuted(CommandEventArgs e)
        {
            // Any other command goes straight to the base handler.
            if (e.Command.Name == "Pjm5.DeactivateAssignment")
                try
                {
                    object i = ((IValueMap)PrimarySelection)["ID"];
                    object j = ((IValueMap)ParentFrame.DataItem)["ID"];
                    // The parent frame's ID fills the EmployeeID condition. For example, project
                    // 12 and parent item 7 give "[ProjectID]=12 AND [EmployeeID]=7 AND [State]="
                    // followed by the short value of DocumentState.Active.
                    string filter = string.Format(
                            "[ProjectID]={0} AND [EmployeeID]={1} AND [State]={2}",
                            i, j, (short)DocumentState.Active);
                    DataView dataView = App.ComboDataSources["Assignment"]
                        .GetDataView(filter, string.Empty);
                    // The class id is looked up once and then reused for every record in the loop.
                    short DocumentClassId = App.DocumentManager.GetClass("Pjm5.Assignment");
                    foreach (DataRowView row in dataView)
                    {
                        // Records change state one at a time. If one call throws, the remaining
                        // rows are skipped and the catch shows the error.
                        DocumentManager.ChangeDocumentState(DocumentClassId
                            , (int)row["ID"], DocumentState.Deleted);
                    }
                }
                catch (Exception ex)
                {
                    App.ShowError(ex);
                }
                finally
                {
                    // Runs even after a failure, so any records already deleted still disappear
                    // from the requeried grid.
                    e.Handled = true;
                    Requery();
                }
            // The base handler is called for every command, including after the deactivate branch
            // has handled it.
            base.OnCommandExecuted(e);
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support, do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #endregion
    }
}
