/*
 * A wizard page where the user picks a customer company, a responsible person and a finance
 * manager, each through a contact selector dialog, with each choice shown in its own list box. On
 * activation it blanks the list text and reloads a record for each ID already stored in the
 * wizard's shared state data. On deactivation, unless the user moves back, it resets those state
 * fields and then copies the ID and FileAs of each list's first item into them. The two person
 * selectors are filtered by the first customer item's ID. Control sizes are adjusted once at
 * construction and again at each activation.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.UI.Dialogs;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI.TemplateWizard {
	public class CustomerPage : InteriorWizardPage {

		#region Control Decalarations

		/// <summary>
		/// Only Items[0] of this list is read, both when saving to the state data and when
		/// filtering the person selectors.
		/// </summary>
		protected TextListBox listCustomerID;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCustomer;
		protected TextListBox listResponsiblePerson;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonResponsiblePerson;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCustomerFinanceManager;
		private Separator separator1;
		private SystemIcon systemIcon1;
		private System.Windows.Forms.Label label2;
		protected TextListBox listFinanceManager;
		private Garrotro.Adf.UI.GridLayoutManager gridLayoutManager1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition1;
		private Garrotro.Adf.UI.ColumnDefinition columnDefinition2;
		private Garrotro.Adf.UI.RowDefinition rowCustomer;
		private Garrotro.Adf.UI.RowDefinition rowEmpty;
		private Garrotro.Adf.UI.RowDefinition rowSeparator;
		private Garrotro.Adf.UI.RowDefinition rowResponsivePerson;
		private Garrotro.Adf.UI.RowDefinition rowFinanceManager;
		private Garrotro.Adf.UI.RowDefinition rowInfo;
		private System.ComponentModel.IContainer components;

		#endregion

		#region Dispose implementation
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			// components holds gridLayoutManager1, which was created with this container, so
			// disposing it releases the layout manager too.
			if ( disposing ) {
				if ( components != null ) 
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
		    this.components = new System.ComponentModel.Container();
		    System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerPage));
		    this.listCustomerID = new Garrotro.Adf.UI.TextListBox();
		    this.buttonCustomer = new Garrotro.Adf.UI.BasicControl.ButtonEx();
		    this.listResponsiblePerson = new Garrotro.Adf.UI.TextListBox();
		    this.buttonResponsiblePerson = new Garrotro.Adf.UI.BasicControl.ButtonEx();
		    this.buttonCustomerFinanceManager = new Garrotro.Adf.UI.BasicControl.ButtonEx();
		    this.separator1 = new Garrotro.Adf.UI.Separator();
		    this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
		    this.label2 = new System.Windows.Forms.Label();
		    this.listFinanceManager = new Garrotro.Adf.UI.TextListBox();
		    this.gridLayoutManager1 = new Garrotro.Adf.UI.GridLayoutManager(this.components);
		    this.columnDefinition1 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.columnDefinition2 = new Garrotro.Adf.UI.ColumnDefinition();
		    this.rowCustomer = new Garrotro.Adf.UI.RowDefinition();
		    this.rowEmpty = new Garrotro.Adf.UI.RowDefinition();
		    this.rowSeparator = new Garrotro.Adf.UI.RowDefinition();
		    this.rowResponsivePerson = new Garrotro.Adf.UI.RowDefinition();
		    this.rowFinanceManager = new Garrotro.Adf.UI.RowDefinition();
		    this.rowInfo = new Garrotro.Adf.UI.RowDefinition();
		    ((System.ComponentModel.ISupportInitialize)(this.separator1)).BeginInit();
		    ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).BeginInit();
		    this.SuspendLayout();
		    // 
		    // listCustomerID
		    // 
		    resources.ApplyResources(this.listCustomerID, "listCustomerID");
		    this.listCustomerID.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Flat;
		    this.gridLayoutManager1.SetColumnKey(this.listCustomerID, "columnDefinition2");
		    this.listCustomerID.DefaultForeColor = System.Drawing.SystemColors.WindowText;
		    this.listCustomerID.Name = "listCustomerID";
		    this.gridLayoutManager1.SetRowKey(this.listCustomerID, "rowCustomer");
		    // 
		    // buttonCustomer
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.buttonCustomer, "columnDefinition1");
		    resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
		    this.buttonCustomer.Name = "buttonCustomer";
		    this.gridLayoutManager1.SetRowKey(this.buttonCustomer, "rowCustomer");
		    this.buttonCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.buttonCustomer.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
		    this.buttonCustomer.Click += new System.EventHandler(this.buttonCustomer_Click);
		    // 
		    // listResponsiblePerson
		    // 
		    resources.ApplyResources(this.listResponsiblePerson, "listResponsiblePerson");
		    this.listResponsiblePerson.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Flat;
		    this.gridLayoutManager1.SetColumnKey(this.listResponsiblePerson, "columnDefinition2");
		    this.listResponsiblePerson.DefaultForeColor = System.Drawing.SystemColors.WindowText;
		    this.listResponsiblePerson.Name = "listResponsiblePerson";
		    this.gridLayoutManager1.SetRowKey(this.listResponsiblePerson, "rowResponsivePerson");
		    // 
		    // buttonResponsiblePerson
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.buttonResponsiblePerson, "columnDefinition1");
		    resources.ApplyResources(this.buttonResponsiblePerson, "buttonResponsiblePerson");
		    this.buttonResponsiblePerson.Name = "buttonResponsiblePerson";
		    this.gridLayoutManager1.SetRowKey(this.buttonResponsiblePerson, "rowResponsivePerson");
		    this.buttonResponsiblePerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		    this.buttonResponsiblePerson.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
		    this.buttonResponsiblePerson.Click += new System.EventHandler(this.buttonResponsiblePerson_Click);
		    // 
		    // buttonCustomerFinanceManager
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.buttonCustomerFinanceManager, "columnDefinition1");
		    resources.ApplyResources(this.buttonCustomerFinanceManager, "buttonCustomerFinanceManager");
		    this.buttonCustomerFinanceManager.Name = "buttonCustomerFinanceManager";
		    this.gridLayoutManager1.SetRowKey(this.buttonCustomerFinanceManager, "rowFinanceManager");
		    this.buttonCustomerFinanceManager.TextHorizontalAlignment = Janus.Windows.EditControls.TextAlignment.Near;
		    this.buttonCustomerFinanceManager.Click += new System.EventHandler(this.buttonCustomerFinanceManager_Click);
		    // 
		    // separator1
		    // 
		    this.gridLayoutManager1.SetColumnKey(this.separator1, "columnDefinition1");
		    this.gridLayoutManager1.SetColumnSpan(this.separator1, 2);
		    resources.ApplyResources(this.separator1, "separator1");
		    this.separator1.Name = "separator1";
		    this.gridLayoutManager1.SetRowKey(this.separator1, "rowSeparator");
		    this.gridLayoutManager1.SetAlignment(this.separator1, System.Drawing.ContentAlignment.MiddleLeft);
		    // 
		    // systemIcon1
		    // 
		    this.gridLayoutManager1.SetAlignment(this.systemIcon1, System.Drawing.ContentAlignment.MiddleLeft);
		    this.gridLayoutManager1.SetColumnKey(this.systemIcon1, "columnDefinition1");
		    this.gridLayoutManager1.SetColumnSpan(this.systemIcon1, 2);
		    resources.ApplyResources(this.systemIcon1, "systemIcon1");
		    this.systemIcon1.Name = "systemIcon1";
		    this.gridLayoutManager1.SetRowKey(this.systemIcon1, "rowInfo");
		    // 
		    // label2
		    // 
		    resources.ApplyResources(this.label2, "label2");
		    this.label2.Name = "label2";
		    this.gridLayoutManager1.SetRowKey(this.label2, "rowInfo");
		    // 
		    // listFinanceManager
		    // 
		    resources.ApplyResources(this.listFinanceManager, "listFinanceManager");
		    this.listFinanceManager.GarrotroStyle = Garrotro.Adf.StyledControls.GarrotroStyler.Style.Flat;
		    this.gridLayoutManager1.SetColumnKey(this.listFinanceManager, "columnDefinition2");
		    this.listFinanceManager.DefaultForeColor = System.Drawing.SystemColors.WindowText;
		    this.listFinanceManager.Name = "listFinanceManager";
		    this.gridLayoutManager1.SetRowKey(this.listFinanceManager, "rowFinanceManager");
		    // 
		    // gridLayoutManager1
		    // 
		    this.gridLayoutManager1.ColumnDefinitions.AddRange(new Garrotro.Adf.UI.ColumnDefinition[] {
		            this.columnDefinition1,
		            this.columnDefinition2});
		    this.gridLayoutManager1.ContainerControl = this;
		    this.gridLayoutManager1.RowDefinitions.AddRange(new Garrotro.Adf.UI.RowDefinition[] {
		            this.rowCustomer,
		            this.rowEmpty,
		            this.rowSeparator,
		            this.rowResponsivePerson,
		            this.rowFinanceManager,
		            this.rowInfo});
		    // 
		    // columnDefinition1
		    // 
		    this.columnDefinition1.Key = "columnDefinition1";
		    // 
		    // columnDefinition2
		    // 
		    this.columnDefinition2.Key = "columnDefinition2";
		    // 
		    // rowCustomer
		    // 
		    this.rowCustomer.Key = "rowCustomer";
		    // 
		    // rowEmpty
		    // 
		    this.rowEmpty.Height = new Garrotro.Adf.UI.GridLength(15, Garrotro.Adf.UI.GridUnitType.Absolute);
		    this.rowEmpty.Key = "rowEmpty";
		    // 
		    // rowSeparator
		    // 
		    this.rowSeparator.Key = "rowSeparator";
		    // 
		    // rowResponsivePerson
		    // 
		    this.rowResponsivePerson.Key = "rowResponsivePerson";
		    // 
		    // rowFinanceManager
		    // 
		    this.rowFinanceManager.Key = "rowFinanceManager";
		    // 
		    // rowInfo
		    // 
		    this.rowInfo.Height = new Garrotro.Adf.UI.GridLength(0, Garrotro.Adf.UI.GridUnitType.Auto);
		    this.rowInfo.Key = "rowInfo";
		    // 
		    // CustomerPage
		    // 
		    resources.ApplyResources(this, "$this");
		    this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		    this.Controls.Add(this.listFinanceManager);
		    this.Controls.Add(this.systemIcon1);
		    this.Controls.Add(this.label2);
		    this.Controls.Add(this.separator1);
		    this.Controls.Add(this.buttonCustomerFinanceManager);
		    this.Controls.Add(this.listCustomerID);
		    this.Controls.Add(this.buttonCustomer);
		    this.Controls.Add(this.listResponsiblePerson);
		    this.Controls.Add(this.buttonResponsiblePerson);
		    this.Name = "CustomerPage";
		    ((System.ComponentModel.ISupportInitialize)(this.separator1)).EndInit();
		    ((System.ComponentModel.ISupportInitialize)(this.gridLayoutManager1)).EndInit();
		    this.ResumeLayout(false);
		    this.PerformLayout();

		}
		#endregion

		#region Constructor

		public CustomerPage() {
			InitializeComponent();
			// Runs after InitializeComponent so these sizes replace the ones applied from
			// resources.
			AdjustControls(false);
		}

		/// <summary>
		/// At 120 DPI, the constructor call (false) sets widths, and the activation call (true)
		/// sets heights, a wider separator and moves label2 15 pixels right of the icon's right
		/// edge. For example, an icon at X 10 with width 32 puts label2 at X 57. At any other DPI
		/// both calls set the same widths of 116 and 471.
		/// </summary>
		private void AdjustControls(bool onActivate) {
			if (Adf.SystemParameters.DpiX == 120)			
			{
			    if (!onActivate)
			    {
			        buttonCustomer.Width = 115;
			        buttonResponsiblePerson.Width = 115;
			        buttonCustomerFinanceManager.Width = 115;
			        separator1.Width = 473;
			        listCustomerID.Width = 514;
			        listFinanceManager.Width = 514;
			        listResponsiblePerson.Width = 514;
			    }
			    else
			    {
			        buttonCustomer.Height = 24;
			        buttonResponsiblePerson.Height = 24;
			        buttonCustomerFinanceManager.Height = 24;
			        separator1.Width = 589;
			        label2.Location = new Point(systemIcon1.Location.X + systemIcon1.Width + 15, label2.Location.Y);
			    }
			}
			else
			{
			    buttonCustomer.Width = 116;
				buttonResponsiblePerson.Width = 116;
				buttonCustomerFinanceManager.Width = 116;
				separator1.Width = 471;
			}
        }
		#endregion

		#region Properties
		
        /// <summary>
        /// A direct cast of the wizard's shared StateData, so it throws InvalidCastException if the
        /// wizard holds another type.
        /// </summary>
        public Data Data {
            get {
                return ((Data)base.Wizard.StateData);
            }
        }

		#endregion

		#region Methods

        protected override void OnActivate(ActionEventArgs e)
        {
            AdjustControls(true);

            listCustomerID.Text = string.Empty;
            listResponsiblePerson.Text = string.Empty;
            listFinanceManager.Text = string.Empty;

            // DBNull.Value marks an unset ID. Any other value is unboxed to int, so it must be a
            // boxed int, and the record is looked up under the "Adf.Company" type.
            if (Data.customerID  != DBNull.Value)
            {
                DocumentRecord record = App.DataManager.GetDocumentRecord("Adf.Company", (int)Data.customerID);
                listCustomerID.Items.Add(record);
            }

            if (Data.customerResponsiblePersonID != DBNull.Value)
            {
                DocumentRecord record = App.DataManager.GetDocumentRecord("Adf.Employee", (int)Data.customerResponsiblePersonID);
                listResponsiblePerson.Items.Add(record);
            }
            if (Data.customerFinanceManagerID != DBNull.Value)
            {
                DocumentRecord record = App.DataManager.GetDocumentRecord("Adf.Employee", (int)Data.customerFinanceManagerID);
                listFinanceManager.Items.Add(record);
            }
            // The base call comes after the lists are filled, so the page's contents are ready
            // before the base activation runs.
            base.OnActivate(e);
        }

		protected override void OnDeactivate(ActionEventArgs e) {
			// Moving back leaves the state data untouched, so choices made on this page are not
			// written when the user goes back.
			if (e.Action != WizardAction.Back) {
				// Everything is reset first, so a list with no items leaves DBNull.Value and an
				// empty name in the state data.
				Data.customerID = DBNull.Value;
				Data.customerResponsiblePersonID = DBNull.Value;
				Data.customerFinanceManagerID = DBNull.Value;
				Data.CustomerName = String.Empty;
				Data.customerResponsiblePersonName = String.Empty;
				Data.customerFinanceManagerName = String.Empty;

				// Only the first item is stored, even if the list holds more than one.
				if (listCustomerID.Items.Count > 0) {
					DocumentRecord record = (DocumentRecord)listCustomerID.Items[0];
					Data.customerID = record.ID;
					Data.CustomerName = record.FileAs;
				}

				if (listResponsiblePerson.Items.Count > 0)
				{
					DocumentRecord record = (DocumentRecord)listResponsiblePerson.Items[0];
					Data.customerResponsiblePersonID = record.ID;
					Data.customerResponsiblePersonName = record.FileAs;
				}

				if (listFinanceManager.Items.Count > 0)
				{
					DocumentRecord record = (DocumentRecord)listFinanceManager.Items[0];
					Data.customerFinanceManagerID = record.ID;
					Data.customerFinanceManagerName = record.FileAs;
				}
			}
			base.OnDeactivate (e);
		}

		#endregion

		private void buttonCustomer_Click(object sender, EventArgs e)
		{
			using (ContactSelectorDialog dialog = new ContactSelectorDialog()) {
				dialog.ContactType = ContactType.Company;
				dialog.Subset = ContactSubset.Internal;
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					DocumentRecord record = dialog.Selected;
					// The selected record is appended, so Items[0] stays the earlier record if the
					// list already had one.
					listCustomerID.Text = string.Empty;
					listCustomerID.Items.Add(record);
				}
			}        
		}

		private void buttonResponsiblePerson_Click(object sender, EventArgs e)
		{
			using (ContactSelectorDialog dialog = new ContactSelectorDialog()) {
				// -1 is passed as CompanyID when no customer has been chosen yet.
				int customerID = -1;
			
				if (listCustomerID.Items.Count > 0)
					customerID = ((DocumentRecord)listCustomerID.Items[0]).ID;
				
				dialog.CompanyID = customerID;
				dialog.ContactType = ContactType.Individual;
				dialog.Subset = ContactSubset.Employee;
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					DocumentRecord record = dialog.Selected;
					listResponsiblePerson.Text = string.Empty;
					listResponsiblePerson.Items.Add(record);
				}
			}
		}

		private void buttonCustomerFinanceManager_Click(object sender, EventArgs e)
		{
			using (ContactSelectorDialog dialog = new ContactSelectorDialog()) {
				// As with the responsible person, -1 is used when the customer list is empty, and
				// the selection is limited to individual employees.
				int customerID = -1;
			
				if (listCustomerID.Items.Count > 0)
					customerID = ((DocumentRecord)listCustomerID.Items[0]).ID;
				
				dialog.CompanyID = customerID;
				dialog.ContactType = ContactType.Individual;
				dialog.Subset = ContactSubset.Employee;
				if (dialog.ShowDialog(this) == DialogResult.OK) {
					DocumentRecord record = dialog.Selected;
					listFinanceManager.Text = string.Empty;
					listFinanceManager.Items.Add(record);
				}
			}
		}
	}
}
