using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Wizard;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
	/// <summary>
	/// Wizard page: the service whose price changes, its new price, and the assignments of it (in the chosen currency,
	/// in the projects the filter pages found) that take the price, all ticked to begin with.
	/// </summary>
	public class ServiceAssignments : InteriorWizardPage
	{
		private ComboBox comboService;
		private NumericEditEx numericPrice;
		private ListView listAssignments;

		public ServiceAssignments()
		{
			Label labelService = new Label { Text = "&Service:", Location = new Point(0, 3), AutoSize = true };
			comboService = new ComboBox { Name = "comboService", DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(90, 0), Size = new Size(386, 21) };
			Label labelPrice = new Label { Text = "&New price:", Location = new Point(0, 31), AutoSize = true };
			numericPrice = new NumericEditEx { Name = "numericPrice", Location = new Point(90, 28), Size = new Size(120, 21) };
			listAssignments = new ListView { Name = "listAssignments", Location = new Point(0, 58), Size = new Size(476, 198), View = View.Details, CheckBoxes = true, FullRowSelect = true };
			listAssignments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listAssignments.Columns.Add(Resources.ChangePricesWizardProject, 240);
			listAssignments.Columns.Add(Resources.ChangePricesWizardCurrentPrice, 200);
			comboService.SelectedIndexChanged += new EventHandler(comboService_SelectedIndexChanged);
			Controls.AddRange(new Control[] { labelService, comboService, labelPrice, numericPrice, listAssignments });
		}

		public Data Data
		{
			get { return (Data)Wizard.StateData; }
		}

		protected override void OnActivate(ActionEventArgs e)
		{
			base.OnActivate(e);
			if (comboService.Items.Count == 0)
			{
				comboService.DisplayMember = "Name";
				comboService.ValueMember = "ID";
				comboService.DataSource = App.DataManager.ExecuteDataTable("pjm5ServiceList");
			}
			else
			{
				FillAssignments();
			}
		}

		private void comboService_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				FillAssignments();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void FillAssignments()
		{
			listAssignments.Items.Clear();
			if (!(comboService.SelectedValue is int))
				return;
			DataTable table = App.DataManager.ExecuteDataTable("pjm5ChangePricesServiceAssignmentsBrowse", comboService.SelectedValue, Data.CurrencyCode,
				Data.CustomersID, Data.ManagersID, Data.CostCentersID, Data.ProjectCategoriesID);
			foreach (DataRow row in table.Rows)
			{
				ListViewItem item = new ListViewItem(new string[] { string.Format("{0} {1}", row["ProjectCode"], row["ProjectName"]), string.Format("{0:F2} {1}", row["Price"], Data.CurrencyCode) });
				item.Tag = row;
				item.Checked = true;
				listAssignments.Items.Add(item);
			}
		}

		protected override bool ValidatePage()
		{
			if (listAssignments.CheckedItems.Count == 0)
			{
				App.ShowMessage(Resources.ChangePriceWizardNoServices);
				return false;
			}
			if (numericPrice.IsNull)
			{
				App.ShowMessage(Resources.WizardEnterPrice);
				return false;
			}
			return true;
		}

		protected override void Apply()
		{
			base.Apply();
			Data.ServiceID = (int)comboService.SelectedValue;
			Data.ServiceName = comboService.Text;
			Data.NewPrice = Convert.ToDouble(numericPrice.Value);
			Data.SelectedServiceAssignments = new List<ServiceAssignment>();
			Data.SelectedProjects = new List<Project>();
			foreach (ListViewItem item in listAssignments.CheckedItems)
			{
				DataRow row = (DataRow)item.Tag;
				Data.SelectedServiceAssignments.Add(new ServiceAssignment((int)row["ID"], (int)row["ProjectID"], (int)row["ServiceID"], (string)row["ServiceName"],
					(string)row["ServiceCode"], (string)row["FileAs"], Convert.ToDouble(row["Price"]), Data.NewPrice));
				if (!Data.SelectedProjects.Exists(p => p.ID == (int)row["ProjectID"]))
					Data.SelectedProjects.Add(new Project((int)row["ProjectID"], (string)row["ProjectCode"], (string)row["ProjectName"], true));
			}
		}
	}
}
