/*
 * Provides a wizard page where the user moves cost centers between an available list and a
 * selected list. OnLoad fills CostCenterList with a placeholder entry followed by the centers read
 * from the data manager. Each button or list click flips the Selected flag of CostCenter objects,
 * and RefreshLists then rebuilds both views from those flags. ValidatePage requires at least one
 * selected entry, and Apply hands the list and an XML form of it to the wizard's shared Data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
	/// <summary>
	/// Страница Cost Center Wizard
	/// </summary>
    public class CostsCenters : Garrotro.Adf.UI.Wizard.InteriorWizardPage
    {

        /// <summary>
        /// Holds every cost center shown on the page; the views only mirror it through each entry's
        /// Selected flag.
        /// </summary>
        private List<CostCenter> costCenterList = new List<CostCenter>();

        /// <summary>
        /// Button of the latest MouseDown on either list; the click handlers check it so only the
        /// left button moves items.
        /// </summary>
        private MouseButtons button;
        private global::System.ComponentModel.IContainer components = null;
        protected global::System.Windows.Forms.Label label2;
        protected global::System.Windows.Forms.Label label1;
        private global::Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemoveAll;
        private global::Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;
        private global::Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
        private global::Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddAll;
        protected global::System.Windows.Forms.ListView listSelected;
        private global::System.Windows.Forms.ColumnHeader columnHeaderFileAsSelected;
        protected global::System.Windows.Forms.ListView listAvailable;
        private global::System.Windows.Forms.ColumnHeader columnHeaderFileAs;

        public CostsCenters()
        {
            InitializeComponent();
        }
        #region Свойства

        /// <summary>
        /// Данные Wizard
        /// </summary>
        public Data Data
        {
            get { return (Data)Wizard.StateData; }
        }
        #endregion

        #region Обработчики событий

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Центры затрат
            CostCenter costCenter = new CostCenter(-1, "", "(не указан)", false);
            // A placeholder with ID -1 and an empty code goes in before the loaded rows and is
            // selectable like any other entry.
            CostCenterList.Add(costCenter);

            // Rows are read with argument 0, and each becomes a CostCenter with its ID, Code and
            // FileAs; a DBNull in any of those columns makes the cast throw.
            DataView usersView = App.DataManager.ExecuteDataTable("adfCostCenterBrowse", 0).DefaultView;
            for (int i = 0; i < usersView.Count; i++)
            {
                costCenter =
                    new CostCenter((int)usersView[i]["ID"], (string)usersView[i]["Code"], (string)usersView[i]["FileAs"], false);
                CostCenterList.Add(costCenter);
            }

            RefreshLists();
        }

        protected List<CostCenter> CostCenterList
        {
            get { return costCenterList; }
        }

        protected override void Apply()
        {
            // After the base Apply, the XML is built from the whole list, placeholder and
            // unselected entries included, and the same list object goes to CostCentersList.
            base.Apply();

            // Передать данные
            Data.CostCentersID = ListToXMLConverter.GetCostsCenterXML(CostCenterList, true);
            Data.CostCentersList = CostCenterList;
        }

        protected override bool ValidatePage()
        {
            // At least one selected row is needed, and the placeholder counts, so selecting only
            // it is enough; otherwise a message is shown and false is returned.
            if (listSelected.Items.Count > 0) return true;
            App.ShowMessage(Resources.WizardSelectItem);
            return false;
        }


        #endregion

        #region Методы

        /// <summary>
        /// Полностью обновить содержимое списков
        /// </summary>
        protected void RefreshLists()
        {
            // Rebuilt from scratch each time; neither view sorts, so both keep CostCenterList
            // order with the placeholder first in whichever view holds it.
            listAvailable.Items.Clear();
            listSelected.Items.Clear();
            ListViewItem listItem;
            foreach (CostCenter earnedValue in CostCenterList)
            {
                listItem = new ListViewItem(new string[] { earnedValue.Name });
                listItem.Tag = earnedValue;
                // The Selected flag alone picks the view; no check boxes are used on this page.
                if (earnedValue.Selected) listSelected.Items.Add(listItem); else listAvailable.Items.Add(listItem);
            }
            UpdateUI();
        }

        /// <summary>
        /// Обновить доступность некоторых элементов управления.
        /// </summary>
        protected void UpdateUI()
        {
            // Кнопки перемещения элементов
            buttonAdd.Enabled = listAvailable.Items.Count > 0;
            // Example: with only the placeholder selected and at least one center loaded,
            // listSelected has 1 item and listAvailable the rest, so all four buttons are enabled.
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;
            buttonRemove.Enabled = listSelected.Items.Count > 0;
            buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
        }

        #endregion

        #region Обработчики событий от UI элементов


        private void buttonAddAll_Click(object sender, EventArgs e)
        {

            try
            {
                foreach (CostCenter value in CostCenterList) value.Selected = true;
                RefreshLists();
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown; any other failure is reported through
                // App.ShowError instead of leaving the handler.
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Flags change first and the views are rebuilt afterwards, so the loop does not
                // modify the SelectedIndices it iterates.
                foreach (int i in listAvailable.SelectedIndices)
                    ((CostCenter)listAvailable.Items[i].Tag).Selected = true;
                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (int i in listSelected.SelectedIndices)
                    ((CostCenter)listSelected.Items[i].Tag).Selected = false;
                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }


        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CostCenter value in CostCenterList) value.Selected = false;
                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void listAvailable_DoubleClick(object sender, EventArgs e)
        {
            // InitializeComponent wires this handler to the list's Click event, so a single left
            // click on a row moves the highlighted rows to the selected list.
            if (button != MouseButtons.Left)
                return;

            try
            {
                // The pointer's screen position is converted to list coordinates; clicking empty
                // space yields no item and nothing moves.
                Point point = listAvailable.PointToClient(Control.MousePosition);
                ListViewHitTestInfo info = listAvailable.HitTest(point);
                if (info.Item != null)
                    buttonAdd_Click(buttonAdd, e);
            }
            catch (Exception ex)
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void listSelected_DoubleClick(object sender, EventArgs e)
        {
            // Also wired to Click, so a single left click on a selected row returns the
            // highlighted rows to the available list.
            if (button != MouseButtons.Left)
                return;

            try
            {
                Point point = listSelected.PointToClient(Control.MousePosition);
                ListViewHitTestInfo info = listSelected.HitTest(point);
                if (info.Item != null)
                    buttonRemove_Click(buttonRemove, e);
            }
            catch (Exception ex)
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex)) throw;
                App.ShowError(ex);
            }
        }

        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            // Both lists share this handler; MouseDown fires before the Click that reads the
            // stored button.
            button = e.Button;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Both lists route Click, not DoubleClick, to the handlers named with DoubleClick; neither
        /// list has check boxes or sorting.
        /// </summary>
        [global::System.Diagnostics.DebuggerStepThrough()]

        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(CostsCenters));
            this.label2 = new global::System.Windows.Forms.Label();
            this.label1 = new global::System.Windows.Forms.Label();
            this.buttonRemoveAll = new global::Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonRemove = new global::Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new global::Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAddAll = new global::Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listSelected = new global::System.Windows.Forms.ListView();
            this.columnHeaderFileAsSelected = new global::System.Windows.Forms.ColumnHeader();
            this.listAvailable = new global::System.Windows.Forms.ListView();
            this.columnHeaderFileAs = new global::System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = global::System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = global::System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // buttonRemoveAll
            // 
            resources.ApplyResources(this.buttonRemoveAll, "buttonRemoveAll");
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.UseVisualStyleBackColor = true;
            this.buttonRemoveAll.Click += new global::System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new global::System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new global::System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonAddAll
            // 
            resources.ApplyResources(this.buttonAddAll, "buttonAddAll");
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.UseVisualStyleBackColor = true;
            this.buttonAddAll.Click += new global::System.EventHandler(this.buttonAddAll_Click);
            // 
            // listSelected
            // 
            this.listSelected.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFileAsSelected});
            this.listSelected.FullRowSelect = true;
            this.listSelected.HideSelection = false;
            resources.ApplyResources(this.listSelected, "listSelected");
            this.listSelected.Name = "listSelected";
            this.listSelected.UseCompatibleStateImageBehavior = false;
            this.listSelected.View = global::System.Windows.Forms.View.Details;
            this.listSelected.Click += new global::System.EventHandler(this.listSelected_DoubleClick);
            this.listSelected.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            // 
            // columnHeaderFileAsSelected
            // 
            resources.ApplyResources(this.columnHeaderFileAsSelected, "columnHeaderFileAsSelected");
            // 
            // listAvailable
            // 
            this.listAvailable.Columns.AddRange(new global::System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFileAs});
            this.listAvailable.FullRowSelect = true;
            this.listAvailable.HideSelection = false;
            resources.ApplyResources(this.listAvailable, "listAvailable");
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.UseCompatibleStateImageBehavior = false;
            this.listAvailable.View = global::System.Windows.Forms.View.Details;
            this.listAvailable.Click += new global::System.EventHandler(this.listAvailable_DoubleClick);
            this.listAvailable.MouseDown += new global::System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            // 
            // columnHeaderFileAs
            // 
            resources.ApplyResources(this.columnHeaderFileAs, "columnHeaderFileAs");
            // 
            // CostsCenters
            // 
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonRemoveAll);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonAdd);
            this.Controls.Add(this.buttonAddAll);
            this.Controls.Add(this.listSelected);
            this.Controls.Add(this.listAvailable);
            resources.ApplyResources(this, "$this");
            this.Name = "CostsCenters";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
