using System;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.Dialogs
{
	/// <summary>
	/// The categories of a document: the master categories of its class, the document's own ticked;
	/// a typed name joins the master list, ticked. OK gives the document the ticked categories and
	/// stores the master list; the caller saves the document.
	/// </summary>
	public class CategoryDialog : Form
	{
		private readonly MasterCategoryList master;
		private readonly DocumentCategoryList categories;
		private Label labelNew;
		private TextBox textNew;
		private Button buttonAdd;
		private CheckedListBox listCategories;
		private Button buttonOK;
		private Button buttonCancel;

		public CategoryDialog(IDataItem dataItem)
		{
			InitializeComponent();
			master = App.DataManager.GetCategories(dataItem);
			categories = ((DataDocument)dataItem).Categories;
			foreach (Category category in master)
				listCategories.Items.Add(category.Name, categories.Contains(category));
			foreach (Category category in categories)
			{
				if (!master.Contains(category))
					listCategories.Items.Add(category.Name, true);
			}
		}

		private void AddTyped()
		{
			string name = textNew.Text.Trim();
			if (name.Length == 0)
				return;
			master.Add(name);
			int index = listCategories.Items.IndexOf(name);
			if (index < 0)
				index = listCategories.Items.Add(name);
			listCategories.SetItemChecked(index, true);
			textNew.Clear();
		}

		private void buttonAdd_Click(object sender, EventArgs e)
		{
			AddTyped();
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			AddTyped();
			for (int i = 0; i < listCategories.Items.Count; i++)
			{
				Category category = new Category((string)listCategories.Items[i]);
				if (listCategories.GetItemChecked(i))
					categories.Add(category);
				else if (categories.Contains(category))
					categories.Remove(category);
			}
			master.Save();
		}

		private void InitializeComponent()
		{
			labelNew = new Label();
			textNew = new TextBox();
			buttonAdd = new Button();
			listCategories = new CheckedListBox();
			buttonOK = new Button();
			buttonCancel = new Button();
			SuspendLayout();
			labelNew.Name = "labelNew";
			labelNew.Text = "New category:";
			labelNew.Location = new Point(8, 11);
			labelNew.Size = new Size(84, 16);
			textNew.Name = "textNew";
			textNew.Location = new Point(92, 8);
			textNew.Size = new Size(120, 21);
			buttonAdd.Name = "buttonAdd";
			buttonAdd.Text = "Add to list";
			buttonAdd.Location = new Point(216, 7);
			buttonAdd.Size = new Size(76, 23);
			buttonAdd.Click += new EventHandler(buttonAdd_Click);
			listCategories.Name = "listCategories";
			listCategories.CheckOnClick = true;
			listCategories.Sorted = true;
			listCategories.Location = new Point(8, 36);
			listCategories.Size = new Size(284, 244);
			buttonOK.Name = "buttonOK";
			buttonOK.Text = "OK";
			buttonOK.DialogResult = DialogResult.OK;
			buttonOK.Location = new Point(136, 288);
			buttonOK.Size = new Size(75, 23);
			buttonOK.Click += new EventHandler(buttonOK_Click);
			buttonCancel.Name = "buttonCancel";
			buttonCancel.Text = "Cancel";
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonCancel.Location = new Point(217, 288);
			buttonCancel.Size = new Size(75, 23);
			Controls.Add(labelNew);
			Controls.Add(textNew);
			Controls.Add(buttonAdd);
			Controls.Add(listCategories);
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			ClientSize = new Size(300, 319);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "CategoryDialog";
			Text = "Categories";
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
