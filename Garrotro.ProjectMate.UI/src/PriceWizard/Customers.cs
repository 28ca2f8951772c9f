/*
 * Lets the user pick customers by moving them between an available list and a selected list, then
 * passes the choice to the wizard's shared Data. OnLoad fills customerList with an entry with ID
 * -1 followed by the rows of adfCustomerBrowse called with "All". RefreshLists then sorts them
 * into the two views by each entry's Selected flag. Buttons and double-clicks flip those flags and
 * rebuild both views. ValidatePage demands at least one selected customer before Apply stores an
 * XML form and the list in Data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;

namespace Garrotro.ProjectMate.UI.PriceWizard
{
	public class Customers : InteriorWizardPage
	{
        /// <summary>
        /// Last mouse button pressed on either list view; the double-click handlers act only when
        /// it is the left button.
        /// </summary>
        private MouseButtons button;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components=null;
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
		/// Every customer on the page; the ListViewItem Tags refer to these objects, so flag
		/// changes made through a Tag land here.
		/// </summary>
		private System.Collections.Generic.List<Customer> customerList = new System.Collections.Generic.List<Customer>();


		public Customers()
		{
			// This call is required by the Windows Forms Designer.
			InitializeComponent();

		}

	    public Data Data
	    {
	        get { return (Data) Wizard.StateData; }
	    }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);

            // Both text fields of this entry hold the same text, and since listAvailable sorts
            // ascending, its place in that view follows that text, not its place in the list.
            Customer cc = new Customer(-1, "(не указан)", "(не указан)", false);
            CustomerList.Add(cc);

		    // Each row needs an int ID and string FileAs and LegalName; the casts throw on other
		    // types, including DBNull.
		    System.Data.DataView dv = Adf.App.DataManager.ExecuteDataTable("adfCustomerBrowse", "All").DefaultView;
            for (int i = 0; i < dv.Count; i++)
            {
                cc = new Customer((int)dv[i]["ID"], (string)dv[i]["FileAs"], (string)dv[i]["LegalName"], false);
                CustomerList.Add(cc);
            }

			RefreshLists();
		}

        protected System.Collections.Generic.List<Customer> CustomerList
        {
            get { return customerList; }
        }

		protected override void Apply()
		{
			base.Apply();
			// Data receives the list object itself, so the Selected flags set here reach later
			// pages.
			Data.CustomersID = ListToXMLConverter.GetCustomerXML(CustomerList, true);
			Data.CustomerList = CustomerList;
		}

		protected override bool ValidatePage()
		{
			// With no selected customer, a message is shown and the page reports failure.
			if (listSelected.Items.Count > 0)
				return true;
			Adf.App.ShowMessage(Garrotro.ProjectMate.UI.Properties.Resources.WizardSelectItem);
			return false;
		}

		/// <summary>
		/// Rebuilds both views from customerList on every call, losing any highlighted rows; each
		/// item shows FileAs and keeps its Customer in Tag.
		/// </summary>
		protected void RefreshLists()
		{
			listAvailable.Items.Clear();
			listSelected.Items.Clear();
			foreach (Customer customer in customerList)
			{
				ListViewItem item = new ListViewItem(new string[] {customer.FileAs});
                item.Tag = customer;
				if (customer.Selected)
					listSelected.Items.Add(item);
				else
					listAvailable.Items.Add( item );
			}
			UpdateUI();
		}
	
		/// <summary>
		/// A button pair is enabled only while its source view has items, e.g. after Remove All,
		/// listSelected is empty, so Remove and Remove All are off.
		/// </summary>
		protected void UpdateUI()
		{
			buttonAdd.Enabled = (listAvailable.Items.Count > 0);
			buttonAddAll.Enabled = (listAvailable.Items.Count > 0);
			buttonRemove.Enabled = (listSelected.Items.Count > 0);
			buttonRemoveAll.Enabled = (listSelected.Items.Count > 0);
		}

		private void buttonAddAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach (Customer customer in customerList)
				{
					customer.Selected = true;
				}
				
				RefreshLists();
			}
			catch(Exception ex)
			{
				if(Adf.Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Flags are set for every selected index first, because RefreshLists clears the
				// views these indices refer to.
				foreach (int i in listAvailable.SelectedIndices)
				{
					((Customer) listAvailable.Items[i].Tag).Selected = true;
				}
				RefreshLists();
			}
			catch(Exception ex)
			{
				if(Adf.Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach (int i in listSelected.SelectedIndices)
				{
					((Customer) listSelected.Items[i].Tag).Selected = false;
				}
				RefreshLists();
			}
			catch(Exception ex)
			{
				if(Adf.Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		private void buttonRemoveAll_Click(object sender, System.EventArgs e)
		{
			try
			{
				foreach (Customer customer in customerList)
				{
					customer.Selected = false;
				}
				RefreshLists();
			}
			catch(Exception ex)
			{
				if(Adf.Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		private void listAvailable_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if (button == MouseButtons.Left)
				{
					System.Drawing.Point point = listAvailable.PointToClient(MousePosition);
					ListViewHitTestInfo info = listAvailable.HitTest(point);
					if (info.Item != null)
					{
						buttonAdd_Click(buttonAdd, e);
					}
				}
			}
			catch(Exception ex)
			{
				if(Adf.Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

		/// <summary>
		/// A left double-click on an item acts like the Remove button on the current selection;
		/// double-clicks on empty space are ignored.
		/// </summary>
		private void listSelected_DoubleClick(object sender, System.EventArgs e)
		{
			try
			{
				if (button == MouseButtons.Left)
				{
					System.Drawing.Point point = listSelected.PointToClient(MousePosition);
					ListViewHitTestInfo info = listSelected.HitTest(point);
					if (info.Item != null)
					{
						buttonRemove_Click(buttonRemove, e);
					}
				}
			}
			catch(Exception ex)
			{
				if(Adf.Common.IsCriticalException(ex)) throw;
				Adf.App.ShowError(ex);
			}
		}

	    private void OnListViewMouseDown(object sender, MouseEventArgs e)
	    {
	        button = e.Button;
	    }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager(typeof(Customers));
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.buttonRemoveAll = new Adf.UI.BasicControl.ButtonEx();
            this.buttonRemove = new Adf.UI.BasicControl.ButtonEx();
            this.buttonAdd = new Adf.UI.BasicControl.ButtonEx();
            this.buttonAddAll = new Adf.UI.BasicControl.ButtonEx();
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
