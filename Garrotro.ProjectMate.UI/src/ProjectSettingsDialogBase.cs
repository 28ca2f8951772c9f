/*
 * Provides a two-list picker dialog in which each project sits in either the available list or the
 * selected list, according to its Selected flag. A subclass fills ProjectList and then calls
 * RefreshLists, which rebuilds both views from that list; the add and remove buttons and
 * double-clicks only flip Selected on the shared Project objects and rebuild again. Each
 * ListViewItem carries its Project in Tag, so a change made through an item reaches the same
 * object in ProjectList. GetXmlData turns the current selection into XML for saving. OnUpdateUI
 * enables each of the four move buttons only when it has something to act on.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using Garrotro.Adf.UI.BasicControl;
using System.Drawing;

namespace Garrotro.ProjectMate.UI {
    public class ProjectSettingsDialogBase : DialogBase {
        /// <summary>
        /// Holds the last mouse button pressed on either list, as set by OnListViewMouseDown; the
        /// double-click handlers act only when it is the left button.
        /// </summary>
        private MouseButtons button;
        private IContainer components;
        private ButtonEx buttonAddAll;
        private ButtonEx buttonAdd;
        private ButtonEx buttonRemoveAll;
        private ButtonEx buttonRemove;
        private ColumnHeader columnHeaderCode;
        private ColumnHeader columnHeaderFileAs;
        private ColumnHeader columnHeaderCodeSelected;
        private ColumnHeader columnHeaderFileAsSelected;
        protected Label label1;
        protected Label label2;
        protected ListView listSelected;
        protected ListView listAvailable;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel2;
        /// <summary>
        /// Holds every project; the list views are only a rebuilt picture of it, and this list is
        /// the state that GetXmlData reads.
        /// </summary>
        private List<Project> projectList = new List<Project>();

        public ProjectSettingsDialogBase() {
            InitializeComponent();
        }

        protected List<Project> ProjectList {
            get { return projectList; }
        }

        protected void RefreshLists() {
            // Both lists are cleared and refilled in ProjectList order, so any item selection in
            // the views is lost on each call.
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            foreach (Project project in projectList) {
                ListViewItem item = new ListViewItem(new string[] { project.Code, project.Name });
                item.Tag = project;
                if (project.Selected) {
                    listSelected.Items.Add(item);
                } else {
                    listAvailable.Items.Add(item);
                }
            }
        }

        protected override void OnUpdateUI(EventArgs e) {
            buttonAdd.Enabled = listAvailable.SelectedIndices.Count > 0;
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;
            buttonRemove.Enabled = listSelected.SelectedIndices.Count > 0;
            buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
            base.OnUpdateUI(e);
        }

        protected string GetXmlData() {
            StringBuilder stringBuilder = new StringBuilder();
            // The using block disposes the writer, which flushes it, before the builder is read.
            // With IDs 3 and 7 selected the result is an XML declaration followed by
            // <Projects><ID>3</ID><ID>7</ID></Projects>; with none selected it is an empty
            // Projects element.
            using (XmlWriter xmlWriter = XmlWriter.Create(stringBuilder)) {
                xmlWriter.WriteStartDocument();
                xmlWriter.WriteStartElement("Projects");
                foreach (Project project in ProjectList) {
                    if (project.Selected) {
                        xmlWriter.WriteElementString("ID", XmlConvert.ToString(project.ID));
                    }
                }
                xmlWriter.WriteEndElement();
            }
            return stringBuilder.ToString();
        }

        private void buttonAddAll_Click(object sender, EventArgs e) {
            try {
                foreach (Project project in projectList) {
                    project.Selected = true;
                }
                RefreshLists();
            }
            catch (Exception ex) {
                // Critical exceptions are rethrown; any other exception is reported through
                // App.ShowError and not rethrown.
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e) {
            try {
                // Flags are changed first and the lists are rebuilt once after the loop, so the
                // selected indices still point at the same items while the loop runs.
                foreach (int item in listAvailable.SelectedIndices) {
                    Project project = (Project)listAvailable.Items[item].Tag;
                    project.Selected = true;
                }
                RefreshLists();
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e) {
            try {
                foreach (int item in listSelected.SelectedIndices) {
                    Project project = (Project)listSelected.Items[item].Tag;
                    project.Selected = false;
                }
                RefreshLists();
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void buttonRemoveAll_Click(object sender, EventArgs e) {
            try {
                foreach (Project project in projectList) {
                    project.Selected = false;
                }
                RefreshLists();
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void listAvailable_DoubleClick(object sender, EventArgs e) {
            try {
                // Acts only for a left-button double-click that lands on an item, so a
                // double-click on empty space moves nothing; it then moves every selected item,
                // not only the one clicked.
                if (button == MouseButtons.Left) {
                    Point clientPoint = listAvailable.PointToClient(MousePosition);
                    ListViewHitTestInfo info = listAvailable.HitTest(clientPoint);
                    if (info.Item != null) {
                        buttonAdd_Click(buttonAdd, e);
                    }
                }
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        /// <summary>
        /// Works like the available-list handler, but sends the selected items back through
        /// buttonRemove_Click.
        /// </summary>
        private void listSelected_DoubleClick(object sender, EventArgs e) {
            try {
                if (button == MouseButtons.Left) {
                    Point clientPoint = listSelected.PointToClient(MousePosition);
                    ListViewHitTestInfo info = listSelected.HitTest(clientPoint);
                    if (info.Item != null) {
                        buttonRemove_Click(buttonRemove, e);
                    }
                }
            }
            catch (Exception ex) {
                if (Common.IsCriticalException(ex)) {
                    throw;
                }
                App.ShowError(ex);
            }
        }

        private void OnListViewMouseDown(object sender, MouseEventArgs e) {
            // Records which button started the click, since the DoubleClick event carries no mouse
            // details.
            button = e.Button;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSettingsDialogBase));
            this.buttonAddAll = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonRemoveAll = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonRemove = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.listSelected = new System.Windows.Forms.ListView();
            this.columnHeaderCodeSelected = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileAsSelected = new System.Windows.Forms.ColumnHeader();
            this.listAvailable = new System.Windows.Forms.ListView();
            this.columnHeaderCode = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderFileAs = new System.Windows.Forms.ColumnHeader();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.SuspendLayout();
            resources.ApplyResources(this.buttonOK, "buttonOK");
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            resources.ApplyResources(this.buttonAddAll, "buttonAddAll");
            this.buttonAddAll.Name = "buttonAddAll";
            this.buttonAddAll.Click += new System.EventHandler(this.buttonAddAll_Click);
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            resources.ApplyResources(this.buttonRemoveAll, "buttonRemoveAll");
            this.buttonRemoveAll.Name = "buttonRemoveAll";
            this.buttonRemoveAll.Click += new System.EventHandler(this.buttonRemoveAll_Click);
            resources.ApplyResources(this.buttonRemove, "buttonRemove");
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            resources.ApplyResources(this.label1, "label1");
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Name = "label1";
            resources.ApplyResources(this.label2, "label2");
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Name = "label2";
            this.listSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCodeSelected,
            this.columnHeaderFileAsSelected});
            resources.ApplyResources(this.listSelected, "listSelected");
            this.listSelected.FullRowSelect = true;
            this.listSelected.HideSelection = false;
            this.listSelected.Name = "listSelected";
            this.listSelected.UseCompatibleStateImageBehavior = false;
            this.listSelected.View = System.Windows.Forms.View.Details;
            this.listSelected.DoubleClick += new System.EventHandler(this.listSelected_DoubleClick);
            this.listSelected.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            resources.ApplyResources(this.columnHeaderCodeSelected, "columnHeaderCodeSelected");
            resources.ApplyResources(this.columnHeaderFileAsSelected, "columnHeaderFileAsSelected");
            this.listAvailable.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderCode,
            this.columnHeaderFileAs});
            resources.ApplyResources(this.listAvailable, "listAvailable");
            this.listAvailable.FullRowSelect = true;
            this.listAvailable.HideSelection = false;
            this.listAvailable.Name = "listAvailable";
            this.listAvailable.UseCompatibleStateImageBehavior = false;
            this.listAvailable.View = System.Windows.Forms.View.Details;
            this.listAvailable.DoubleClick += new System.EventHandler(this.listAvailable_DoubleClick);
            this.listAvailable.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnListViewMouseDown);
            resources.ApplyResources(this.columnHeaderCode, "columnHeaderCode");
            resources.ApplyResources(this.columnHeaderFileAs, "columnHeaderFileAs");
            this.tableLayoutPanel1.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel1, 2, 1);
            this.tableLayoutPanel1.Controls.Add(this.listAvailable, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.listSelected, 3, 1);
            this.tableLayoutPanel1.Controls.Add(this.label1, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.label2, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanel2, 3, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.buttonAddAll);
            this.flowLayoutPanel1.Controls.Add(this.buttonAdd);
            this.flowLayoutPanel1.Controls.Add(this.buttonRemove);
            this.flowLayoutPanel1.Controls.Add(this.buttonRemoveAll);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Controls.Add(this.buttonOK);
            this.flowLayoutPanel2.Controls.Add(this.buttonCancel);
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ProjectSettingsDialogBase";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Represents one project row. ID, code and name are fixed at construction, Selected is
        /// changed by the move buttons, and ToString returns the name.
        /// </summary>
        protected class Project {
            private int id;
            private string code;
            private string name;
            private bool selected;

            public Project(int id, string code, string name, bool selected) {
                this.id = id;
                this.code = code;
                this.name = name;
                this.selected = selected;
            }
            public int ID {
                get { return id; }
            }

            public string Code {
                get { return code; }
            }

            public string Name {
                get { return name; }
            }

            public bool Selected {
                get { return selected; }
                set { selected = value; }
            }

            public override string ToString() {
                return name;
            }
        }
    }
}
