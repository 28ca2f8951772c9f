using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A sticker note window: a caption, the note text in the note's color and the creator and
	/// time at the bottom. Its menu (the caption's button or a right click) creates, replies to,
	/// forwards, prints and deletes notes, changes the color and saves and closes; subclasses do
	/// the work in the On* methods.
	/// </summary>
	public class NotesWindow : Form
	{
		protected Label labelCaption;
		protected TextBox textNotes;
		protected Label labelCreator;
		protected Label labelCreatedTime;
		protected ContextMenuStrip menuNote;
		protected ToolStripMenuItem itemCreate;
		protected ToolStripMenuItem itemReply;
		protected ToolStripMenuItem itemForward;
		protected ToolStripMenuItem printToolStripMenuItem;
		protected ToolStripMenuItem itemDelete;
		protected ToolStripMenuItem itemColor;
		protected ToolStripMenuItem itemSaveAndClose;

		private Panel panelHeader;
		private Panel panelFooter;
		private Button buttonMenu;
		private NoteColor noteColor = NoteColor.Yellow;

		public NotesWindow()
		{
			labelCaption = new Label();
			textNotes = new TextBox();
			labelCreator = new Label();
			labelCreatedTime = new Label();
			menuNote = new ContextMenuStrip();
			itemCreate = new ToolStripMenuItem("New Note", null, delegate { OnCreate(EventArgs.Empty); });
			itemReply = new ToolStripMenuItem("Reply", null, delegate { OnReply(EventArgs.Empty); });
			itemForward = new ToolStripMenuItem("Forward", null, delegate { OnForward(EventArgs.Empty); });
			printToolStripMenuItem = new ToolStripMenuItem("Print", null, delegate { OnPrint(EventArgs.Empty); });
			itemDelete = new ToolStripMenuItem("Delete", null, delegate { OnDelete(EventArgs.Empty); });
			itemColor = new ToolStripMenuItem("Color");
			itemSaveAndClose = new ToolStripMenuItem("Save and Close", null, delegate { SaveAndClose(); });
			panelHeader = new Panel();
			panelFooter = new Panel();
			buttonMenu = new Button();
			SuspendLayout();

			foreach (NoteColor color in Enum.GetValues(typeof(NoteColor)))
			{
				ToolStripMenuItem item = new ToolStripMenuItem(color.ToString());
				item.Tag = color;
				item.Click += new EventHandler(colorItem_Click);
				itemColor.DropDownItems.Add(item);
			}
			menuNote.Items.AddRange(new ToolStripItem[] {
				itemCreate, new ToolStripSeparator(), itemReply, itemForward, printToolStripMenuItem,
				itemDelete, new ToolStripSeparator(), itemColor, new ToolStripSeparator(), itemSaveAndClose });
			menuNote.Opening += new CancelEventHandler(menuNote_Opening);

			buttonMenu.Dock = DockStyle.Right;
			buttonMenu.FlatStyle = FlatStyle.Flat;
			buttonMenu.FlatAppearance.BorderSize = 0;
			buttonMenu.Text = "...";
			buttonMenu.Width = 24;
			buttonMenu.TabStop = false;
			buttonMenu.Click += new EventHandler(buttonMenu_Click);

			labelCaption.Dock = DockStyle.Fill;
			labelCaption.TextAlign = ContentAlignment.MiddleLeft;
			labelCaption.Font = new Font(Font, FontStyle.Bold);
			labelCaption.AutoEllipsis = true;

			panelHeader.Dock = DockStyle.Top;
			panelHeader.Height = 22;
			panelHeader.Controls.Add(labelCaption);
			panelHeader.Controls.Add(buttonMenu);

			textNotes.Dock = DockStyle.Fill;
			textNotes.Multiline = true;
			textNotes.BorderStyle = BorderStyle.None;
			textNotes.ScrollBars = ScrollBars.Vertical;
			textNotes.AcceptsReturn = true;
			textNotes.ContextMenuStrip = menuNote;

			labelCreator.Dock = DockStyle.Left;
			labelCreator.AutoSize = true;
			labelCreatedTime.Dock = DockStyle.Right;
			labelCreatedTime.AutoSize = true;
			panelFooter.Dock = DockStyle.Bottom;
			panelFooter.Height = 18;
			panelFooter.Controls.Add(labelCreator);
			panelFooter.Controls.Add(labelCreatedTime);

			Controls.Add(textNotes);
			Controls.Add(panelFooter);
			Controls.Add(panelHeader);
			ContextMenuStrip = menuNote;
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;
			ClientSize = new Size(329, 210);
			ApplyColor();
			ResumeLayout(false);
		}

		/// <summary>
		/// The color of the note; changing it raises OnNoteColorChanged.
		/// </summary>
		[DefaultValue(NoteColor.Yellow)]
		public NoteColor NoteColor
		{
			get { return noteColor; }
			set
			{
				if (noteColor != value)
				{
					noteColor = value;
					ApplyColor();
					OnNoteColorChanged(EventArgs.Empty);
				}
			}
		}

		private void ApplyColor()
		{
			Color back;
			switch (noteColor)
			{
				case NoteColor.Blue:
					back = Color.FromArgb(205, 230, 255);
					break;
				case NoteColor.Green:
					back = Color.FromArgb(205, 255, 205);
					break;
				case NoteColor.Pink:
					back = Color.FromArgb(255, 215, 230);
					break;
				case NoteColor.White:
					back = Color.White;
					break;
				default:
					back = Color.FromArgb(255, 255, 180);
					break;
			}
			BackColor = back;
			textNotes.BackColor = back;
			panelHeader.BackColor = System.Windows.Forms.ControlPaint.Dark(back, 0.05F);
			foreach (ToolStripMenuItem item in itemColor.DropDownItems)
			{
				item.Checked = (NoteColor)item.Tag == noteColor;
			}
		}

		private void colorItem_Click(object sender, EventArgs e)
		{
			NoteColor = (NoteColor)((ToolStripItem)sender).Tag;
		}

		private void buttonMenu_Click(object sender, EventArgs e)
		{
			menuNote.Show(buttonMenu, new Point(0, buttonMenu.Height));
		}

		private void menuNote_Opening(object sender, CancelEventArgs e)
		{
			ApplyColor();
		}

		protected virtual void OnNoteColorChanged(EventArgs e)
		{
		}

		protected virtual void OnCreate(EventArgs e)
		{
		}

		protected virtual void OnReply(EventArgs e)
		{
		}

		protected virtual void OnForward(EventArgs e)
		{
		}

		protected virtual void OnPrint(EventArgs e)
		{
		}

		protected virtual void OnDelete(EventArgs e)
		{
		}

		/// <summary>
		/// Saves the note and closes the window.
		/// </summary>
		protected virtual void SaveAndClose()
		{
			Close();
		}
	}
}
