/*
 * Wizard page where the user moves customers between an available list and a selected list. OnLoad
 * fills customerList with an entry with ID -1 and then the rows of the "adfCustomerBrowse" query.
 * Each Customer's Selected flag decides which list shows it. Every button and double-click handler
 * only flips these flags and then calls RefreshLists, which rebuilds both lists and calls
 * UpdateUI. ValidatePage blocks moving on while the selected list is empty. Apply then copies the
 * whole list, and an XML form of it, into the wizard's shared Data.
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
	public class Customers : InteriorWizardPage
	{
        #region Variables

        // Work fields
		private MouseButtons button;

        // Working properies
        private List<Customer> customerList = new List<Customer>();
        #endregion

        #region Constructors/Destructors

        public Customers()
		{
			InitializeComponent();
		}

		#endregion

        #region Properties

        /// <summary>
        /// Casts the wizard's shared state object, so values written here are seen by other pages
        /// that cast Wizard.StateData the same way, such as Filters.
        /// </summary>
        public Data Data
        {
            get { return ((Data)Wizard.StateData); }
        }

        #endregion

        #region Overrided methods

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            // The entry with ID -1 goes in first, ahead of every database row, so it is offered
            // even when the query returns nothing.
            Customer customer = new Customer(-1, "(не указан)", "(не указан)", false);
            CustomerList.Add(customer);
            DataView dataView = App.DataManager.ExecuteDataTable("adfCustomerBrowse", "AllWithOwn").DefaultView;
            for (Int32 i = 0; i < dataView.Count; i++)
            {
                // The direct casts throw if ID is not an Int32, or if FileAs or LegalName is
                // DBNull.
                Customer item = new Customer((Int32)dataView[i]["ID"],
                    (String)dataView[i]["FileAs"],
                    (String)dataView[i]["LegalName"], false);
                CustomerList.Add(item);
            }

            // All loaded customers start unselected, so they all appear in listAvailable.
            RefreshLists();
        }

        protected List<Customer> CustomerList
        {
            get { return customerList; }
        }

        protected override void Apply()
        {
            base.Apply();

            // The full list is passed with the flag true, selected and unselected alike, and the
            // list itself is stored next to the XML.
            this.Data.CustomersID = ListToXMLConverter.GetCustomerXML(this.CustomerList, true);
            this.Data.CustomerList = CustomerList;
        }


        protected override bool ValidatePage()
        {
            // Checks the visible list rather than the flags; the two agree because every flag
            // change is followed by RefreshLists.
            if (listSelected.Items.Count > 0)
                return true;

            App.ShowMessage(Properties.Resources.WizardSelectItem);
            return false;
        }

        #endregion

        #region Support methods

        /// <summary>
        /// Clears and repopulates both views from customerList. Tag keeps the Customer so handlers
        /// can map a row back to its object. listAvailable sorts ascending, so its row order can
        /// differ from customerList.
        /// </summary>
        protected void RefreshLists()
        {
            listAvailable.Items.Clear();
            listSelected.Items.Clear();

            foreach (Customer item in customerList)
            {
                ListViewItem listViewItem = new ListViewItem(new string[] { item.FileAs });
                listViewItem.Tag = item;
                if (item.Selected)
                    listSelected.Items.Add(listViewItem);
                else
                    listAvailable.Items.Add(listViewItem);
            }

            UpdateUI();
        }

        protected void UpdateUI()
        {
            // Each button is enabled only when its source list has rows, e.g. with nothing
            // selected both remove buttons are off.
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
				foreach ( Customer item in customerList )
				{
					item.Selected = true;
				}
				RefreshLists();
            }
            catch (Exception exc)
            {
                if (Common.IsCriticalException(exc)) throw;
                App.ShowError(exc);
            }
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            try
            {
				// All flags are set before the single RefreshLists call, because rebuilding inside
				// the loop would invalidate the indices being read.
				foreach ( int i in listAvailable.SelectedIndices )
				{
					((Customer)(listAvailable.Items[i].Tag)).Selected = true;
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
				foreach ( int i in listSelected.SelectedIndices )
				{
					((Customer)(listSelected.Items[i].Tag)).Selected = false;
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
				foreach ( Customer item in customerList )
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
                // button holds the mouse button from the last MouseDown, so a right-button
                // double-click does nothing.
                if (button == MouseButtons.Left)
                {
                    System.Drawing.Point point = listAvailable.PointToClient(Control.MousePosition);
					ListViewHitTestInfo hitTest = listAvailable.HitTest(point);
					// The hit test ignores double-clicks on empty space; on a row, the first click
					// has already selected it, so buttonAdd_Click moves it.
					if ( hitTest.Item != null )
					{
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

        private void OnListViewMouseDown(object sender, MouseEventArgs e)
        {
            // Shared by both list views; it is read only by the double-click handlers.
            button = e.Button;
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

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Customers));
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
			// Customers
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
			this.Name = "Customers";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion


    }
}
