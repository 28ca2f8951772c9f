/*
 * Shows a wizard page where expense codes loaded from the pjm5ExpenseCodeBrowse query are moved
 * between an available list and a selected list, and each selected code gets a billable checkbox.
 * All state lives in the ExpenseCode objects in expensesList. Handlers change the Selected or
 * Billable flag on the object stored in a row's Tag, then call RefreshLists, which rebuilds both
 * ListViews from those flags. ValidatePage requires at least one selected code, and Apply hands
 * the same list object to the wizard's shared Data. Double-clicks reuse the add and remove
 * handlers, gated by the button saved in the MouseDown handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;


namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
	/// <summary>
	/// Expense code picker page. Works like the customer page, and the selected list also carries a
	/// Billable checkbox per code.
	/// </summary>
	public class ExpenseCodes : InteriorWizardPage
	{
        #region Variables

        // Work fields
		private MouseButtons button;

        // Working properies
        private List<ExpenseCode> expensesList = new List<ExpenseCode >();
        #endregion

        #region Constructors/Destructors

        public ExpenseCodes()
		{
			InitializeComponent();
		}

		#endregion

        #region Properties

        /// <summary>
        /// Casts the wizard's shared StateData on every access; a StateData of another type makes
        /// the cast throw.
        /// </summary>
        public Data Data
        {
            get { return ((Data)Wizard.StateData); }
        }

        /// <summary>
        /// Returns the live list, not a copy, so flag changes made after Apply are still seen
        /// through Data.ExpenseCodeList.
        /// </summary>
        public List<ExpenseCode> ExpensesList
        {
            get { return expensesList; }
        }

        #endregion

        #region Overrided methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // Reads ID, FileAs and Billable with direct casts, so a DBNull throws. Unlike the
            // customer page, no placeholder entry is added.
            DataView dataView = App.DataManager.ExecuteDataTable("pjm5ExpenseCodeBrowse",1).DefaultView;
            // Each row becomes one ExpenseCode appended in query order; that order is what
            // listSelected shows, since only listAvailable sorts.
            for (Int32 i = 0; i < dataView.Count; i++)
            {
                ExpenseCode item = new ExpenseCode ((Int32)dataView[i]["ID"],
                    (String)dataView[i]["FileAs"], false, (Boolean)dataView[i]["Billable"], false);
                ExpensesList.Add(item);
            }

            // With an empty result both lists stay empty, all four buttons are disabled, and
            // ValidatePage can never pass.
            RefreshLists();
        }

        protected override void Apply()
        {
            base.Apply();

            // Only the list object is handed over; Selected and Billable are read from it later.
            // No XML is built here.
            this.Data.ExpenseCodeList = ExpensesList;
            this.Data.ShowExpenseCodesPage = true;
        }


        /// <summary>
        /// Blocks leaving the page until at least one code is in listSelected.
        /// </summary>
        protected override bool ValidatePage()
        {
            // This count matches the number of codes flagged Selected, because RefreshLists
            // rebuilds the list from those flags.
            if (listSelected.Items.Count > 0)
                return true;

            App.ShowMessage(Properties.Resources.WizardSelectItem);
            return false;
        }

        #endregion

        #region Support methods

        /// <summary>
        /// Rebuilds both lists from the Selected flags. Handlers only change flags and then call
        /// this.
        /// </summary>
        protected void RefreshLists()
        {
            // Both lists are rebuilt from scratch each time, so no ListViewItem survives a refresh
            // and row indices from before this call are no longer valid.
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            foreach (ExpenseCode item in ExpensesList)
            {
                ListViewItem listViewItem = new ListViewItem(new string[] { item.Name });
                listViewItem.Tag = item;
                // Only listSelected has CheckBoxes, so the Billable mark is visible and editable
                // only for selected codes.
                listViewItem.Checked = item.Billable;
                // Example: with three codes and only one flagged Selected, two rows go to
                // listAvailable and one to listSelected.
                if (item.Selected)
                    listSelected.Items.Add(listViewItem);
                else
                    listAvailable.Items.Add(listViewItem);
            }

            UpdateUI();
        }

        protected void UpdateUI()
        {
            // Add is enabled whenever rows exist, even if none is highlighted; clicking it then
            // only rebuilds the lists.
            buttonAdd.Enabled = listAvailable.Items.Count > 0;
            buttonAddAll.Enabled = listAvailable.Items.Count > 0;
            buttonRemove.Enabled = listSelected.Items.Count > 0;
            buttonRemoveAll.Enabled = listSelected.Items.Count > 0;
        }

		#endregion

        #region Event handlers

        private void buttonAddAll_Click(object sender, EventArgs e)
        {
            try
            {
				// Flags every code first, so the lists are rebuilt once rather than once per item.
				foreach ( ExpenseCode item in expensesList )
				{
					item.Selected = true;
				}
				RefreshLists();
            }
            catch (Exception exc)
            {
                // Critical exceptions propagate; any other is shown to the user and the page stays
                // as it was.
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
				// Indices are read before RefreshLists clears the items; Tag is the same
				// ExpenseCode held in expensesList.
				foreach ( int i in listAvailable.SelectedIndices )
				{
					((ExpenseCode)(listAvailable.Items[i].Tag)).Selected = true;
				}
				RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        private void buttonRemove_Click(object sender, EventArgs e)
        {
            try
            {
				// Mirrors buttonAdd_Click: clears Selected on the highlighted rows' ExpenseCode
				// objects, and the rebuild then moves them back to listAvailable.
				foreach ( int i in listSelected.SelectedIndices )
				{
					((ExpenseCode)(listSelected.Items[i].Tag)).Selected = false;
				}
				RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        private void buttonRemoveAll_Click(object sender, EventArgs e)
        {
            try
            {
				// Clears every flag; Billable values are left as they are.
				foreach ( ExpenseCode item in expensesList )
				{
					item.Selected = false;
				}
				RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        private void listAvailable_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The button comes from the last MouseDown. Only a left double-click on an item
                // moves the selected rows.
                if (button == MouseButtons.Left)
                {
                    // Control.MousePosition is in screen coordinates, so it is converted to list
                    // coordinates before the hit test; a double-click on empty space finds no item
                    // and does nothing.
                    System.Drawing.Point point = listAvailable.PointToClient(Control.MousePosition);
					ListViewHitTestInfo hitTest = listAvailable.HitTest(point);
					if ( hitTest.Item != null )
					{
						// Moves every highlighted row, not only the one under the cursor, because
						// buttonAdd_Click works from SelectedIndices.
						buttonAdd_Click(buttonAdd, e);
					}
                }
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        private void listSelected_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // Same guard as listAvailable_DoubleClick: only a left double-click on a row runs
                // the remove handler.
                if (button == MouseButtons.Left)
                {
                    System.Drawing.Point point = listSelected.PointToClient(Control.MousePosition);
                    ListViewHitTestInfo hitTest = listSelected.HitTest(point);
                    if (hitTest.Item != null)
                    {
                        buttonRemove_Click(buttonRemove, e);
                    }
                }
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        /// <summary>
        /// DoubleClick args have no button, so the last pressed one is kept here.
        /// </summary>
        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            // Both lists share this handler, so the field holds whichever button was pressed last
            // on either list.
            button = e.Button;
        }

        /// <summary>
        /// Writes the checkbox back to Billable. A code moved back to available keeps its last
        /// Billable value.
        /// </summary>
        private void listSelected_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            ((ExpenseCode)e.Item.Tag).Billable =  e.Item.Checked;
        }

        #endregion

		#region Component Designer generated code

		private System.ComponentModel.IContainer components;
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
		/// The designer container is disposed only on an explicit dispose; the base class then
		/// releases the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Besides layout from resources, this wires the events: both lists share the MouseDown
		/// handler, only listSelected has CheckBoxes and ItemChecked, and only listAvailable sorts
		/// ascending.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExpenseCodes));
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
			this.listSelected.CheckBoxes = true;
			this.listSelected.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderFileAsSelected});
            this.listSelected.FullRowSelect = true;
			this.listSelected.HideSelection = false;
			resources.ApplyResources(this.listSelected, "listSelected");
			this.listSelected.Name = "listSelected";
			this.listSelected.UseCompatibleStateImageBehavior = false;
			this.listSelected.View = System.Windows.Forms.View.Details;
			this.listSelected.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.listSelected_ItemChecked);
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
			// ExpenseCodes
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
			this.Name = "ExpenseCodes";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


    }
}
