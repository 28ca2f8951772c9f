/*
 * Lets the user move project managers between an available list and a selected list on a wizard
 * page, then stores the choice in the shared wizard state. OnLoad reads the managers from the
 * "adfProjectManagerEmployeeBrowse" query into managerList, and each one starts unselected. Each
 * Manager's Selected flag is the source of truth: every button and double-click handler only
 * changes flags and then calls RefreshLists. RefreshLists rebuilds both ListViews from managerList
 * and then calls UpdateUI to enable the buttons. ValidatePage requires at least one selected
 * manager, and Apply writes the ID XML and the list to Data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class Managers : InteriorWizardPage
    {
        // Необходимо для разлиения действия - по нажатию или по 2 пробелу.
        private MouseButtons button;

        /// <summary>
        /// Stays null here because InitializeComponent creates no container, so Dispose skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected System.Windows.Forms.Label label2;
        protected System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemoveAll;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddAll;
        protected System.Windows.Forms.ListView listSelected;
        private System.Windows.Forms.ColumnHeader columnHeaderFileAsSelected;
        /// <summary>
        /// Sorted ascending by the designer settings, so its row order can differ from managerList
        /// order.
        /// </summary>
        protected System.Windows.Forms.ListView listAvailable;
        private System.Windows.Forms.ColumnHeader columnHeaderFileAs;


        public Managers()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Casts the wizard's shared state object, which the Projects page also reads, so both
        /// pages see the same Data instance.
        /// </summary>
        public Data Data { get { return (Data)Wizard.StateData; } }
        /// <summary>
        /// Each ListViewItem's Tag points to one of these Manager objects, so setting a flag
        /// through a Tag changes this list.
        /// </summary>
        private List<Manager> managerList = new List<Manager>();
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            DataView managerView = App.DataManager.ExecuteDataTable("adfProjectManagerEmployeeBrowse").DefaultView;

            for (int i = 0; i < managerView.Count; i++)
            {
                // Casts the columns directly, so a DBNull ID or FileAs throws an
                // InvalidCastException.
                Manager man = new Manager((Int32)managerView[i]["ID"], (String)managerView[i]["FileAs"], false);

                managerList.Add(man);
            }

            RefreshLists();
        }

        public List<Manager> ManagerList
        {
            get { return managerList; }
        }

        protected override bool ValidatePage()
        {
            // Only the count matters; nothing checks which managers were chosen.
            if (listSelected.Items.Count > 0) return true;


            App.ShowMessage(Garrotro.ProjectMate.UI.Properties.Resources.WizardSelectItem);
            return false;
        }


        protected override void Apply()
        {
            base.Apply();

            // Once ManagersID is set here, Projects.OnActivate no longer builds its own default
            // manager list and uses this selection instead.
            this.Data.ManagersID = ListToXMLConverter.GetProjectManagersXML(managerList, true);
            this.Data.ManagerList = this.ManagerList;

        }


        protected void RefreshLists()
        {
            // Both views are emptied and refilled from the flags, so any highlighted rows are lost
            // after every change.
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            foreach (Manager man in managerList)
            {
                ListViewItem li = new ListViewItem(new String[] { man.Name });
                li.Tag = man;

                if (man.Selected) listSelected.Items.Add(li);
                else listAvailable.Items.Add(li);
            }

            UpdateUI();
        }


        protected void UpdateUI()
        {
            // Buttons are enabled by item count, not by highlight; clicking Add with nothing
            // highlighted just rebuilds the lists unchanged.
            buttonAdd.Enabled = listAvailable.Items.Count > 0;
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;


            buttonRemove.Enabled = listSelected.Items.Count > 0;
            buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
        }
    
        /// <summary>
        /// Sets the flag on every manager, so the Selected list ends up holding all of them.
        /// </summary>
        private void buttonAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Manager man in managerList)
                {
                    man.Selected = true;
                }
                RefreshLists();
            }
            catch (Exception x)
            {
                // Critical exceptions propagate; any other exception is shown to the user and the
                // page stays usable.
                if (Garrotro.Adf.Common.IsCriticalException(x)) throw;

                App.ShowError(x);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // Only flags change inside the loop; items move in RefreshLists afterwards, so the
                // indices stay valid while iterating.
                foreach (Int32 i in listAvailable.SelectedIndices)
                {
                    ((Manager)listAvailable.Items[i].Tag).Selected = true;
                }
                RefreshLists();

            }
            catch (Exception x)
            {
                if (Garrotro.Adf.Common.IsCriticalException(x)) throw;

                App.ShowError(x);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Int32 i in listSelected.SelectedIndices)
                {
                    ((Manager)listSelected.Items[i].Tag).Selected = false;
                }
                RefreshLists();


            }
            catch (Exception x)
            {
                if (Garrotro.Adf.Common.IsCriticalException(x)) throw;

                App.ShowError(x);
            }
        }

        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Manager man in managerList)
                {
                    man.Selected = false;
                }
                RefreshLists();

            }
            catch (Exception x)
            {
                if (Garrotro.Adf.Common.IsCriticalException(x)) throw;

                App.ShowError(x);
            }
        }

        private void listAvailable_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // button holds the button from the last MouseDown, so a double-click made with the
                // right button is ignored.
                if (button == MouseButtons.Left)
                {
                    // Узнаем по 2 пробелу - нажали на item или на пробел.
                    Point p = listAvailable.PointToClient(Control.MousePosition);
                    // HitTest at the cursor tells a double-click on a row from one on the empty
                    // area below the rows.
                    ListViewHitTestInfo hit = listAvailable.HitTest(p);

                    // Нажали на item.
                    if (hit.Item != null)
                    {
                        // Reuses the Add handler, so every highlighted row moves, not only the one
                        // double-clicked.
                        buttonAdd_Click(buttonAdd, e);
                    }
                }
            }
            catch (Exception x)
            {
                if (Garrotro.Adf.Common.IsCriticalException(x)) throw;

                App.ShowError(x);
            }
        }

        // События по нажатию мыши.
        private void listSelected_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (button == MouseButtons.Left)
                {
                    // Узнаем по 2 пробелу - нажали на item или на пробел.
                    Point p = listSelected.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo hit = listSelected.HitTest(p);

                    // Нажали на item.
                    if (hit.Item != null)
                    {
                        buttonRemove_Click(buttonRemove, e);
                    }
                }
            }
            catch (Exception x)
            {
                if (Garrotro.Adf.Common.IsCriticalException(x)) throw;

                App.ShowError(x);
            }
        }

        /// <summary>
        /// Both list views use this MouseDown handler, and the DoubleClick handlers read the value
        /// it stores.
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            button = e.Button;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Also wires the Click, DoubleClick and MouseDown handlers; texts and layout come from the
        /// resource file.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Managers));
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
            this.listAvailable.Sorting = System.Windows.Forms.SortOrder.Ascending;
            this.listAvailable.UseCompatibleStateImageBehavior = false;
            this.listAvailable.View = System.Windows.Forms.View.Details;
            this.listAvailable.DoubleClick += new System.EventHandler(this.listAvailable_DoubleClick);
            this.listAvailable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            // 
            // columnHeaderFileAs
            // 
            resources.ApplyResources(this.columnHeaderFileAs, "columnHeaderFileAs");
            // 
            // Managers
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
            this.Name = "Managers";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
