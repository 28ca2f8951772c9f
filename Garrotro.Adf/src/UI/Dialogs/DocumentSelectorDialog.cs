using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.Data;

namespace Garrotro.Adf.UI.Dialogs
{
	/// <summary>
	/// Picks a document of any type: choose the type, type the beginning of its name, Find, and
	/// choose it in the list (adfDocumentGetByName does the search).
	/// </summary>
	public class DocumentSelectorDialog : ModalDialog
	{
		private ComboBox comboType;
		private TextBox textName;
		private Button buttonFind;
		private ListView listDocuments;
		private Button buttonOK;
		private Button buttonCancel;
		private ImageList imageList;
		private DocumentRecord selectedItem;

		public DocumentSelectorDialog()
		{
			Label labelType = new Label();
			Label labelName = new Label();
			comboType = new ComboBox();
			textName = new TextBox();
			buttonFind = new Button();
			listDocuments = new ListView();
			buttonOK = new Button();
			buttonCancel = new Button();
			imageList = new ImageList();
			SuspendLayout();

			labelType.Text = "&Type:";
			labelType.AutoSize = true;
			labelType.Location = new Point(12, 15);
			comboType.DropDownStyle = ComboBoxStyle.DropDownList;
			comboType.Location = new Point(80, 12);
			comboType.Size = new Size(292, 21);
			comboType.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			comboType.Sorted = true;

			labelName.Text = "&Name:";
			labelName.AutoSize = true;
			labelName.Location = new Point(12, 42);
			textName.Location = new Point(80, 39);
			textName.Size = new Size(211, 20);
			textName.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			buttonFind.Text = "&Find";
			buttonFind.Location = new Point(297, 37);
			buttonFind.Size = new Size(75, 23);
			buttonFind.Anchor = AnchorStyles.Top | AnchorStyles.Right;
			buttonFind.Click += new EventHandler(buttonFind_Click);

			imageList.ColorDepth = ColorDepth.Depth32Bit;
			listDocuments.Location = new Point(12, 68);
			listDocuments.Size = new Size(360, 200);
			listDocuments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			listDocuments.View = View.Details;
			listDocuments.FullRowSelect = true;
			listDocuments.HideSelection = false;
			listDocuments.MultiSelect = false;
			listDocuments.SmallImageList = imageList;
			listDocuments.Columns.Add("Name", 340);
			listDocuments.DoubleClick += new EventHandler(listDocuments_DoubleClick);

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

			Text = "Select Document";
			ClientSize = new Size(384, 311);
			MinimumSize = new Size(300, 250);
			FormBorderStyle = FormBorderStyle.Sizable;
			MinimizeBox = false;
			AcceptButton = buttonFind;
			CancelButton = buttonCancel;
			Controls.AddRange(new Control[] { labelType, comboType, labelName, textName, buttonFind, listDocuments, buttonOK, buttonCancel });
			ResumeLayout(false);
			PerformLayout();
		}

		/// <summary>
		/// The document chosen when the dialog was closed with OK.
		/// </summary>
		public DocumentRecord SelectedItem
		{
			get { return selectedItem; }
		}

		protected override void OnLoad(EventArgs e)
		{
			if (App.IsCreated)
			{
				foreach (Document document in App.DocumentManager.Documents)
				{
					comboType.Items.Add(new DocumentType(document));
				}
				if (comboType.Items.Count > 0)
				{
					comboType.SelectedIndex = 0;
				}
			}
			base.OnLoad(e);
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);
			buttonFind.Enabled = comboType.SelectedItem != null;
			buttonOK.Enabled = listDocuments.SelectedItems.Count > 0;
		}

		private void buttonFind_Click(object sender, EventArgs e)
		{
			try
			{
				DocumentType type = (DocumentType)comboType.SelectedItem;
				if (type == null)
				{
					return;
				}
				List<DocumentRecord> found = new List<DocumentRecord>();
				using (new WaitCursor())
				using (AdfConnection connection = App.Session.CreateConnection())
				{
					connection.Open();
					using (AdfCommand command = App.DataManager.GetCommand("adfDocumentGetByName"))
					{
						command.Parameters["@Class"].Value = type.Document.Class;
						command.Parameters["@FileAs"].Value = textName.Text;
						command.Connection = connection;
						using (AdfDataReader reader = command.ExecuteReader())
						{
							while (reader.Read())
							{
								found.Add(new DocumentRecord(reader));
							}
						}
					}
				}

				listDocuments.BeginUpdate();
				listDocuments.Items.Clear();
				imageList.Images.Clear();
				if (type.Document.SmallImage != null)
				{
					imageList.Images.Add(type.Document.SmallImage);
				}
				foreach (DocumentRecord record in found)
				{
					ListViewItem item = new ListViewItem(record.FileAs, imageList.Images.Count > 0 ? 0 : -1);
					item.Tag = record;
					listDocuments.Items.Add(item);
				}
				listDocuments.EndUpdate();
				if (listDocuments.Items.Count > 0)
				{
					listDocuments.Items[0].Selected = true;
					listDocuments.Focus();
					AcceptButton = buttonOK;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void listDocuments_DoubleClick(object sender, EventArgs e)
		{
			if (listDocuments.SelectedItems.Count > 0)
			{
				DialogResult = DialogResult.OK;
			}
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			if (DialogResult == DialogResult.OK)
			{
				if (listDocuments.SelectedItems.Count == 0)
				{
					e.Cancel = true;
				}
				else
				{
					selectedItem = (DocumentRecord)listDocuments.SelectedItems[0].Tag;
				}
			}
			base.OnFormClosing(e);
		}

		private class DocumentType
		{
			public readonly Document Document;

			public DocumentType(Document document)
			{
				Document = document;
			}

			public override string ToString()
			{
				return string.IsNullOrEmpty(Document.Caption) ? Document.ClassName : Document.Caption;
			}
		}
	}
}
