using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Dialogs;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// The card of a contract: a numbered document with its supplier and customer companies and
	/// the person responsible for it, each picked with the button beside it.
	/// </summary>
	public class ContractBase : NumberedDocumentControl
	{
		protected DocumentReference listCustomerID;
		protected DocumentReference listSupplierID;
		protected DocumentReference listResponsiblePerson;
		protected ButtonEx buttonCustomer;
		protected ButtonEx buttonSupplier;
		protected ButtonEx buttonResponsiblePerson;
		protected Separator separatorCustomer;
		protected Separator separatorSupplier;

		public ContractBase()
		{
			listCustomerID = new DocumentReference();
			listSupplierID = new DocumentReference();
			listResponsiblePerson = new DocumentReference();
			buttonCustomer = new ButtonEx();
			buttonSupplier = new ButtonEx();
			buttonResponsiblePerson = new ButtonEx();
			separatorCustomer = new Separator();
			separatorSupplier = new Separator();
			SuspendLayout();
			listCustomerID.Name = "listCustomerID";
			listCustomerID.DocumentClass = "Adf.Company";
			listCustomerID.AutoCompleteList = "Company";
			listSupplierID.Name = "listSupplierID";
			listSupplierID.DocumentClass = "Adf.Company";
			listSupplierID.AutoCompleteList = "Company";
			listResponsiblePerson.Name = "listResponsiblePerson";
			listResponsiblePerson.DocumentClass = "Adf.Employee";
			buttonCustomer.Name = "buttonCustomer";
			buttonCustomer.Text = "Customer...";
			buttonCustomer.Click += new EventHandler(buttonCustomer_Click);
			buttonSupplier.Name = "buttonSupplier";
			buttonSupplier.Text = "Supplier...";
			buttonSupplier.Click += new EventHandler(buttonSupplier_Click);
			buttonResponsiblePerson.Name = "buttonResponsiblePerson";
			buttonResponsiblePerson.Text = "Responsible...";
			buttonResponsiblePerson.Click += new EventHandler(buttonResponsiblePerson_Click);
			separatorCustomer.Name = "separatorCustomer";
			separatorSupplier.Name = "separatorSupplier";
			Controls.AddRange(new Control[] { listCustomerID, listSupplierID, listResponsiblePerson, buttonCustomer,
				buttonSupplier, buttonResponsiblePerson, separatorCustomer, separatorSupplier });
			Name = "ContractBase";
			ResumeLayout(false);
		}

		private void SelectCompany(DocumentReference target, ContactSubset subset)
		{
			using (CompanySelectorDialog dialog = new CompanySelectorDialog())
			{
				dialog.Subset = subset;
				if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Selected != null)
					target.SelectedItem = dialog.Selected;
			}
		}

		private void buttonCustomer_Click(object sender, EventArgs e)
		{
			try
			{
				SelectCompany(listCustomerID, ContactSubset.Customer);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonSupplier_Click(object sender, EventArgs e)
		{
			try
			{
				SelectCompany(listSupplierID, ContactSubset.Own);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonResponsiblePerson_Click(object sender, EventArgs e)
		{
			try
			{
				using (ContactSelectorDialog dialog = new ContactSelectorDialog())
				{
					if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Selected != null)
						listResponsiblePerson.SelectedItem = dialog.Selected;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
	}
}
