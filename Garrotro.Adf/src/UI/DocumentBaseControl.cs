using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Data;
using Garrotro.Adf.Dialogs;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.Adf.UI.Dialogs;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The editor of one document: its subject (textFileAs), comments, the contacts and the
	/// categories it is linked to, which are saved with the document, and the commands it adds to
	/// the window's Actions menu (GetActions).
	/// </summary>
	public class DocumentBaseControl : EditorControl, IPresentationControl
	{
		protected CommentsControl textComments;
		protected TextBoxEx textFileAs;
		protected Label labelName;
		protected TextListBox listContacts;
		protected TextListBox listCategories;
		protected ButtonEx buttonContacts;
		protected ButtonEx buttonCategories;
		private List<ISpellCheckerTarget> spellCheckerTargets = new List<ISpellCheckerTarget>();
		private bool commonFieldsVisible = true;

		public DocumentBaseControl()
		{
			textComments = new CommentsControl();
			textFileAs = new TextBoxEx();
			labelName = new Label();
			listContacts = new TextListBox();
			listCategories = new TextListBox();
			buttonContacts = new ButtonEx();
			buttonCategories = new ButtonEx();
			SuspendLayout();
			labelName.Name = "labelName";
			labelName.Text = "Subject:";
			labelName.Location = new Point(0, 4);
			labelName.Size = new Size(68, 16);
			textFileAs.Name = "textFileAs";
			textFileAs.Location = new Point(72, 0);
			textFileAs.Size = new Size(500, 21);
			textComments.Name = "textComments";
			textComments.Location = new Point(0, 84);
			textComments.Size = new Size(572, 120);
			buttonContacts.Name = "buttonContacts";
			buttonContacts.Text = "Contacts...";
			buttonContacts.Location = new Point(0, 210);
			buttonContacts.Size = new Size(80, 21);
			buttonContacts.Click += new EventHandler(buttonContacts_Click);
			listContacts.Name = "listContacts";
			listContacts.DocumentClass = "Adf.Contact";
			listContacts.Location = new Point(84, 210);
			listContacts.Size = new Size(200, 21);
			buttonCategories.Name = "buttonCategories";
			buttonCategories.Text = "Categories...";
			buttonCategories.Location = new Point(290, 210);
			buttonCategories.Size = new Size(80, 21);
			buttonCategories.Click += new EventHandler(buttonCategories_Click);
			listCategories.Name = "listCategories";
			listCategories.Location = new Point(374, 210);
			listCategories.Size = new Size(198, 21);
			Controls.Add(labelName);
			Controls.Add(textFileAs);
			Controls.Add(textComments);
			Controls.Add(buttonContacts);
			Controls.Add(listContacts);
			Controls.Add(buttonCategories);
			Controls.Add(listCategories);
			Name = "DocumentBaseControl";
			Size = new Size(572, 232);
			ResumeLayout(false);
		}

		#region Properties

		/// <summary>
		/// Whether the contacts and categories of the document are shown.
		/// </summary>
		[DefaultValue(true)]
		public bool CommonFieldsVisible
		{
			get { return commonFieldsVisible; }
			set
			{
				commonFieldsVisible = value;
				listContacts.Visible = value;
				listCategories.Visible = value;
				buttonContacts.Visible = value;
				buttonCategories.Visible = value;
			}
		}

		/// <summary>
		/// The context of the window that shows the document.
		/// </summary>
		[Browsable(false)]
		public IContext Context
		{
			get
			{
				FrameWindowBase frame = ParentFrame;
				if (frame != null && frame.Context != null)
					return frame.Context;
				return DataSource != null ? DataSource.Context : null;
			}
		}

		/// <summary>
		/// The text boxes whose text the spelling check of the document covers.
		/// </summary>
		[Browsable(false)]
		public List<ISpellCheckerTarget> SpellCheckerTargets
		{
			get { return spellCheckerTargets; }
		}

		[Browsable(false)]
		public IDataItem PrimarySelection
		{
			get { return DataSource; }
		}

		#endregion

		#region Loading and saving

		protected override void PostInitialize()
		{
			base.PostInitialize();
			listContacts.Items.Clear();
			listCategories.Items.Clear();
			if (commonFieldsVisible && DataSource.State != 0 && DataSource.Contains("Class"))
			{
				foreach (DocumentRecord contact in DataSource.Contacts)
					listContacts.Items.Add(contact);
				if (DataSource is DataDocument)
					listCategories.Text = ((DataDocument)DataSource).Categories.ToString();
			}
			textComments.SetAttachments(DataSource.State != 0 ? Attachment.Browse(DataSource) : new List<Attachment>());
		}

		protected override void WireEvents()
		{
			base.WireEvents();
			listContacts.TextChanged += new EventHandler(list_TextChanged);
			listCategories.TextChanged += new EventHandler(list_TextChanged);
			textComments.TextChanged += new EventHandler(list_TextChanged);
		}

		protected override void UnwireEvents()
		{
			listContacts.TextChanged -= new EventHandler(list_TextChanged);
			listCategories.TextChanged -= new EventHandler(list_TextChanged);
			textComments.TextChanged -= new EventHandler(list_TextChanged);
			base.UnwireEvents();
		}

		private void list_TextChanged(object sender, EventArgs e)
		{
			Dirty = true;
		}

		/// <summary>
		/// Saves the contacts and categories of the document once the document itself is saved.
		/// </summary>
		protected override void OnSaved(EventArgs e)
		{
			base.OnSaved(e);
			if (!commonFieldsVisible || DataSource.State == 0 || !DataSource.Contains("Class"))
				return;
			DocumentContactList contacts = DataSource.Contacts;
			contacts.Clear();
			foreach (object item in listContacts.Items)
			{
				if (item is DocumentRecord)
					contacts.Add((DocumentRecord)item);
			}
			contacts.Save();
			if (DataSource is DataDocument)
				TypedCategories().Save();
		}

		/// <summary>
		/// Gives the document the categories named in the card's list and returns them.
		/// </summary>
		private DocumentCategoryList TypedCategories()
		{
			DocumentCategoryList categories = ((DataDocument)DataSource).Categories;
			categories.Clear();
			foreach (string name in listCategories.Text.Split(';'))
			{
				if (name.Trim().Length > 0)
					categories.Add(new Category(name.Trim()));
			}
			return categories;
		}

		#endregion

		#region Commands

		/// <summary>
		/// The commands the document adds to the window's Actions menu.
		/// </summary>
		protected virtual ICollection GetActions()
		{
			return null;
		}

		Command[] IPresentationControl.Actions
		{
			get
			{
				ICollection actions = GetActions();
				if (actions == null)
					return null;
				Command[] result = new Command[actions.Count];
				actions.CopyTo(result, 0);
				return result;
			}
		}

		IDataItem IPresentationControl.PrimarySelection
		{
			get { return DataSource; }
		}

		IDictionary IPresentationControl.PresentationDefaults
		{
			get { return null; }
		}

		/// <summary>
		/// Attach keeps a file, a link to a document or the clipboard's picture (as a file) with the saved document and
		/// shows it under the comments.
		/// </summary>
		protected override void OnCommandExecuted(CommandEventArgs e)
		{
			if (!e.Handled && e.Command.CommandID == Commands.AttachID)
			{
				try
				{
					using (AttachmentSelector dialog = new AttachmentSelector())
					{
						if (dialog.ShowDialog(this) == DialogResult.OK)
						{
							if (dialog.FromFile)
								Attachment.Create(DataSource, dialog.Path);
							else if (dialog.FromItem || dialog.FromDocument)
								Attachment.Create(DataSource, dialog.Document.FileAs, dialog.Document);
							else if (dialog.FromClipboard)
							{
								string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Picture.png");
								dialog.Image.Save(path, System.Drawing.Imaging.ImageFormat.Png);
								Attachment.Create(DataSource, path);
								System.IO.File.Delete(path);
							}
							textComments.SetAttachments(Attachment.Browse(DataSource));
						}
					}
				}
				catch (Exception ex)
				{
					if (Common.IsCriticalException(ex))
						throw;
					App.ShowError(ex);
				}
				e.Handled = true;
			}
			base.OnCommandExecuted(e);
		}

		protected override void OnUpdateUI()
		{
			base.OnUpdateUI();
			ParentFrame.CommandManager.EnableCommand(Commands.AttachID, DataSource != null && DataSource.State != 0
				&& textComments.AllowAttachments == AllowAttachmentsState.Yes);
		}

		private void buttonContacts_Click(object sender, EventArgs e)
		{
			try
			{
				using (ContactSelectorDialog dialog = new ContactSelectorDialog())
				{
					if (dialog.ShowDialog(this) == DialogResult.OK && dialog.Selected != null
						&& !listContacts.Items.Contains(dialog.Selected))
					{
						listContacts.Items.Add(dialog.Selected);
						Dirty = true;
					}
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// Opens the category dialog on the document, as the lists' Categories command does; the
		/// card's list then shows the categories picked.
		/// </summary>
		private void buttonCategories_Click(object sender, EventArgs e)
		{
			try
			{
				TypedCategories();
				using (Form dialog = (Form)Activator.CreateInstance(Common.ResolveType("Garrotro.Adf.UI.Dialogs.CategoryDialog, Garrotro.Adf.Business.UI"), DataSource))
				{
					if (dialog.ShowDialog(this) == DialogResult.OK)
						listCategories.Text = ((DataDocument)DataSource).Categories.ToString();
				}
			}
			catch (Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
		}

		#endregion
	}
}
