using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.Dialogs;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Picks a company (Adf.Company) from the Company list by the beginning of its name; the
	/// subset Own offers the own companies only, Customer the others.
	/// </summary>
	public class CompanySelectorDialog : ModalDialog
	{
		private TextBox textName;
		private ListView listCompanies;
		private ContactSubset subset = ContactSubset.Both;
		private DocumentRecord selected;

		public CompanySelectorDialog() : this(string.Empty)
		{
		}

		public CompanySelectorDialog(string name)
		{
			Label labelName = new Label();
			Button buttonFind = new Button();
			Button buttonOK = new Button();
			Button buttonCancel = new Button();
			textName = new TextBox();
			listCompanies = new ListView();
			SuspendLayout();

			labelName.Text = "&Name:";
			labelName.AutoSize = true;
			labelName.Location = new Point(12, 15);
			textName.Text = name;
			textName.Location = new Point(80, 12);
			textName.Size = new Size(211, 20);
			textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			buttonFind.Text = "&Find";
			buttonFind.Location = new Point(297, 10);
			buttonFind.Size = new Size(75, 23);
			buttonFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonFind.Click += delegate { Find(); };

			listCompanies.Location = new Point(12, 41);
			listCompanies.Size = new Size(360, 227);
			listCompanies.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listCompanies.View = View.Details;
			listCompanies.FullRowSelect = true;
			listCompanies.HideSelection = false;
			listCompanies.MultiSelect = false;
			listCompanies.Columns.Add("Name", 240);
			listCompanies.Columns.Add("Legal code", 100);
			listCompanies.DoubleClick += delegate { if (listCompanies.SelectedItems.Count > 0) DialogResult = DialogResult.OK; };

			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(216, 276);
			buttonOK.Size = new Size(75, 23);
			buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(297, 276);
			buttonCancel.Size = new Size(75, 23);
			buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;

			Text = "Select Company";
			ClientSize = new Size(384, 311);
			MinimumSize = new Size(300, 250);
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			AcceptButton = buttonFind;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelName, textName, buttonFind, listCompanies, buttonOK, buttonCancel });
			ResumeLayout(false);
			PerformLayout();
		}

		public ContactSubset Subset
		{
			get { return subset; }
			set { subset = value; }
		}

		/// <summary>
		/// The kind of contact picked (companies).
		/// </summary>
		public ContactType ContactType { get; set; }

		/// <summary>
		/// Suppliers are the own companies, customers the others.
		/// </summary>
		public AccessibleCompanyType CompanyType { get; set; }

		/// <summary>
		/// Only the own companies are offered.
		/// </summary>
		public bool OnlyOwn { get; set; }

		/// <summary>
		/// The company chosen when the dialog was closed with OK.
		/// </summary>
		public DocumentRecord Selected
		{
			get { return selected; }
		}

		protected override void OnLoad(EventArgs e)
		{
			Find();
			base.OnLoad(e);
		}

		/// <summary>
		/// Lists the active companies of the subset whose name starts with the text typed.
		/// </summary>
		private void Find()
		{
			string filter = string.Format("[State]=1 AND [Name] LIKE '{0}*'", textName.Text.Replace("'", "''").Replace("*", "[*]").Replace("%", "[%]"));
			if (subset == ContactSubset.Own || OnlyOwn || CompanyType == AccessibleCompanyType.Supplier)
				filter += " AND [Own]=true";
			else if (subset == ContactSubset.Customer || CompanyType == AccessibleCompanyType.Customer)
				filter += " AND [Own]=false";
			listCompanies.BeginUpdate();
			listCompanies.Items.Clear();
			foreach (DataRowView row in App.ComboDataSources["Company"].GetDataView(filter, "Name"))
			{
				ListViewItem item = new ListViewItem(new string[] { (string)row["Name"], Convert.ToString(row["LegalCode"]) });
				item.Tag = new DocumentRecord((int)row["ID"], App.DocumentManager.GetClass("Adf.Company"), (int)row["State"], (string)row["Name"]);
				listCompanies.Items.Add(item);
			}
			listCompanies.EndUpdate();
			if (listCompanies.Items.Count > 0)
				listCompanies.Items[0].Selected = true;
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (listCompanies.SelectedItems.Count == 0)
					e.Cancel = true;
				else
					selected = (DocumentRecord)listCompanies.SelectedItems[0].Tag;
			}
			base.OnClosing(e);
		}
	}
}
