using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Janus.Windows.GridEX;

namespace Garrotro.Adf.UI.Dialogs
{
	/// <summary>
	/// Picks a contact: an employee, another person or a company (adfContactSelectorBrowse), narrowed
	/// by the beginning of its name as it is typed.
	/// </summary>
	public class ContactSelectorDialog : ModalDialog
	{
		private TextBox textName;
		protected GridEX gridEX1;
		private Button buttonOK;
		private Button buttonCancel;
		private DataTable contacts;
		private DocumentRecord selected;
		private ContactType contactType = ContactType.All;
		private ContactSubset subset = ContactSubset.Both;
		private int companyID = -1;

		public ContactSelectorDialog()
		{
			Label labelName = new Label();
			textName = new TextBox();
			gridEX1 = new GridEX();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();

			labelName.Text = "&Name:";
			labelName.AutoSize = true;
			labelName.Location = new Point(12, 15);
			textName.Location = new Point(80, 12);
			textName.Size = new Size(292, 20);
			textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			textName.TextChanged += new EventHandler(textName_TextChanged);

			gridEX1.Location = new Point(12, 40);
			gridEX1.Size = new Size(360, 228);
			gridEX1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			gridEX1.AllowEdit = InheritableBoolean.False;
			gridEX1.GroupByBoxVisible = false;
			gridEX1.RootTable.Columns.Add(new GridEXColumn("FileAs") { Caption = "Name", Width = 220 });
			gridEX1.RootTable.Columns.Add(new GridEXColumn("ClassName") { Caption = "Type", Width = 110 });
			gridEX1.RowDoubleClick += new RowActionEventHandler(gridEX1_RowDoubleClick);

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

			Text = "Select Contact";
			ClientSize = new Size(384, 311);
			MinimumSize = new Size(300, 250);
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelName, textName, gridEX1, buttonOK, buttonCancel });
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The contact chosen when the dialog was closed with OK.
		/// </summary>
		public DocumentRecord Selected
		{
			get { return selected; }
		}

		/// <summary>
		/// The kind of contact offered (all by default).
		/// </summary>
		public ContactType ContactType
		{
			get { return contactType; }
			set { contactType = value; }
		}

		/// <summary>
		/// Only the people of this company are offered (none when not positive).
		/// </summary>
		public int CompanyID
		{
			get { return companyID; }
			set { companyID = value; }
		}

		/// <summary>
		/// Only employees are offered.
		/// </summary>
		public bool EmployeeOnly
		{
			get { return contactType == ContactType.Employee; }
			set { contactType = value ? ContactType.Employee : ContactType.All; }
		}

		/// <summary>
		/// Persons and companies alike are offered (the private persons' choice).
		/// </summary>
		public bool RadioPrivate
		{
			get { return contactType == ContactType.All; }
			set
			{
				if (value)
					contactType = ContactType.All;
			}
		}

		/// <summary>
		/// Of the companies, only the own ones are offered.
		/// </summary>
		public bool OnlyOwn { get; set; }

		/// <summary>
		/// The employee is picked for a calculation's entries.
		/// </summary>
		public bool EmployeeCalculation { get; set; }

		/// <summary>
		/// The part of the contacts a derived selector offers.
		/// </summary>
		public ContactSubset Subset
		{
			get { return subset; }
			set { subset = value; }
		}

		protected override void OnLoad(EventArgs e)
		{
			if (App.IsCreated)
			{
				try
				{
					RefreshContacts();
				}
				catch (Exception ex)
				{
					App.ShowError(ex);
				}
			}
			base.OnLoad(e);
		}

		/// <summary>
		/// Fills the grid with the contacts to choose from.
		/// </summary>
		protected virtual void RefreshContacts()
		{
			gridEX1.DataSource = GetDataView(App.DataManager.ExecuteDataSet("adfContactSelectorBrowse").Tables[0]);
		}

		/// <summary>
		/// The rows of the table whose name starts with the text typed in the name box.
		/// </summary>
		protected DataView GetDataView(DataTable table)
		{
			contacts = table;
			DataView view = new DataView(table);
			string name = textName.Text.Trim();
			string filter = string.Empty;
			if (name.Length > 0 && table.Columns.Contains("FileAs"))
			{
				filter = string.Format("[FileAs] LIKE '{0}*'", name.Replace("'", "''").Replace("[", "[[]").Replace("*", "[*]").Replace("%", "[%]"));
			}
			string classFilter = null;
			short employee = App.DocumentManager.GetClass("Adf.Employee"), contact = App.DocumentManager.GetClass("Adf.Contact"), company = App.DocumentManager.GetClass("Adf.Company");
			switch (contactType)
			{
				case ContactType.Employee: classFilter = "[Class] = " + employee; break;
				case ContactType.Contact: classFilter = "[Class] = " + contact; break;
				case ContactType.Individual: classFilter = string.Format("[Class] IN ({0}, {1})", employee, contact); break;
				case ContactType.Company: classFilter = "[Class] = " + company; break;
				case ContactType.Supplier: classFilter = "[Class] = " + company + (table.Columns.Contains("Own") ? " AND [Own] = 1" : string.Empty); break;
			}
			if (classFilter != null && table.Columns.Contains("Class"))
			{
				filter += (filter.Length > 0 ? " AND " : string.Empty) + classFilter;
			}
			if (OnlyOwn && table.Columns.Contains("Own") && table.Columns.Contains("Class"))
			{
				filter += (filter.Length > 0 ? " AND " : string.Empty) + string.Format("([Class] <> {0} OR [Own] = 1)", company);
			}
			if (companyID > 0 && table.Columns.Contains("CompanyID"))
			{
				filter += (filter.Length > 0 ? " AND " : string.Empty) + "[CompanyID] = " + companyID;
			}
			view.RowFilter = filter;
			return view;
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);
			buttonOK.Enabled = gridEX1.GetRow() != null;
		}

		private void textName_TextChanged(object sender, EventArgs e)
		{
			if (contacts != null)
			{
				gridEX1.DataSource = GetDataView(contacts);
			}
		}

		private void gridEX1_RowDoubleClick(object sender, RowActionEventArgs e)
		{
			if (gridEX1.GetRow() != null)
			{
				DialogResult = DialogResult.OK;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				GridEXRow row = gridEX1.GetRow();
				if (row == null || !(row.DataRow is DataRowView))
				{
					e.Cancel = true;
				}
				else
				{
					selected = new DocumentRecord((DataRowView)row.DataRow);
				}
			}
			base.OnFormClosing(e);
		}
	}
}
