/*
 * Wizard page for choosing the supplier company and the supplier-side project manager, manager
 * assistant and finance manager. OnActivate fills four read-only list boxes from the shared Data
 * object, and falls back to the current user's employee record when no manager is stored. The
 * buttons open selector dialogs that add the picked record to the matching list. Unless the wizard
 * is cancelled, OnDeactivate clears the supplier fields in Data and refills them from the first
 * item of each list. The finance manager is shown, enabled and saved only when the project type
 * works by contracts.
 */
using System;
using System.Collections.Generic;
using Garrotro.Adf;
using static Garrotro.Adf.Common;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.UI.Wizard;
using System.Data;
using System.Drawing;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
    public class SupplierPage : InteriorWizardPage
    {
        #region Variables

        private System.Windows.Forms.Label label2;
        private System.ComponentModel.IContainer components;
        private SystemIcon systemIcon1;
        /// <summary>
        /// These read-only list boxes are filled only from code, and OnDeactivate reads just their
        /// first item.
        /// </summary>
        protected TextListBox listSupplierID;
        protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonSupplier;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonFinanceManager;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonManagerAssistant;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonManager;
        private Separator separator1;
        protected TextListBox listManager;
        protected TextListBox listManagerAssistant;
        protected TextListBox listFinanceManager;
        private GridLayoutManager gridLayoutManager1;
        private ColumnDefinition column1;
        private ColumnDefinition column2;
        private RowDefinition rowSupplier;
        private RowDefinition rowEmpty;
        private RowDefinition rowSeparator;
        private RowDefinition rowManager;
        private RowDefinition rowManagerAssistant;
        private RowDefinition rowFinanceManager;
        private RowDefinition rowInfo;

        /// <summary>
        /// Employee ID of the chosen project manager, or DBNull.Value when there is none. It is set
        /// in OnActivate and buttonManager_Click and read by AllowedActions to decide whether
        /// Finish is offered.
        /// </summary>
        private object pmEmployeeID = DBNull.Value;

        /// <summary>
        /// Cached at each activation and reused by OnDeactivate. It gates the finance manager
        /// controls and whether that selection is loaded and saved.
        /// </summary>
        private bool projectTypeIsWorkByContracts;
        #endregion

        public SupplierPage()
        {
            this.InitializeComponent();

            this.AdjustControls();
        }

        /// <summary>
        /// Runs after InitializeComponent, so these widths override the values applied from
        /// resources. The first grid column is set to 125 and each of the four buttons to 120, so
        /// every button fits inside that column.
        /// </summary>
        private void AdjustControls()
        {
            this.gridLayoutManager1.ColumnDefinitions[0].Width = new GridLength(125);
            this.buttonSupplier.Width = this.buttonManager.Width = this.buttonManagerAssistant.Width = this.buttonFinanceManager.Width = 120;
        }

        #region Disposed

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) 
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Disposed

        #region Data

        public Data Data
        {
            get { return (Data) this.Wizard.StateData; }
        }

        #endregion Data

        #region Designer code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SupplierPage));
            this.label2 = new System.Windows.Forms.Label();
            this.listSupplierID = new Garrotro.Adf.UI.TextListBox();
            this.buttonSupplier = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
            this.buttonFinanceManager = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonManagerAssistant = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonManager = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.separator1 = new Garrotro.Adf.UI.Separator();
            this.listManager = new Garrotro.Adf.UI.TextListBox();
            this.listManagerAssistant = new Garrotro.Adf.UI.TextListBox();
            this.listFinanceManager = new Garrotro.Adf.UI.TextListBox();
            this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
            this.column1 = new Garrotro.Adf.UI.ColumnDefinition();
            this.column2 = new Garrotro.Adf.UI.ColumnDefinition();
            this.rowSupplier = new Garrotro.Adf.UI.RowDefinition();
            this.rowEmpty = new Garrotro.Adf.UI.RowDefinition();
            this.rowSeparator = new Garrotro.Adf.UI.RowDefinition();
            this.rowManager = new Garrotro.Adf.UI.RowDefinition();
            this.rowManagerAssistant = new Garrotro.Adf.UI.RowDefinition();
            this.rowFinanceManager = new Garrotro.Adf.UI.RowDefinition();
            this.rowInfo = new Garrotro.Adf.UI.RowDefinition();
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
            this.SuspendLayout();
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            this.gridLayoutManager1.SetRowKey(this.label2, "rowInfo");
            resources.ApplyResources(this.listSupplierID, "listSupplierID");
            this.listSupplierID.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.StyleReadOnly;
            this.gridLayoutManager1.SetColumnKey(this.listSupplierID, "column2");
            this.listSupplierID.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listSupplierID.Name = "listSupplierID";
            this.gridLayoutManager1.SetRowKey(this.listSupplierID, "rowSupplier");
            this.gridLayoutManager1.SetColumnKey(this.buttonSupplier, "column1");
            resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
            this.buttonSupplier.Name = "buttonSupplier";
            this.gridLayoutManager1.SetRowKey(this.buttonSupplier, "rowSupplier");
            this.buttonSupplier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.buttonSupplier.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.buttonSupplier.Click += new System.EventHandler(this.buttonSupplier_Click);
            this.gridLayoutManager1.SetAlignment(this.systemIcon1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.systemIcon1, "column1");
            resources.ApplyResources(this.systemIcon1, "systemIcon1");
            this.systemIcon1.Name = "systemIcon1";
            this.gridLayoutManager1.SetRowKey(this.systemIcon1, "rowInfo");
            this.gridLayoutManager1.SetColumnKey(this.buttonFinanceManager, "column1");
            resources.ApplyResources(this.buttonFinanceManager, "buttonFinanceManager");
            this.buttonFinanceManager.Name = "buttonFinanceManager";
            this.gridLayoutManager1.SetRowKey(this.buttonFinanceManager, "rowFinanceManager");
            this.buttonFinanceManager.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.buttonFinanceManager.Click += new System.EventHandler(this.buttonFinanceManager_Click);
            this.gridLayoutManager1.SetColumnKey(this.buttonManagerAssistant, "column1");
            resources.ApplyResources(this.buttonManagerAssistant, "buttonManagerAssistant");
            this.buttonManagerAssistant.Name = "buttonManagerAssistant";
            this.gridLayoutManager1.SetRowKey(this.buttonManagerAssistant, "rowManagerAssistant");
            this.buttonManagerAssistant.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.buttonManagerAssistant.Click += new System.EventHandler(this.buttonManagerAssistant_Click);
            this.gridLayoutManager1.SetColumnKey(this.buttonManager, "column1");
            resources.ApplyResources(this.buttonManager, "buttonManager");
            this.buttonManager.Name = "buttonManager";
            this.gridLayoutManager1.SetRowKey(this.buttonManager, "rowManager");
            this.buttonManager.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
            this.buttonManager.Click += new System.EventHandler(this.buttonManager_Click);
            this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
            this.gridLayoutManager1.SetColumnKey(this.separator1, "column1");
            this.gridLayoutManager1.SetColumnSpan(this.separator1, 2);
            resources.ApplyResources(this.separator1, "separator1");
            this.separator1.Name = "separator1";
            this.gridLayoutManager1.SetRowKey(this.separator1, "rowSeparator");
            resources.ApplyResources(this.listManager, "listManager");
            this.listManager.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.StyleReadOnly;
            this.gridLayoutManager1.SetColumnKey(this.listManager, "column2");
            this.listManager.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listManager.Name = "listManager";
            this.gridLayoutManager1.SetRowKey(this.listManager, "rowManager");
            resources.ApplyResources(this.listManagerAssistant, "listManagerAssistant");
            this.listManagerAssistant.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.StyleReadOnly;
            this.gridLayoutManager1.SetColumnKey(this.listManagerAssistant, "column2");
            this.listManagerAssistant.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listManagerAssistant.Name = "listManagerAssistant";
            this.gridLayoutManager1.SetRowKey(this.listManagerAssistant, "rowManagerAssistant");
            resources.ApplyResources(this.listFinanceManager, "listFinanceManager");
            this.listFinanceManager.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.StyleReadOnly;
            this.gridLayoutManager1.SetColumnKey(this.listFinanceManager, "column2");
            this.listFinanceManager.DefaultForeColor = System.Drawing.SystemColors.WindowText;
            this.listFinanceManager.Name = "listFinanceManager";
            this.gridLayoutManager1.SetRowKey(this.listFinanceManager, "rowFinanceManager");
            this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
            this.column1,
            this.column2});
            this.gridLayoutManager1.ContainerControl = this;
            this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
            this.rowSupplier,
            this.rowEmpty,
            this.rowSeparator,
            this.rowManager,
            this.rowManagerAssistant,
            this.rowFinanceManager,
            this.rowInfo});
            this.column1.Key = "column1";
            this.column2.Key = "column2";
            this.rowSupplier.Key = "rowSupplier";
            this.rowEmpty.Height = new Garrotro.Adf.UI.GridLength(15, Garrotro.Adf.UI.GridUnitType.Pixel);
            this.rowEmpty.Key = "rowEmpty";
            this.rowSeparator.Key = "rowSeparator";
            this.rowManager.Key = "rowManager";
            this.rowManagerAssistant.Key = "rowManagerAssistant";
            this.rowFinanceManager.Key = "rowFinanceManager";
            this.rowInfo.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Star);
            this.rowInfo.Key = "rowInfo";
            this.Controls.Add(this.listFinanceManager);
            this.Controls.Add(this.listManagerAssistant);
            this.Controls.Add(this.listManager);
            this.Controls.Add(this.separator1);
            this.Controls.Add(this.buttonManager);
            this.Controls.Add(this.buttonFinanceManager);
            this.Controls.Add(this.buttonManagerAssistant);
            this.Controls.Add(this.systemIcon1);
            this.Controls.Add(this.listSupplierID);
            this.Controls.Add(this.buttonSupplier);
            this.Controls.Add(this.label2);
            resources.ApplyResources(this, "$this");
            this.Name = "SupplierPage";
            ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion Designer code

        /// <summary>
        /// Looks up the row in the "Employee" combo data source whose UserID equals the session
        /// user's ID and returns its ID column. If several rows match, the first one wins. If none
        /// match, it returns DBNull.Value.
        /// </summary>
        private object GetCurrentUserEmployeeID()
        {
            Garrotro.Adf.App.DocumentManager.GetClassGuid("Adf.Employee");

            object userId = Garrotro.Adf.App.Session.User.ID;
            // The user ID is formatted straight into the filter text; for example, a user ID of 42
            // gives the filter "[UserID]=42".
            DataView dv = Garrotro.Adf.App.ComboDataSources["Employee"].GetDataView(string.Format("[UserID]={0}", userId), null);
            if (dv.Count > 0)
            {
                return dv[0].Row["ID"];
            }
            else
            {
                return DBNull.Value;
            }
        }

        protected override void OnActivate(ActionEventArgs e)
        {
            // Re-evaluated on every activation, and OnDeactivate relies on this cached value.
            projectTypeIsWorkByContracts = this.Data.ProjectTypeIsWorkByContracts();

            //clear supplier and manager list boxes
            this.listSupplierID.Text = string.Empty;
            this.listManager.Text = string.Empty;
            this.listManagerAssistant.Text = string.Empty;
            this.listFinanceManager.Text = string.Empty;

            //add supplier to list
            if (this.Data.supplierID != DBNull.Value)
            {
                // The cast to int requires the stored ID to be an int whenever it is not DBNull.
                // The record is loaded from DataManager each time the page is shown.
                Garrotro.Adf.Data.DocumentRecord supplier = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Company", (int)this.Data.supplierID);
                listSupplierID.Items.Add(supplier);
            }

            //the supplier manager follows the user (for current supplier) if none was chosen
            if (this.Data.supplierManagerID != DBNull.Value)
            {
                // A manager already stored in Data takes precedence over the current user. Copying
                // it into pmEmployeeID keeps AllowedActions consistent with what the list shows.
                pmEmployeeID = this.Data.supplierManagerID;
                Garrotro.Adf.Data.DocumentRecord manager = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Employee", (int)pmEmployeeID);
                listManager.Items.Add(manager);
            }
            else
            {
                //take the employee id for current user
                pmEmployeeID = GetCurrentUserEmployeeID();
                // If the current user has no employee record, pmEmployeeID stays DBNull and Finish
                // is withheld until a manager is picked.
                if (pmEmployeeID != DBNull.Value)
                {
                    Garrotro.Adf.Data.DocumentRecord manager = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Employee", (int)pmEmployeeID);
                    listManager.Items.Add(manager);
                }
            }

            //update assistant and finance manager
            if (this.Data.supplierManagerAssistantID != DBNull.Value)
            {
                Garrotro.Adf.Data.DocumentRecord managerAssistant = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Employee", (int)this.Data.supplierManagerAssistantID);
                listManagerAssistant.Items.Add(managerAssistant);
            }
            // A stored finance manager is shown only for work-by-contracts projects. For other
            // types the list stays empty, and OnDeactivate then stores DBNull for it.
            if (projectTypeIsWorkByContracts && this.Data.supplierFinanceManagerID != DBNull.Value)
            {
                Garrotro.Adf.Data.DocumentRecord financeManager = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Employee", (int)this.Data.supplierFinanceManagerID);
                listFinanceManager.Items.Add(financeManager);
            }

            this.listFinanceManager.Enabled = projectTypeIsWorkByContracts;
            this.buttonFinanceManager.Enabled = projectTypeIsWorkByContracts;

            //Check if user have right to change project manager
            buttonManager.Enabled = Garrotro.Adf.App.Session.User.HasAccess("AssignProjectManager");

            // Base activation runs last, after the lists and the enabled states are set.
            base.OnActivate(e);
        }

        protected override void OnDeactivate(ActionEventArgs e)
        {
            // For every action except Cancel, all supplier fields are first reset and then filled
            // only from lists that hold an item. An empty list therefore leaves DBNull.Value as
            // the ID and an empty string as the name. Cancel leaves Data as it was.
            if(e.Action != WizardAction.Cancel)
            {
                //clear supplier and manager lists
                this.Data.supplierID = DBNull.Value;
                this.Data.supplierManagerID = DBNull.Value;
                this.Data.supplierManagerAssistantID = DBNull.Value;
                this.Data.supplierFinanceManagerID = DBNull.Value;
                this.Data.SupplierName = string.Empty;
                this.Data.supplierManagerName = string.Empty;
                this.Data.supplierManagerAssistantName = string.Empty;
                this.Data.supplierFinanceManagerName = string.Empty;

                //update supplier
                if (listSupplierID.Items.Count > 0)
                {
                    // The record ID goes to the ID field and its FileAs text to the matching name
                    // field; the same pattern repeats for each list below.
                    Garrotro.Adf.Data.DocumentRecord supplier = (Garrotro.Adf.Data.DocumentRecord)listSupplierID.Items[0];
                    this.Data.supplierID = supplier.ID;
                    this.Data.SupplierName = supplier.FileAs;
                }

                //update the main project manager
                if (this.listManager.Items.Count > 0)
                {
                    Garrotro.Adf.Data.DocumentRecord manager = (Garrotro.Adf.Data.DocumentRecord)listManager.Items[0];
                    this.Data.supplierManagerID = manager.ID;
                    this.Data.supplierManagerName = manager.FileAs;
                }

                //update manager assistant
                if (this.listManagerAssistant.Items.Count > 0)
                {
                    Garrotro.Adf.Data.DocumentRecord managerAssistant = (Garrotro.Adf.Data.DocumentRecord)listManagerAssistant.Items[0];
                    this.Data.supplierManagerAssistantID = managerAssistant.ID;
                    this.Data.supplierManagerAssistantName = managerAssistant.FileAs;
                }

                //update finance manager
                if (projectTypeIsWorkByContracts && this.listFinanceManager.Items.Count > 0)
                {
                    // This uses the flag cached at activation, so for other project types the
                    // finance manager stays DBNull even if its list holds an item.
                    Garrotro.Adf.Data.DocumentRecord financeManager = (Garrotro.Adf.Data.DocumentRecord)listFinanceManager.Items[0];
                    this.Data.supplierFinanceManagerID = financeManager.ID;
                    this.Data.supplierFinanceManagerName = financeManager.FileAs;
                }
            }

            base.OnDeactivate(e);
        }

        public override WizardAction AllowedActions
        {
            get
            {
                //do not allow finish if the supplier or manager are not defined
                if ((this.listSupplierID.Items.Count == 0) || (this.pmEmployeeID == DBNull.Value))
                {
                    // Finish is cleared with AND-NOT while every other allowed action is kept. For
                    // example, if base allows Next and Finish but no supplier is listed, only Next
                    // remains.
                    return base.AllowedActions & ~WizardAction.Finish;
                }
                else
                {
                    return base.AllowedActions;
                }
            }
        }

        private void buttonSupplier_Click(object sender, System.EventArgs e)
        {
            // The using block disposes the dialog on every path. A cancelled dialog leaves the
            // list unchanged, and unlike the employee handlers this one has no catch, so errors
            // propagate.
            using (ContactSelectorDialog dialog = new ContactSelectorDialog())
            {
                dialog.ContactType = ContactType.Supplier;

                if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                {
                    Garrotro.Adf.Data.DocumentRecord supplier = dialog.Selected;
                    listSupplierID.Text = string.Empty;
                    listSupplierID.Items.Add(supplier);
                }
            }

        }

        /// <summary>
        /// The button is enabled only for users with AssignProjectManager access, as set in
        /// OnActivate. Non-critical exceptions are shown through App.ShowError and swallowed;
        /// critical ones are rethrown with their original stack.
        /// </summary>
        private void buttonManager_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (ProjectManagerSelectorDialog dialog = new ProjectManagerSelectorDialog())
                {
                    dialog.ContactType = ContactType.Employee;

                    if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        Garrotro.Adf.Data.DocumentRecord manager = dialog.Selected;
                        listManager.Text = string.Empty;
                        listManager.Items.Add(manager);

                        // Updating pmEmployeeID here is what lets AllowedActions offer Finish once
                        // a manager is chosen.
                        pmEmployeeID = dialog.Selected.ID;
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Same flow as buttonManager_Click with a different dialog argument. It never touches
        /// pmEmployeeID, so the assistant has no bearing on Finish.
        /// </summary>
        private void buttonManagerAssistant_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (ProjectManagerSelectorDialog dialog = new ProjectManagerSelectorDialog("pjm7EmployeeManagerAssistantBrowse"))
                {
                    dialog.ContactType = ContactType.Employee;

                    if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        Garrotro.Adf.Data.DocumentRecord managerAssistant = dialog.Selected;
                        listManagerAssistant.Text = string.Empty;
                        listManagerAssistant.Items.Add(managerAssistant);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Same flow again. The selection is kept only if the project type works by contracts,
        /// which is also the only case where this button is enabled.
        /// </summary>
        private void buttonFinanceManager_Click(object sender, System.EventArgs e)
        {
            try
            {
                using (ProjectManagerSelectorDialog dialog = new ProjectManagerSelectorDialog("pjm7EmployeeFinanceManagerBrowse"))
                {
                    dialog.ContactType = ContactType.Employee;

                    if (dialog.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
                    {
                        Garrotro.Adf.Data.DocumentRecord financeManager = dialog.Selected;
                        listFinanceManager.Text = string.Empty;
                        listFinanceManager.Items.Add(financeManager);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                {
                    throw;
                }

                App.ShowError(ex);
            }
        }

    }
}
