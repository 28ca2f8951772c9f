/*
 * Lets the user move cost centers between an "available" list and a "selected" list on a wizard
 * page. OnLoad fills costCenterList with a placeholder entry with ID -1, then one entry per row
 * returned by "adfCostCenterBrowse", all unselected. The Selected flag on each CostCenter is the
 * only selection state. The buttons and double-click handlers change those flags, and RefreshLists
 * then rebuilds both list views from the list and refreshes the buttons. ValidatePage requires at
 * least one selected entry. Apply stores the XML form and the list itself in the wizard's shared
 * Data object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.UI.Properties;


namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
    public class CostsCenters : InteriorWizardPage
    {
        /// <summary>
        /// Holds the last mouse button pressed on either list, set by OnListViewMouseDown. The
        /// double-click handlers act only when this was the left button.
        /// </summary>
        private MouseButtons button = MouseButtons.None;
        /// <summary>
        /// Holds every cost center, selected or not. The ListView items point back to these objects
        /// through their Tag.
        /// </summary>
        private List<CostCenter> costCenterList = new List<CostCenter>();

        #region Component Designer generated code

        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemoveAll;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddAll;
        protected System.Windows.Forms.ListView listSelected;
        private System.Windows.Forms.ColumnHeader columnHeaderFileAsSelected;
        protected System.Windows.Forms.ListView listAvailable;
        private System.Windows.Forms.ColumnHeader columnHeaderFileAs;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CostsCenters));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRemoveAll = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonRemove = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAddAll = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.listSelected = new System.Windows.Forms.ListView();
            this.columnHeaderFileAsSelected = new System.Windows.Forms.ColumnHeader();
            this.listAvailable = new System.Windows.Forms.ListView();
            this.columnHeaderFileAs = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            // 
            // buttonRemoveAll
            // 
            resources.ApplyResources(this.buttonRemoveAll, "buttonRemoveAll");
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.UseVisualStyleBackColor = true;
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            // 
            // buttonRemove
            // 
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.UseVisualStyleBackColor = true;
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonAddAll
            // 
            resources.ApplyResources(this.buttonAddAll, "buttonAddAll");
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.UseVisualStyleBackColor = true;
            this.buttonAddAll.Click += new System.EventHandler(this.buttonAddAll_Click);
            // 
            // listSelected
            // 
            this.listSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFileAsSelected});
            this.listSelected.FullRowSelect = true;
            this.listSelected.HideSelection = false;
            resources.ApplyResources(this.listSelected, "listSelected");
            this.listSelected.Name = "listSelected";
            this.listSelected.UseCompatibleStateImageBehavior = false;
            this.listSelected.View = System.Windows.Forms.View.Details;
            this.listSelected.DoubleClick += new System.EventHandler(this.listSelected_DoubleClick);
            this.listSelected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            // 
            // columnHeaderFileAsSelected
            // 
            resources.ApplyResources(this.columnHeaderFileAsSelected, "columnHeaderFileAsSelected");
            // 
            // listAvailable
            // 
            this.listAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFileAs});
            this.listAvailable.FullRowSelect = true;
            this.listAvailable.HideSelection = false;
            resources.ApplyResources(this.listAvailable, "listAvailable");
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.UseCompatibleStateImageBehavior = false;
            this.listAvailable.View = System.Windows.Forms.View.Details;
            this.listAvailable.DoubleClick += new System.EventHandler(this.listAvailable_DoubleClick);
            this.listAvailable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            // 
            // columnHeaderFileAs
            // 
            resources.ApplyResources(this.columnHeaderFileAs, "columnHeaderFileAs");
            // 
            // CostsCenters
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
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
        #endregion

        #endregion

        public CostsCenters()
            : base()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the wizard's StateData. The other ChangePricesWizard pages cast the same object,
        /// so this is how this page's choices reach them.
        /// </summary>
        public Data Data
        {
            get { return (Data)(Wizard.StateData); }
        }

        protected List<CostCenter> CostCenterList
        {
            get { return costCenterList; }
        }

        protected override void OnLoad(EventArgs e)
        {
            CostCenter c;
            base.OnLoad(e);

            // Выбрать данные по центрам затрат

            // Добавить фиктивный центр затрат
            c = new CostCenter(-1, "", "(не указан)", false);
            // The placeholder is added first, and listAvailable has no sorting set, so it appears
            // at the top of the available list.
            CostCenterList.Add(c);
            // The casts below need ID, Code and FileAs to be non-null in every row. A DBNull value
            // would throw an InvalidCastException.
            DataView dv = App.DataManager.ExecuteDataTable("adfCostCenterBrowse", 0).DefaultView;
            for (int i = 0; i < dv.Count; i++)
            {
                c = new CostCenter((int)dv[i]["ID"], (string)dv[i]["Code"], (string)dv[i]["FileAs"], false);
                CostCenterList.Add(c);
            }
            // Отобразить
            RefreshLists();
        }

        /// <summary>
        /// Data.CostCentersList receives this same list instance, not a copy, together with the XML
        /// produced from it.
        /// </summary>
        protected override void Apply()
        {
            base.Apply();
            // Вставить списки в хранилище данных
            Data.CostCentersID = ListToXMLConverter.GetCostsCenterXML(CostCenterList, true);
            Data.CostCentersList = CostCenterList;
        }

        /// <summary>
        /// listSelected is rebuilt from the Selected flags on every change, so its item count
        /// equals the number of selected cost centers.
        /// </summary>
        protected override bool ValidatePage()
        {
            // На странице должен быть как минимум 1 выбранный центр затрат
            if (listSelected.Items.Count > 0)
                return true;

            App.ShowMessage(Resources.WizardSelectItem);
            return false;
        }

        /// <summary>
        /// Both lists are rebuilt from scratch with new items on each call, so any highlighted rows
        /// are lost after each move. For example, with three entries of which only the second is
        /// selected, listSelected gets 1 item and listAvailable gets 2.
        /// </summary>
        protected void RefreshLists()
        {

            // Очистить списки
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            // Заполнить списки в соответствии с состоянием данных
            ListViewItem li;
            foreach (CostCenter c in costCenterList)
            {
                li = new ListViewItem(new string[] { c.Name });
                li.Tag = c;
                // Выбранный или доступный?
                if (c.Selected)
                {
                    listSelected.Items.Add(li);
                }
                else
                {
                    listAvailable.Items.Add(li);
                }
            }
            // Обновить интерфейс пользователя
            UpdateUI();
        }

        /// <summary>
        /// Add buttons need something available, and remove buttons need something selected. When
        /// every entry is selected, Add and Add All are disabled.
        /// </summary>
        protected void UpdateUI()
        {
            this.buttonAdd.Enabled = listAvailable.Items.Count > 0;
            this.buttonAddAll.Enabled = listAvailable.Items.Count > 0;
            this.buttonRemove.Enabled = listSelected.Items.Count > 0;
            this.buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
        }

        #region Event Handling

        /// <summary>
        /// Selects every entry, including the placeholder.
        /// </summary>
        private void buttonAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CostCenter c in CostCenterList)
                    c.Selected = true;

                RefreshLists();
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown. Any other exception is shown to the user and
                // the page stays open.
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Highlighted indices are mapped to CostCenter objects through their Tag, and all flags
        /// are set before RefreshLists. Rebuilding the lists first would discard the items those
        /// indices refer to.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Выделить выбранные записи доступного списка
                foreach (Int32 i in listAvailable.SelectedIndices)
                {
                    (listAvailable.Items[i].Tag as CostCenter).Selected = true;
                }
                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Works like buttonAdd_Click, but on listSelected, and clears the flags.
        /// </summary>
        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Выполнить снятие выбора в выбранном списке
                foreach (Int32 i in listSelected.SelectedIndices)
                {
                    (listSelected.Items[i].Tag as CostCenter).Selected = false;
                }
                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (CostCenter c in costCenterList)
                    c.Selected = false;

                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Acts only when the last mouse-down was the left button and the hit test at the cursor
        /// finds an item. It then reuses buttonAdd_Click, which moves every highlighted item, not
        /// just the one double-clicked.
        /// </summary>
        private void listAvailable_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (this.button == MouseButtons.Left)
                {
                    Point cp = listAvailable.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo hit = listAvailable.HitTest(cp);
                    if (hit.Item != null)
                    {
                        buttonAdd_Click(buttonAdd, e);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }

        }

        /// <summary>
        /// Mirrors listAvailable_DoubleClick and delegates to buttonRemove_Click.
        /// </summary>
        private void listSelected_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (this.button == MouseButtons.Left)
                {
                    Point cp = listSelected.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo hit = listSelected.HitTest(cp);
                    if (hit.Item != null)
                    {
                        buttonRemove_Click(buttonRemove, e);
                    }
                }
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Wired to both lists in InitializeComponent. MouseDown fires before DoubleClick, so the
        /// recorded button is current when the double-click handlers check it.
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            this.button = e.Button;
        }

        #endregion
    }

}
