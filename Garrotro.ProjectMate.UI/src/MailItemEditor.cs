using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Shows the mail item chosen in the mailbox: its subject, kind, sender, date, comments and a
	/// link to its document. Editors of particular kinds add their own fields and toolbar.
	/// </summary>
	public class MailItemEditor : UserControl
	{
		protected PictureBox pictureIcon;
		protected Label label1;
		protected TextBoxEx textSubject;
		protected Label label2;
		protected TextBoxEx textType;
		protected Label label3;
		protected TextBoxEx textFrom;
		protected Label label4;
		protected TextBoxEx textCreated;
		protected LinkLabel linkDocument;
		protected TextBoxEx textComments;
		private MailItem selectedItem;

		public MailItemEditor()
		{
			pictureIcon = new PictureBox();
			label1 = new Label();
			textSubject = new TextBoxEx();
			label2 = new Label();
			textType = new TextBoxEx();
			label3 = new Label();
			textFrom = new TextBoxEx();
			label4 = new Label();
			textCreated = new TextBoxEx();
			linkDocument = new LinkLabel();
			textComments = new TextBoxEx();
			SuspendLayout();
			pictureIcon.SetBounds(4, 4, 32, 32);
			Label[] labels = { label1, label2, label3, label4 };
			TextBoxEx[] boxes = { textSubject, textType, textFrom, textCreated };
			string[] captions = { "Subject:", "Type:", "From:", "Created:" };
			for (int i = 0; i < 4; i++)
			{
				labels[i].Text = captions[i];
				labels[i].SetBounds(44, 6 + i * 24, 70, 16);
				boxes[i].ReadOnly = true;
				boxes[i].SetBounds(118, 4 + i * 24, 300, 21);
				boxes[i].Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			}
			linkDocument.SetBounds(44, 102, 374, 16);
			linkDocument.LinkClicked += new LinkLabelLinkClickedEventHandler(linkDocument_LinkClicked);
			textComments.Multiline = true;
			textComments.ReadOnly = true;
			textComments.SetBounds(4, 124, 414, 120);
			textComments.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			Controls.AddRange(new Control[] { pictureIcon, label1, textSubject, label2, textType, label3, textFrom, label4, textCreated, linkDocument, textComments });
			Size = new Size(422, 250);
			ResumeLayout(false);
		}

		/// <summary>
		/// The mail item shown.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MailItem SelectedItem
		{
			get { return selectedItem; }
			set
			{
				selectedItem = value;
				OnSelectedItemChanged(EventArgs.Empty);
			}
		}

		/// <summary>
		/// The editor's own toolbar, if it has one.
		/// </summary>
		public virtual ToolStrip ToolStrip
		{
			get { return null; }
		}

		protected virtual void OnSelectedItemChanged(EventArgs e)
		{
			textSubject.Text = selectedItem == null ? string.Empty : selectedItem.Subject;
			textType.Text = selectedItem == null ? string.Empty : selectedItem.Type;
			textFrom.Text = selectedItem == null ? string.Empty : selectedItem.From;
			textCreated.Text = selectedItem == null || selectedItem.Created == DateTime.MinValue ? string.Empty : selectedItem.Created.ToString("g");
			textComments.Text = selectedItem == null ? string.Empty : selectedItem.Comments;
			linkDocument.Text = selectedItem == null ? string.Empty : selectedItem.Subject;
		}

		private void linkDocument_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				if (selectedItem != null && selectedItem.DocumentReference.ClassGuid != null)
				{
					Garrotro.Adf.App.WindowManager.Open(Garrotro.Adf.App.DocumentManager.Documents[new Guid(selectedItem.DocumentReference.ClassGuid.ToString())].GetByID(selectedItem.DocumentReference.Id), null);
				}
			}
			catch (Exception ex)
			{
				Garrotro.Adf.App.ShowError(ex);
			}
		}
	}
}
