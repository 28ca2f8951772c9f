/*
 * Lets the user choose which employees appear in the calendar by moving them between an available
 * list and a selected list. OnLoad reads the employee rows once into a master list of Employee
 * objects, each with a Selected flag. Every add or remove action only flips those flags and then
 * calls RefreshLists, which rebuilds both list views from the master list. Nothing is saved until
 * OK, when GetXmlData packs the selected IDs into XML for a single stored procedure call and the
 * cached employee data source is reset.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using System.Xml;
using System.Text;

namespace Garrotro.ProjectMate.UI
{
    public class CalendarEmployeeSettingsDialog : DialogBase
    {
        #region Employee

        /// <summary>
        /// Holds one loaded employee row. ID and Name are fixed at construction, and Selected is
        /// the only mutable state; it decides which list view shows the employee.
        /// </summary>
        protected class Employee
        {
            private int id;
            private string name;
            private bool selected;

            public Employee(int id, string name, bool selected)
            {
                this.id = id;
                this.name = name;
                this.selected = selected;
            }

            public int ID
            {
                get { return id; }
            }

            public string Name
            {
                get { return name; }
            }

            public bool Selected
            {
                get { return selected; }
                set { selected = value; }
            }

            public override string ToString()
            {
                return name;
            }
        }

        #endregion
        
        /// <summary>
        /// Master list in data-view order, which is sorted by name. Each list view item's Tag holds
        /// a reference to one of these same objects, so changing an item's tag changes the master
        /// entry.
        /// </summary>
        List<Employee> list = new List<Employee>();

        // mouse button used for DoubleClick processing
        private MouseButtons button;

        public CalendarEmployeeSettingsDialog()
        {
            InitializeComponent();
        }

        #region Overrides

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Read employees
            DataView view = App.ComboDataSources["CalendarEmployees"].GetDataView(String.Empty, "[Name]");

            // Create Employee list.
            for (int i = 0; i < view.Count; i++)
            {
                // The casts need non-null ID, Name and Selected columns; a DBNull in any of them
                // throws InvalidCastException and stops the load.
                Employee employee = new Employee((int) view[i]["ID"], (string) view[i]["Name"], (bool) view[i]["Selected"]);
                List.Add(employee);
            }

            // Show Employees
            RefreshLists();
        }

        /// <summary>
        /// Executes OK Button actions.
        /// </summary>
        protected override void OnOK()
        {
            // The procedure receives the whole set of selected IDs, not a list of changes, so an
            // empty selection sends an empty Employees element. Resetting the data source makes
            // later readers load the new Selected values instead of cached ones.
            App.DataManager.ExecuteNonQuery("pjm5CalendarEmployeeUpdate", GetXmlData());
            App.ComboDataSources["CalendarEmployees"].Reset();
        }

        #endregion

        #region Utility

        /// <summary>
        /// Gets the master list of items.
        /// </summary>
        protected List<Employee> List
        {
            get { return list; }
        }

        /// <summary>
        /// Refreshes controls.
        /// </summary>
        protected void RefreshLists()
        {
            // Clears both views and refills them from the master list, so they never need patching
            // item by item. Row highlighting in the views is lost on each rebuild.
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            ListViewItem item;

            foreach (Employee employee in list)
            {
                item = new ListViewItem(employee.Name);
                item.Tag = employee;
                if (employee.Selected)
                {
                    listSelected.Items.Add(item);
                }
                else
                {
                    listAvailable.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Updates controls.
        /// </summary>
        protected override void OnUpdateUI(EventArgs e)
        {
            // Add and Remove need a highlighted row, while Add All and Remove All need only a
            // non-empty list. For example, with three available employees and none highlighted,
            // only Add All is enabled on that side.
            buttonAdd.Enabled = listAvailable.SelectedIndices.Count > 0;
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;

            buttonRemove.Enabled = listSelected.SelectedIndices.Count > 0;
            buttonRemoveAll.Enabled = listSelected.Items.Count > 0;

            base.OnUpdateUI(e);
        }

        /// <summary>
        /// Gets the XML data of the dialog.
        /// </summary>
        /// <returns>XML data.</returns>
        protected string GetXmlData()
        {
            // Produces text like <Employees><ID>12</ID><ID>40</ID></Employees>, with one ID
            // element per selected employee in master-list order. XmlConvert formats the integers
            // independently of culture.
            StringBuilder strbuilder = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(strbuilder))
            {
                writer.WriteStartDocument();
                writer.WriteStartElement("Employees");

                foreach (Employee employee in List)
                {
                    if (employee.Selected)
                        writer.WriteElementString("ID", XmlConvert.ToString(employee.ID));
                }

                writer.WriteEndElement();
            }

            // Read only after the using block has disposed the writer, which flushes its buffered
            // output into the builder.
            return strbuilder.ToString();
        }

        #endregion

        #region event handlers

        private void buttonAddAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (Employee employee in list)
                {
                    employee.Selected = true;
                }
                RefreshLists();
            }
            catch (Exception exc)
            {
                // Exceptions that Common.IsCriticalException reports are rethrown; all others are
                // shown to the user and the dialog stays open.
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            try
            {
                // All flags are flipped before RefreshLists runs, because the rebuild clears the
                // items these indices refer to.
                foreach (int i in listAvailable.SelectedIndices)
                {
                    ((Employee) listAvailable.Items[i].Tag).Selected = true;
                }
                RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (int i in listSelected.SelectedIndices)
                {
                    ((Employee) listSelected.Items[i].Tag).Selected = false;
                }

                RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        private void buttonRemoveAll_Click(object sender, System.EventArgs e)
        {
            try
            {
                foreach (Employee employee in list)
                {
                    employee.Selected = false;
                }
                RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        private void listAvailable_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // DoubleClick does not say which button was used, so the button saved by the last
                // mouse-down decides. The hit test then ignores double-clicks on empty space below
                // the rows.
                if (button == MouseButtons.Left)
                {
                    System.Drawing.Point coordinates = listAvailable.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo info = listAvailable.HitTest(coordinates);
                    if (info.Item != null)
                    {
                        // Reuses the Add handler, which moves every highlighted row, including the
                        // row just clicked.
                        buttonAdd_Click(buttonAdd, e);
                    }
                }
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        private void listSelected_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (button == MouseButtons.Left)
                {
                    System.Drawing.Point coordinates = listSelected.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo info = listSelected.HitTest(coordinates);
                    if (info.Item != null)
                    {
                        buttonRemove_Click(buttonRemove, e);
                    }
                }
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc))
                    throw;
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// Both list views use this MouseDown handler, so the shared field holds the button of the
        /// latest press on either list.
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            button = e.Button;
        }

        #endregion

        #region dispose

        /// <summary>
        /// Releases the resources used by the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Release the component container.
            if (disposing && components != null)
            {
                components.Dispose();
            }

            // Release base class resources.
            base.Dispose(disposing);
        }

        #endregion

        #region Component designer generated code

        private System.ComponentModel.IContainer components;
        private ButtonEx buttonAddAll;
        private ButtonEx buttonAdd;
        private ButtonEx buttonRemoveAll;
        private ButtonEx buttonRemove;
        private ColumnHeader columnHeaderFileAs;
        private ColumnHeader columnHeaderFileAsSelected;
        protected Label label1;
        protected Label label2;
        protected ListView listSelected;
        protected ListView listAvailable;

        /// <summary>
        /// Designer layout; the inherited OK and Cancel buttons only get their resources here. Each
        /// SetChildIndex(…, 0) moves a control to the front, so the Cancel button, set last, ends
        /// up topmost.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof (CalendarEmployeeSettingsDialog));
            buttonAddAll = new ButtonEx();
            buttonAdd = new ButtonEx();
            buttonRemoveAll = new ButtonEx();
            buttonRemove = new ButtonEx();
            label1 = new System.Windows.Forms.Label();
            label2 = new System.Windows.Forms.Label();
            listSelected = new System.Windows.Forms.ListView();
            columnHeaderFileAsSelected = new System.Windows.Forms.ColumnHeader();
            listAvailable = new System.Windows.Forms.ListView();
            columnHeaderFileAs = new System.Windows.Forms.ColumnHeader();
            SuspendLayout();
            resources.ApplyResources(buttonOK, "buttonOK");
            resources.ApplyResources(buttonCancel, "buttonCancel");
            resources.ApplyResources(buttonAddAll, "buttonAddAll");
            buttonAddAll.Name = "buttonAddAll";
            buttonAddAll.UseVisualStyleBackColor = true;
            buttonAddAll.Click += new System.EventHandler(buttonAddAll_Click);
            resources.ApplyResources(buttonAdd, "buttonAdd");
            buttonAdd.Name = "buttonAdd";
            buttonAdd.UseVisualStyleBackColor = true;
            buttonAdd.Click += new System.EventHandler(buttonAdd_Click);
            resources.ApplyResources(buttonRemoveAll, "buttonRemoveAll");
            buttonRemoveAll.Name = "buttonRemoveAll";
            buttonRemoveAll.UseVisualStyleBackColor = true;
            buttonRemoveAll.Click += new System.EventHandler(buttonRemoveAll_Click);
            resources.ApplyResources(buttonRemove, "buttonRemove");
            buttonRemove.Name = "buttonRemove";
            buttonRemove.UseVisualStyleBackColor = true;
            buttonRemove.Click += new System.EventHandler(buttonRemove_Click);
            resources.ApplyResources(label1, "label1");
            label1.BackColor = System.Drawing.Color.Transparent;
            label1.Name = "label1";
            resources.ApplyResources(label2, "label2");
            label2.BackColor = System.Drawing.Color.Transparent;
            label2.Name = "label2";
            listSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {columnHeaderFileAsSelected});
            listSelected.FullRowSelect = true;
            listSelected.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listSelected.HideSelection = false;
            resources.ApplyResources(listSelected, "listSelected");
            listSelected.Name = "listSelected";
            listSelected.UseCompatibleStateImageBehavior = false;
            listSelected.View = System.Windows.Forms.View.Details;
            listSelected.DoubleClick += new System.EventHandler(listSelected_DoubleClick);
            listSelected.MouseDown += new System.Windows.Forms.MouseEventHandler(OnListViewMouseDown);
            resources.ApplyResources(columnHeaderFileAsSelected, "columnHeaderFileAsSelected");
            listAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {columnHeaderFileAs});
            listAvailable.FullRowSelect = true;
            listAvailable.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            listAvailable.HideSelection = false;
            resources.ApplyResources(listAvailable, "listAvailable");
            listAvailable.Name = "listAvailable";
            listAvailable.UseCompatibleStateImageBehavior = false;
            listAvailable.View = System.Windows.Forms.View.Details;
            listAvailable.DoubleClick += new System.EventHandler(listAvailable_DoubleClick);
            listAvailable.MouseDown += new System.Windows.Forms.MouseEventHandler(OnListViewMouseDown);
            resources.ApplyResources(columnHeaderFileAs, "columnHeaderFileAs");
            resources.ApplyResources(this, "$this");
            Controls.Add(label2);
            Controls.Add(label1);
            Controls.Add(buttonRemoveAll);
            Controls.Add(buttonRemove);
            Controls.Add(buttonAdd);
            Controls.Add(buttonAddAll);
            Controls.Add(listSelected);
            Controls.Add(listAvailable);
            Name = "CalendarEmployeeSettingsDialog";
            Controls.SetChildIndex(listAvailable, 0);
            Controls.SetChildIndex(listSelected, 0);
            Controls.SetChildIndex(buttonAddAll, 0);
            Controls.SetChildIndex(buttonAdd, 0);
            Controls.SetChildIndex(buttonRemove, 0);
            Controls.SetChildIndex(buttonRemoveAll, 0);
            Controls.SetChildIndex(label1, 0);
            Controls.SetChildIndex(label2, 0);
            Controls.SetChildIndex(buttonOK, 0);
            Controls.SetChildIndex(buttonCancel, 0);
            ResumeLayout(false);
            PerformLayout();
        }
        #endregion
    }
}
