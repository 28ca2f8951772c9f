/*
 * Lets the user pick what happens after a project is created from a template: open the project,
 * assign its task requests, and set its budget for execution. The choices live in the wizard's
 * shared Data object. OnActivate loads them into the check boxes, and Apply writes all three back.
 * The task-request and budget boxes are enabled only while the open box is checked and the chosen
 * template actually has task requests or a budget.
 */
using System;
using System.Windows.Forms;

using Garrotro.Adf;
using static Garrotro.Adf.Common;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;
using Garrotro.ProjectMate.Booking.Data;
using System.Data;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
    public class PostCreateActionsPage : InteriorWizardPage
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.CheckBox chkSetProjectStateOpen;
        private System.Windows.Forms.CheckBox chkSetBudgetForExecution;
        private System.Windows.Forms.CheckBox chkAssignTaskRequests;

        public PostCreateActionsPage()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PostCreateActionsPage));
            this.lblHeader = new System.Windows.Forms.Label();
            this.chkSetProjectStateOpen = new System.Windows.Forms.CheckBox();
            this.chkAssignTaskRequests = new System.Windows.Forms.CheckBox();
            this.chkSetBudgetForExecution = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // lblHeader
            // 
            resources.ApplyResources(this.lblHeader, "lblHeader");
            this.lblHeader.Name = "lblHeader";
            // 
            // chkSetProjectStateOpen
            // 
            resources.ApplyResources(this.chkSetProjectStateOpen, "chkSetProjectStateOpen");
            this.chkSetProjectStateOpen.Name = "chkSetProjectStateOpen";
            this.chkSetProjectStateOpen.UseVisualStyleBackColor = true;
            this.chkSetProjectStateOpen.CheckedChanged += new System.EventHandler(this.chkSetStateOpen_CheckedChanged);
            // 
            // chkAssignTaskRequests
            // 
            resources.ApplyResources(this.chkAssignTaskRequests, "chkAssignTaskRequests");
            this.chkAssignTaskRequests.Name = "chkAssignTaskRequests";
            this.chkAssignTaskRequests.UseVisualStyleBackColor = true;
            // 
            // chkSetBudgetForExecution
            // 
            resources.ApplyResources(this.chkSetBudgetForExecution, "chkSetBudgetForExecution");
            this.chkSetBudgetForExecution.Name = "chkSetBudgetForExecution";
            this.chkSetBudgetForExecution.UseVisualStyleBackColor = true;
            // 
            // PostCreateActionsPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.chkSetBudgetForExecution);
            this.Controls.Add(this.chkAssignTaskRequests);
            this.Controls.Add(this.chkSetProjectStateOpen);
            this.Controls.Add(this.lblHeader);
            this.Name = "PostCreateActionsPage";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public Data Data
        {
            get { return (Data)Wizard.StateData; }
        }

        /// <summary>
        /// The explicit SetControlsState call is needed because the CheckedChanged handler fires
        /// only when the open box's value actually changes. If the handler fires here and clears
        /// the dependent boxes, the next line sets the task-request box again.
        /// </summary>
        protected override void OnActivate(ActionEventArgs e)
        {
            chkSetProjectStateOpen.Checked = Data.SetProjectStateOpen;
            chkAssignTaskRequests.Checked = Data.AssignTaskRequests;
            SetControlsState();
            base.OnActivate(e);
        }

        protected override void Apply()
        {
            Data.SetProjectStateOpen = chkSetProjectStateOpen.Checked;
            Data.AssignTaskRequests = chkAssignTaskRequests.Checked;
            Data.SetBudgetForExecution = chkSetBudgetForExecution.Checked;
            base.Apply();
        }

        /// <summary>
        /// Every call runs a database query through ProjectTemplateHasTaskRequests, so each toggle
        /// of the open box queries the database again.
        /// </summary>
        private void SetControlsState()
        {
            chkAssignTaskRequests.Enabled = chkSetProjectStateOpen.Checked && ProjectTemplateHasTaskRequests();
            chkSetBudgetForExecution.Enabled = chkSetProjectStateOpen.Checked && ProjectTemplateHasBudget();
        }


        /// <summary>
        /// Unchecking the open step also clears the task-request and budget choices, so a disabled box cannot
        /// stay checked.
        /// </summary>
        private void chkSetStateOpen_CheckedChanged(object sender, EventArgs e)
        {
            SetControlsState();
            if (!chkSetProjectStateOpen.Checked)
            {
                chkAssignTaskRequests.Checked = false;
                chkSetBudgetForExecution.Checked = false;
            }
        }

        private bool ProjectTemplateHasTaskRequests()
        {
            try
            {
                DataSet ds = new DataSet("TaskRequests");
                using (AdfCommand cmd = App.DataManager.GetCommand("Pjm7TaskRequestBrowseByProjectTemplate"))
                {
                    cmd.CommandTimeout = 120;
                    using (AdfConnection conn = App.Session.CreateConnection())
                    {
                        conn.Open();
                        cmd.Connection = conn;
                        cmd.Parameters["@ProjectID"].Value = Data.TemplateID;
                        using (AdfDataAdapter da = new AdfDataAdapter(cmd))
                        {
                            da.Fill(ds);
                        }
                        conn.Close();
                    }
                }
                return ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0;
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            return false;
        }

        /// <summary>
        /// Filters the template table's DefaultView by ID, so TemplateID 42 gives the filter "[ID]
        /// = 42". Only exactly one match counts, and a BudgetID of DBNull means no budget. The
        /// filter stays on the shared DefaultView after this returns.
        /// </summary>
        private bool ProjectTemplateHasBudget()
        {
            try
            {
                DataView dv = Data.ProjectTemplates.DefaultView;
                dv.RowFilter = string.Format("[ID] = {0}", Data.TemplateID);
                if (dv.Count == 1)
                {
                    return dv[0]["BudgetID"] != DBNull.Value;
                }
            }
            catch (Exception ex)
            {
                App.ShowError(ex);
            }
            return false;
        }
    }
}
