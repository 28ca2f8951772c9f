using System;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
	public class ProjectSides : Garrotro.Adf.UI.Wizard.InteriorWizardPage
	{
		private System.Windows.Forms.Label label2;
		protected Garrotro.Adf.UI.TextListBox listCustomerID;
		protected Garrotro.Adf.UI.TextListBox listSupplierID;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonCustomer;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonSupplier;
		protected Garrotro.Adf.UI.TextListBox listResponsiblePerson;
		protected Garrotro.Adf.UI.BasicControl.ButtonEx buttonResponsiblePerson;
		protected Garrotro.Adf.UI.Separator separatorCustomer;
		protected Garrotro.Adf.UI.Separator separatorSupplier;
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.SystemIcon systemIcon1;
	
		private object pmEmployeeID = System.DBNull.Value;

		public ProjectSides()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectSides));
			this.label2 = new System.Windows.Forms.Label();
			this.listCustomerID = new Garrotro.Adf.UI.TextListBox();
			this.listSupplierID = new Garrotro.Adf.UI.TextListBox();
			this.buttonCustomer = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonSupplier = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.listResponsiblePerson = new Garrotro.Adf.UI.TextListBox();
			this.buttonResponsiblePerson = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.separatorCustomer = new Garrotro.Adf.UI.Separator();
			this.separatorSupplier = new Garrotro.Adf.UI.Separator();
			this.systemIcon1 = new Garrotro.Adf.UI.SystemIcon();
			this.SuspendLayout();
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// listCustomerID
			// 
			resources.ApplyResources(this.listCustomerID, "listCustomerID");
			this.listCustomerID.Name = "listCustomerID";
			// 
			// listSupplierID
			// 
			resources.ApplyResources(this.listSupplierID, "listSupplierID");
			this.listSupplierID.Name = "listSupplierID";
			// 
			// buttonCustomer
			// 
			resources.ApplyResources(this.buttonCustomer, "buttonCustomer");
			this.buttonCustomer.Name = "buttonCustomer";
			this.buttonCustomer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonCustomer.Click += new System.EventHandler(this.buttonCustomer_Click);
			// 
			// buttonSupplier
			// 
			resources.ApplyResources(this.buttonSupplier, "buttonSupplier");
			this.buttonSupplier.Name = "buttonSupplier";
			this.buttonSupplier.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonSupplier.Click += new System.EventHandler(this.buttonSupplier_Click);
			// 
			// listResponsiblePerson
			// 
			resources.ApplyResources(this.listResponsiblePerson, "listResponsiblePerson");
			this.listResponsiblePerson.Name = "listResponsiblePerson";
			// 
			// buttonResponsiblePerson
			// 
			resources.ApplyResources(this.buttonResponsiblePerson, "buttonResponsiblePerson");
			this.buttonResponsiblePerson.Name = "buttonResponsiblePerson";
			this.buttonResponsiblePerson.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.buttonResponsiblePerson.Click += new System.EventHandler(this.buttonResponsiblePerson_Click);
			// 
			// separatorCustomer
			// 
			resources.ApplyResources(this.separatorCustomer, "separatorCustomer");
			this.separatorCustomer.Name = "separatorCustomer";
			// 
			// separatorSupplier
			// 
			resources.ApplyResources(this.separatorSupplier, "separatorSupplier");
			this.separatorSupplier.Name = "separatorSupplier";
			//
			// systemIcon1
			//
			resources.ApplyResources(this.systemIcon1, "systemIcon1");
			this.systemIcon1.Name = "systemIcon1";
			// 
			// ProjectSides
			// 
			this.Controls.Add(this.systemIcon1);
			this.Controls.Add(this.listCustomerID);
			this.Controls.Add(this.listSupplierID);
			this.Controls.Add(this.buttonCustomer);
			this.Controls.Add(this.buttonSupplier);
			this.Controls.Add(this.listResponsiblePerson);
			this.Controls.Add(this.buttonResponsiblePerson);
			this.Controls.Add(this.separatorCustomer);
			this.Controls.Add(this.separatorSupplier);
			this.Controls.Add(this.label2);
			resources.ApplyResources(this, "$this");
			this.Name = "ProjectSides";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region Support Code

		new public Data Data { get { return (Data)base.Wizard.StateData; } }

		private object GetCurrentUserEmployeeID()
		{
			Garrotro.Adf.App.DocumentManager.GetClassGuid("Adf.Employee");

			object userid = Garrotro.Adf.App.Session.User.ID;

			System.Data.DataView v = Garrotro.Adf.App.ComboDataSources["Employee"].GetDataView(string.Format("[UserID]={0}", userid), null);

			if
			(
				v.Count > 0
			)
			{
				return v[0].Row["ID"];
			}
			else
			{
				return System.DBNull.Value;
			}
		}

		#endregion Support Code

		#region InteriorWizardPage Methods

		protected override void OnActivate(Garrotro.Adf.UI.Wizard.ActionEventArgs e)
		{
			listSupplierID.Text = String.Empty;
			listCustomerID.Text = String.Empty;
			listResponsiblePerson.Text = String.Empty;

			if (this.Data.supplierID != System.DBNull.Value)
			{
				Garrotro.Adf.Data.DocumentRecord record = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Company", (int)this.Data.supplierID);
				listSupplierID.Items.Add(record);

			}

			if (this.Data.customerID != System.DBNull.Value)
			{
				Garrotro.Adf.Data.DocumentRecord record = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Company", (int)this.Data.customerID);
				listCustomerID.Items.Add(record);
			}

			if (this.Data.personID != System.DBNull.Value)
			{
				Garrotro.Adf.Data.DocumentRecord record = Garrotro.Adf.App.DataManager.GetDocumentRecord("Adf.Employee", (int)this.Data.personID);
				listResponsiblePerson.Items.Add(record);
			}

			pmEmployeeID = GetCurrentUserEmployeeID();

			base.OnActivate (e);
		}

		protected override void OnDeactivate(Garrotro.Adf.UI.Wizard.ActionEventArgs e)
		{
			if(e.Action != Garrotro.Adf.UI.Wizard.WizardAction.Cancel)
			{
				this.Data.supplierID = System.DBNull.Value;
				this.Data.customerID = System.DBNull.Value;
				this.Data.personID = System.DBNull.Value;

				this.Data.SupplierName = this.Data.ManagerName = this.Data.CustomerName = this.Data.PersonName = string.Empty;

				if (listSupplierID.Items.Count > 0)
				{
					Garrotro.Adf.Data.DocumentRecord dr = (Garrotro.Adf.Data.DocumentRecord)listSupplierID.Items[0];

					this.Data.supplierID = dr.ID;
					this.Data.SupplierName = dr.FileAs;
				}

				if (listCustomerID.Items.Count > 0)
				{
					Garrotro.Adf.Data.DocumentRecord dr = (Garrotro.Adf.Data.DocumentRecord)listCustomerID.Items[0];

					this.Data.customerID = dr.ID;
					this.Data.CustomerName = dr.FileAs;
				}

				if (listResponsiblePerson.Items.Count > 0)
				{
					Garrotro.Adf.Data.DocumentRecord dr = (Garrotro.Adf.Data.DocumentRecord)listResponsiblePerson.Items[0];

					this.Data.personID = dr.ID;
					this.Data.PersonName = dr.FileAs;
				}

				if (pmEmployeeID != System.DBNull.Value)
				{
					this.Data.managerID = pmEmployeeID;

					this.Data.ManagerName = Garrotro.Adf.App.DocumentManager.Documents[Garrotro.Adf.App.DocumentManager.GetClassGuid("Adf.Employee")].GetByID(new object[] { pmEmployeeID }).Name;
				}
			}
			base.OnDeactivate (e);
		}

		public override Garrotro.Adf.UI.Wizard.WizardAction AllowedActions
		{
			get
			{
				if
				(
					listSupplierID.Items.Count == 0 || pmEmployeeID == System.DBNull.Value
				)
				{
					return (base.AllowedActions & ~Garrotro.Adf.UI.Wizard.WizardAction.Next);
				}
				else
				{
					return base.AllowedActions;
				}
			}
		}

		#endregion InteriorWizardPage Methods

		#region Event Handlers

		private void buttonSupplier_Click(object sender, System.EventArgs e)
		{
			using(Garrotro.Adf.UI.Dialogs.ContactSelectorDialog form = new Garrotro.Adf.UI.Dialogs.ContactSelectorDialog())
			{
				form.ContactType = Garrotro.Adf.UI.ContactType.Company;
					
				if
				(
					form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK
				)
				{
					Garrotro.Adf.Data.DocumentRecord newCompany = form.Selected;

					listSupplierID.Text = string.Empty;
					listSupplierID.Items.Add(newCompany);
				}
			}
		}

		private void buttonCustomer_Click(object sender, System.EventArgs e)
		{
			using(Garrotro.Adf.UI.Dialogs.ContactSelectorDialog form = new Garrotro.Adf.UI.Dialogs.ContactSelectorDialog())
			{
				form.ContactType = Garrotro.Adf.UI.ContactType.Company;
				form.Subset = Garrotro.Adf.UI.Dialogs.ContactSubset.Customer;

				if
				(
					form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK
				)
				{
					Garrotro.Adf.Data.DocumentRecord newCompany = form.Selected;

					listCustomerID.Text = string.Empty;
					listCustomerID.Items.Add(newCompany);
				}
			}
		}

		private void buttonResponsiblePerson_Click(object sender, System.EventArgs e)
		{
			using(Garrotro.Adf.UI.Dialogs.ContactSelectorDialog form = new Garrotro.Adf.UI.Dialogs.ContactSelectorDialog())
			{
				int companyId = -1;

				if (listCustomerID.Items.Count > 0)
				{
					companyId = ((Garrotro.Adf.Data.DocumentRecord)listCustomerID.Items[0]).ID;
				}

				form.CompanyID = companyId;

				form.ContactType = Garrotro.Adf.UI.ContactType.Employee;
				form.Subset = Garrotro.Adf.UI.Dialogs.ContactSubset.Customer;

				if
				(
					form.ShowDialog(this) == System.Windows.Forms.DialogResult.OK
				)
				{
					Garrotro.Adf.Data.DocumentRecord newEmployee = form.Selected;

					listResponsiblePerson.Text = string.Empty;
					listResponsiblePerson.Items.Add(newEmployee);
				}
			}
		}
		#endregion
	}
}
