using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Wizard;



namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    /// <summary>
    /// Summary description for ProjectTypes.
    /// </summary>
    public class ProjectTypes : InteriorWizardPage
    {
        /// <summary>
        /// The button used to open a window
        /// </summary>
        private MouseButtons button = MouseButtons.None;

        /// <summary>
        /// Container for the designer-created components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Standard label showing the instructions and explanation for the controls.
        /// </summary>
        protected System.Windows.Forms.Label label2;

        /// <summary>
        /// Standard label showing the word: available.
        /// </summary>
        protected System.Windows.Forms.Label label1;

        /// <summary>
        /// Standard button to remove all items from the Selected list.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemoveAll;

        /// <summary>
        /// Standard button to remove the selected item(s) from the Selected list.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonRemove;

        /// <summary>
        /// Standard button to add the selected item to the Selected list.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAdd;

        /// <summary>
        /// Standard button to add all the available items to the Selected list.
        /// </summary>
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonAddAll;

        /// <summary>
        /// Standard list to view the selected project types.
        /// </summary>
        protected System.Windows.Forms.ListView listSelected;

        /// <summary>
        /// Standard column for column needed by the file as list.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeaderFileAsSelected;

        /// <summary>
        /// Standard list to view all the available project types
        /// </summary>
        protected System.Windows.Forms.ListView listAvailable;

        /// <summary>
        /// Standard column for column needed by the file as list.
        /// </summary>
        private System.Windows.Forms.ColumnHeader columnHeaderFileAs;


        /// <summary>
        /// The project types list
        /// </summary>
        private List<ProjectType>  projectTypes = new List<ProjectType>();
        /// <summary>
        /// Class Constructor
        /// </summary>
        public ProjectTypes()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Property to access Wizard Data -- needed for code analysis
        /// </summary>
        public Data Data
        {
            // Every page of this wizard casts the same Wizard.StateData to Data, so all pages read
            // and write one shared object. Anything other than a Data instance there throws
            // InvalidCastException.
            get { return (Data)Wizard.StateData; }
        }

        /// <summary>
        /// Initilase controls
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );
          
                // Only rows with [State]=1 are loaded. Each type starts with Selected false, so
                // the Selected list is empty when the page first shows and ValidatePage blocks
                // Next until the user picks one.
                DataView dataView = Garrotro.Adf.App.ComboDataSources["ProjectType"].GetDataView("[State]=1", "");
                for (int i = 0; i < dataView.Count; i++)
                {
                    // ID and Name are cast straight from the row, so a DBNull in either column
                    // throws InvalidCastException here.
                    ProjectType projectType = new ProjectType((int)dataView[i]["ID"], (string)dataView[i]["Name"], false);
                    ProjectTypesList.Add(projectType);
                }

            // The list views are only filled from ProjectTypesList, so they stay empty until this
            // call.
            RefreshLists();
        }

        /// <summary>
        /// Gets the projectTypes list
        /// </summary>
        protected List<ProjectType> ProjectTypesList
        {
            get { return projectTypes; }
        }

        /// <summary>
        /// Apply the Changes
        /// </summary>
        protected override void Apply()
        {
            base.Apply();
            
            // Both forms are built from the whole list, unselected types included; the Selected
            // flag on each item is what marks the user's choice.
            Data.ProjectTypesID = ListToXMLConverter.GetProjectTypesXML(ProjectTypesList, true);
            Data.ProjectTypesList = ProjectTypesList;
        }

        /// <summary>
        /// Validate the page, make sure that at least one 
        /// project type is selected.
        /// </summary>
        protected override bool ValidatePage()
        {

            // make sure that an item is in the selected list.
            if (listSelected.Items.Count > 0)
            {
                // RefreshLists puts exactly the types with Selected set into listSelected, so this
                // count equals the number of chosen types.
                return true;
            }
            else
            {
                App.ShowMessage(Properties.Resources.WizardSelectItem);
                return false;
            }
        }

        /// <summary>
        /// Refresh the list views so they know about the data.
        /// </summary>
        protected void RefreshLists()
        {
            // The views are rebuilt from scratch instead of moving items, so the Selected flag on
            // each ProjectType is the only state that counts. Any highlight the user had is lost
            // after each refresh.
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            foreach (ProjectType projectType in projectTypes)
            {
                ListViewItem listViewItem = new ListViewItem(new string[] { projectType.Name });

                // The Tag carries the ProjectType so the handlers can flip Selected straight from
                // a list item.
                listViewItem.Tag = projectType;

                if (projectType.Selected)
                {
                    listSelected.Items.Add(listViewItem);
                }
                else
                {
                    // listAvailable sorts ascending, while listSelected has no sorting and keeps
                    // the order of ProjectTypesList.
                    listAvailable.Items.Add(listViewItem);
                }
            }

            UpdateUI();
        }

        /// <summary>
        /// Update the user interface, by enabling/disabling controls etc
        /// </summary>
        protected void UpdateUI()
        {
            // Add is enabled whenever anything is available, even with nothing highlighted. A
            // click then changes no flags and only refreshes.
            buttonAdd.Enabled = listAvailable.Items.Count > 0;
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;
            buttonRemove.Enabled = listSelected.Items.Count > 0;
             buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
        }
        /// <summary>
        /// Event handler for the add all button click event
        /// </summary>
        private void buttonAddAll_Click(object sender, System.EventArgs e)
        {
            #region try/catch
            try
            {
            #endregion

            foreach (ProjectType projectType in projectTypes)
            {
                projectType.Selected = true;
            }

            RefreshLists();

            #region try/catch
            }
            catch (Exception ex)
            {
                // Critical exceptions are rethrown; any other error is shown to the user and the
                // page stays open.
                if (Garrotro.Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);}
            #endregion
        }

        /// <summary>
        /// Event handler for the add button click event
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            #region try/catch
            try
            {
            #endregion

            // SelectedIndices must be read before RefreshLists clears the items; calling the
            // refresh first would leave nothing to move.
            foreach (int index in listAvailable.SelectedIndices)
            {
                ((ProjectType)listAvailable.Items[index].Tag).Selected = true;
            }

            RefreshLists();

            #region try/catch
            }
            catch (Exception ex) 
            { 
                if (Garrotro.Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            #endregion
        }

        /// <summary>
        /// Event handler for the remove button click event
        /// </summary>
        private void buttonRemove_Click(object sender, System.EventArgs e)
        {
            #region try/catch
            try
            {
            #endregion

            foreach (int index in listSelected.SelectedIndices)
            {
                ((ProjectType)listSelected.Items[index].Tag).Selected = false;
            }

            RefreshLists();

            #region try/catch
            }
            catch (Exception ex) 
            {
                if (Garrotro.Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            #endregion
        }

        /// <summary>
        /// Event handler for the remove all button click event
        /// </summary>
        private void buttonRemoveAll_Click(object sender, System.EventArgs e)
        {
            #region try/catch
            try
            {
            #endregion

            foreach (ProjectType projectType in projectTypes)
            {
                projectType.Selected = false;
            }

            RefreshLists();

            #region try/catch
            }
            catch (Exception ex) 
            { 
                if (Garrotro.Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            #endregion
        }

        /// <summary>
        /// Event handler for the Double Click event on the available type list.
        /// </summary>
        private void listAvailable_DoubleClick(object sender, System.EventArgs e)
        {
            #region try/catch
            try
            {
            #endregion

            // DoubleClick's EventArgs carry no mouse button, so the button recorded on the last
            // MouseDown decides; only a left double-click acts.
            if (button == MouseButtons.Left)
            {
                // The hit test at the current mouse position ignores double-clicks on empty space
                // below the last item.
                Point point = listAvailable.PointToClient(Control.MousePosition);
                ListViewHitTestInfo hit = listAvailable.HitTest(point);
                if (hit.Item != null)
                {
                    // Reusing the Add handler moves every highlighted item, not just the one
                    // double-clicked.
                    buttonAdd_Click(buttonAdd, e);
                }
            }

            #region try/catch
            }
            catch (Exception ex) 
            { 
                if (Garrotro.Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            #endregion
        }

        /// <summary>
        /// Event handler for the Double Click event on the selected type list.
        /// </summary>
        private void listSelected_DoubleClick(object sender, System.EventArgs e)
        {
            #region try/catch
            try
            {
            #endregion

            if (button == MouseButtons.Left)
            {
                Point point = listSelected.PointToClient(Control.MousePosition);
                ListViewHitTestInfo hit = listSelected.HitTest(point);
                if (hit.Item != null)
                {
                    // Like the Add path, this moves every highlighted item back to Available.
                    buttonRemove_Click(buttonRemove, e);
                }
            }

            #region try/catch
            }
            catch (Exception ex) 
            { 
                if (Garrotro.Adf.Common.IsCriticalException(ex))
                    throw;
                App.ShowError(ex);
            }
            #endregion
        }

        /// <summary>
        /// Event handler for the mouse down event on the list views.
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            // Both list views share this handler, so the field holds whichever button went down
            // last on either list.
            this.button = e.Button;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectTypes));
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
            // ProjectTypes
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
            this.Name = "ProjectTypes";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
