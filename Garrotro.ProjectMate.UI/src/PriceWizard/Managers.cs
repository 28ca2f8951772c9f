/*
 * Lets the user move managers between an available list and a selected list, then hands the chosen
 * ones to the shared wizard state. Each manager lives once in managerList with a Selected flag.
 * The buttons and double-clicks only flip those flags through each list item's Tag and then call
 * RefreshLists. RefreshLists rebuilds both list views from the flags and updates the button
 * states. Apply converts the list to XML for later pages and also stores the list itself.
 */
using System;
using System.Collections.Generic;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;
using Garrotro.ProjectMate.UI;
using Garrotro.ProjectMate.UI.Properties;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public partial class Managers : InteriorWizardPage
    {

        /// <summary>
        /// The page's only record of choices: each Manager appears here once, and which list view
        /// shows it depends only on its Selected flag.
        /// </summary>
        private List<Manager> managerList = new List<Manager>();

        #region Constructor
        public Managers()
        {
            InitializeComponent();
        }
        #endregion

        #region Public Properties
        public Data Data
        {
            get
            {
                return (Data)Wizard.StateData;
            }
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Loads every manager through the stored procedure with no arguments; each starts
            // unselected, so a freshly loaded page shows all of them as available.
            DataView users = App.DataManager.ExecuteDataTable("adfProjectManagerEmployeeBrowse", new object[] { }).DefaultView;

            for (int i = 0; i < users.Count; i++)
            {
                Manager user = new Manager((int)users[i]["ID"], (string)users[i]["FileAs"], false);
                ManagerList.Add(user);
            }
            RefreshLists();
        }

        public List<Manager> ManagerList
        {
            get { return managerList; }
        }

        protected override void Apply()
        {
            base.Apply();
            // Data.ManagerList ends up referring to this same list object, so it shares the
            // Selected flags set on this page.
            Data.ManagersID = ListToXMLConverter.GetProjectManagersXML(ManagerList, true);
            Data.ManagerList = ManagerList;
        }

        protected override bool ValidatePage()
        {
            // Counting the selected list view equals counting managers whose flag is true, because
            // RefreshLists rebuilds it after every change.
            if(listSelected.Items.Count > 0)
            {
                return true;
            }
            else
            {
                App.ShowMessage(Resources.WizardSelectItem);
                return false;
            }
        }

        #region Protected Methods
        /// <summary>
        /// The method refreshes the managers lists
        /// </summary>
        protected void RefreshLists()
        {
            //clear the searched lists
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            //insert managers into lists
            foreach (Manager manager in ManagerList)
            {
                // The Tag keeps the Manager object so handlers can flip its flag straight from a
                // highlighted row without searching managerList.
                ListViewItem item = new ListViewItem(new string[] { manager.Name });
                item.Tag = manager;
                if (manager.Selected)
                    listSelected.Items.Add(item); //selected lists
                else
                    listAvailable.Items.Add(item); //searched lists
            }
            UpdateUI();
        }

        /// <summary>
        /// Updates the status of the UI.
        /// </summary>
        protected void UpdateUI()
        {
            // Buttons follow item counts, not the current row highlight: with 5 managers of which
            // 2 are selected, all four buttons are enabled; after Remove All, Remove and Remove
            // All turn off and ValidatePage refuses to continue.
            buttonAdd.Enabled = listAvailable.Items.Count > 0;
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;
            buttonRemove.Enabled = listSelected.Items.Count > 0;
            buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
        }
        #endregion


        #region Event Handlers

        private void buttonAddAll_Click(object sender, EventArgs e)
        {
            try
            {
                foreach (Manager manager in ManagerList)
                    manager.Selected = true;
                RefreshLists();
            }
            catch (Exception ex)
            {
                // Exceptions that Common.IsCriticalException flags are rethrown; all others are
                // shown to the user and the page stays open.
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedIndices point into Items of the sorted available list, so each index
                // reaches the highlighted row; flags are set first and the views rebuilt once
                // afterwards, because clearing them inside the loop would leave the remaining
                // indices pointing at nothing.
                foreach (int index in listAvailable.SelectedIndices)
                    ((Manager)listAvailable.Items[index].Tag).Selected = true;
                RefreshLists();
            }
            catch (Exception ex)
            {
                if (Common.IsCriticalException(ex))
                    throw;

                App.ShowError(ex);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
                // Same pattern as adding, clearing flags on the highlighted rows of the selected
                // list.
                foreach (int index in listSelected.SelectedIndices)
                    ((Manager)listSelected.Items[index].Tag).Selected = false;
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
                foreach (Manager manager in ManagerList)
                    manager.Selected = false;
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
        /// The method is called when the left mouse button double clicks on the elements of a list.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        private void listAvailable_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // button holds whichever mouse button last went down on either list, so a
                // right-button double-click does nothing.
                if (button == MouseButtons.Left)
                {

                    Point mousePosition = listAvailable.PointToClient(Control.MousePosition);
                    // The hit test at the cursor stops a double-click on empty space below the
                    // rows from moving anything; when it hits a row, the whole highlighted set
                    // moves, as with the Add button.
                    ListViewHitTestInfo testInfo = listAvailable.HitTest(mousePosition);
                    if (testInfo.Item != null)
                        buttonAdd_Click(buttonAdd, e);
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
        /// The method is called when the left mouse button double clicks on the elements of a listView.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        private void listSelected_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                if (button == MouseButtons.Left)
                {

                    Point mousePosition = listSelected.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo testInfo = listSelected.HitTest(mousePosition);
                    // Same check as for the available list, delegating to the Remove handler
                    // instead.
                    if (testInfo.Item != null)
                        buttonRemove_Click(buttonRemove, e);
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
        /// The method is called when the left mouse button is pressed an elements of a list.
        /// </summary>
        /// <param name="sender">The sender of the event.</param>
        /// <param name="e">A <see cref="System.EventArgs"/> that contains the event data.</param>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            // Shared by both list views; DoubleClick carries no button information, so this field
            // is how the double-click handlers learn which button was used.
            button = e.Button;
        }

        #endregion
    }

}
