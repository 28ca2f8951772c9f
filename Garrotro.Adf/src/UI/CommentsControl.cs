using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// The comments of a document with the list of its attachments under them.
	/// </summary>
	public class CommentsControl : UserControl
	{
		public CommentsTextBox textComments;
		public TextListBox textAttachments;
		private AllowAttachmentsState allowAttachments = AllowAttachmentsState.Yes;

		public CommentsControl()
		{
			textComments = new CommentsTextBox();
			textAttachments = new TextListBox();
			SuspendLayout();
			textComments.Name = "textComments";
			textComments.Dock = DockStyle.Fill;
			textComments.TextChanged += delegate(object sender, EventArgs e) { OnTextChanged(e); };
			textAttachments.Name = "textAttachments";
			textAttachments.Dock = DockStyle.Bottom;
			textAttachments.Height = 21;
			textAttachments.ReadOnly = true;
			textAttachments.Visible = false;
			Controls.Add(textComments);
			Controls.Add(textAttachments);
			ResumeLayout(false);
		}

		[Browsable(true), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get { return textComments.Text; }
			set { textComments.Text = value; }
		}

		public bool ReadOnly
		{
			get { return textComments.ReadOnly; }
			set { textComments.ReadOnly = value; }
		}

		[DefaultValue(false)]
		public bool AllowNotes { get; set; }

		public int MaxLength
		{
			get { return textComments.MaxLength; }
			set { textComments.MaxLength = value; }
		}

		/// <summary>
		/// How the comments are held: plain text, rich text or text with hyperlinks.
		/// </summary>
		public CommentsView View
		{
			get { return (CommentsView)textComments.Mode; }
			set { textComments.Mode = (CommentsTextBoxMode)value; }
		}

		public RichTextBoxScrollBars ScrollBars
		{
			get { return textComments.ScrollBars; }
			set { textComments.ScrollBars = value; }
		}

		public new BorderStyle BorderStyle
		{
			get { return textComments.BorderStyle; }
			set { textComments.BorderStyle = value; }
		}

		public AllowAttachmentsState AllowAttachments
		{
			get { return allowAttachments; }
			set
			{
				allowAttachments = value;
				textAttachments.Visible = value != AllowAttachmentsState.No && textAttachments.Items.Count > 0;
			}
		}

		/// <summary>
		/// Shows the attachments in the strip under the comments; the strip shows while it holds any.
		/// </summary>
		public void SetAttachments(IEnumerable attachments)
		{
			textAttachments.Items.Clear();
			foreach (object attachment in attachments)
				textAttachments.Items.Add(attachment);
			AllowAttachments = allowAttachments;
		}
	}
}
