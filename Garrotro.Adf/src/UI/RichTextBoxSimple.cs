/*
 * Gives the rich text box a plain-text or RTF mode that is sent to the native control, its own
 * clipboard keys and right-click menu, link opening limited to web and mail schemes, and a
 * spell-checker view of its text. The Mode setter and OnHandleCreated both go through SetTextMode,
 * so the mode takes effect whether it is set before or after the handle exists. Menu clicks and
 * shortcut keys both end in the private Copy, Cut and Delete.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using Garrotro.Adf.CommandBars;
using MenuItem = Garrotro.Adf.CommandBars.MenuItem;

namespace Garrotro.Adf.UI
{
	public class RichTextBoxSimple : Garrotro.Adf.UI.RichText.RichTextBox, ISpellCheckerTarget
	{
		/// <summary>
		/// These index into contextMenu.MenuItems and match the item order built below, with
		/// separators at 1 and 6, so reordering the menu means updating them.
		/// </summary>
		const int UndoCommand = 0;
		const int CutCommand = 2;
		const int CopyCommand = 3;
		const int PasteCommand = 4;
		const int DeleteCommand = 5;
		const int SelectAllCommand = 7;

		const int WM_USER = 0x400;
		const int EM_SETTEXTMODE = WM_USER + 81;
		const int EM_GETTEXTMODE = WM_USER + 82;
		const int TM_PLAINTEXT = 1;
		const int TM_RICHTEXT = 2;

		private CommentsTextBoxMode _mode = CommentsTextBoxMode.Text;
		private System.ComponentModel.IContainer components;

		[DllImport("user32.dll", EntryPoint = "SendMessageW", ExactSpelling = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr SendMessageW(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

		/// <summary>
		/// Built from the command-bar MenuItem alias so OnMenuItemClick can read each item's
		/// CommandID; the order must match the index constants above.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu = new System.Windows.Forms.ContextMenu(new MenuItem[] {
			new MenuItem(Commands.UndoID),
			new MenuItem("-"),
			new MenuItem(Commands.CutID),
			new MenuItem(Commands.CopyID),
			new MenuItem(Commands.PasteID),
			new MenuItem(Commands.DeleteID),
			new MenuItem("-"),
			new MenuItem(Commands.SelectAllID)
		});

		public RichTextBoxSimple()
		{
			InitializeComponent();
			contextMenu.Popup += new EventHandler(OnMenuPopup);
			foreach (System.Windows.Forms.MenuItem item in contextMenu.MenuItems)
				item.Click += new EventHandler(OnMenuItemClick);
		}

		/// <summary>
		/// The spell checker is always given Unicode plain text, even in Rtf mode, because TextData
		/// reads and writes Text rather than RTF markup.
		/// </summary>
		TextDataFormat ISpellCheckerTarget.TextDataFormat
		{
			get
			{
				return TextDataFormat.UnicodeText;
			}
		}

		string ISpellCheckerTarget.TextData
		{
			get
			{
				return this.Text;
			}
			set
			{
				// Unchanged text is not written back, so a spell check that made no corrections
				// leaves the control's content as it is.
				if (this.Text != value)
				{
					this.Text = value;
				}
			}
		}

		[Browsable(false)]
		public System.Windows.Forms.ContextMenu ContextMenuInternal
		{
			get { return contextMenu; }
		}

		[DefaultValue(CommentsTextBoxMode.Text)]
		[Browsable(true)]
		public CommentsTextBoxMode Mode
		{
			get
			{
				return _mode;
			}
			set
			{
				if (_mode != value)
				{
					_mode = value;
					SetTextMode();
				}
			}
		}

		/// <summary>
		/// Does nothing before the handle exists; OnHandleCreated calls it again at that point, so
		/// a Mode set in the designer or constructor still takes effect.
		/// </summary>
		private void SetTextMode()
		{
			if (IsHandleCreated)
			{
				if (_mode == CommentsTextBoxMode.Rtf)
					SendMessageW(this.Handle, EM_SETTEXTMODE, new IntPtr(TM_RICHTEXT), IntPtr.Zero);
				else
					SendMessageW(this.Handle, EM_SETTEXTMODE, new IntPtr(TM_PLAINTEXT), IntPtr.Zero);
			}
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			SetTextMode();
			base.OnHandleCreated (e);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				this.ContextMenu = contextMenu;
				ShowContextMenu(PointToClient(Control.MousePosition));
			}
			base.OnMouseDown (e);
		}

		private void ShowContextMenu(Point pt)
		{
			contextMenu.Show(this, pt);
		}

		/// <summary>
		/// Only while focused, the usual copy, cut and paste chords and the Apps key are handled
		/// here, and they return true so the key goes no further. Cut is skipped on a read-only
		/// box, but the key is still consumed. If an action throws, the error is shown and the key
		/// falls through to the base handler.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (Focused)
			{
				try
				{
					if (keyData == (Keys.C | Keys.Control) || keyData == (Keys.Insert | Keys.Control))
					{
						this.Copy(); return true;
					}
					else if (keyData == (Keys.X | Keys.Control) || keyData == (Keys.Delete | Keys.Shift))
					{
						if (!this.ReadOnly) this.Cut();
						return true;
					}
					else if (keyData == (Keys.V | Keys.Control) || keyData == (Keys.Insert | Keys.Shift))
					{
						this.Paste(); return true;
					}
					else if (keyData == Keys.Apps)
					{
						this.ShowContextMenu(new Point(0, 0)); // keyboard shortcut for context menu.
						return true;
					}
				}
				catch (Exception ex)
				{
					App.ShowError(ex);
				}

			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		private void OnMenuItemClick(object sender, EventArgs e)
		{
			MenuItem item = sender as MenuItem;
			// The cast to object compares the command by reference, bypassing any == overload;
			// items without a command do nothing.
			if (item != null && (object)item.Command != null)
			{
				CommandID id = item.Command.CommandID;
				if (id == Commands.UndoID) { this.Undo();
				}
				else if (id == Commands.CutID) { this.Cut();
				}
				else if (id == Commands.CopyID) { this.Copy();
				}
				else if (id == Commands.DeleteID) { this.Delete();
				}
				else if (id == Commands.PasteID) { this.Paste();
				}
				else if (id == Commands.SelectAllID) { this.SelectAll();
				}
			}
		}

		private void Cut()
		{
			this.Copy();
			this.Delete();
		}

		/// <summary>
		/// In Text mode only the selected plain string goes to the clipboard, kept after the
		/// application exits; an empty selection copies nothing. In Rtf mode the base copy keeps
		/// formatting.
		/// </summary>
		private void Copy()
		{
			if (Mode == CommentsTextBoxMode.Text)
			{
				if (this.SelectedText.Length > 0)
				{
					System.Windows.Forms.Clipboard.SetDataObject(this.SelectedText, true);
				}
			}
			else
			{
				base.Copy();
			}
		}

		private void Delete()
		{
			if (this.SelectedText.Length > 0)
			{
				this.SelectedText = string.Empty;
			}
		}

		/// <summary>
		/// Recomputed at each popup: Copy needs a selection and Select All needs any text, while
		/// Cut, Delete, Paste and Undo also need the box enabled and writable. Paste is offered
		/// only when the clipboard holds string data.
		/// </summary>
		private void OnMenuPopup(object sender, EventArgs e)
		{
			bool editable = this.Enabled && !this.ReadOnly;
			// Select all
			MenuItem item = (MenuItem)contextMenu.MenuItems[SelectAllCommand];
			item.Command.Enabled = this.Text.Length > 0;
			// Cut
			item = (MenuItem)contextMenu.MenuItems[CutCommand];
			item.Command.Enabled = this.SelectionLength > 0 && editable;
			// Copy
			item = (MenuItem)contextMenu.MenuItems[CopyCommand];
			item.Command.Enabled = this.SelectionLength > 0;
			// Delete as a separate command
			item = (MenuItem)contextMenu.MenuItems[DeleteCommand];
			item.Command.Enabled = this.SelectionLength > 0 && editable;
			// Paste
			item = (MenuItem)contextMenu.MenuItems[PasteCommand];
			IDataObject data = System.Windows.Forms.Clipboard.GetDataObject();
			item.Command.Enabled = data.GetDataPresent(typeof(string)) && editable;
			// Undo
			item = (MenuItem)contextMenu.MenuItems[UndoCommand];
			item.Command.Enabled = this.CanUndo && editable;
		}

		/// <summary>
		/// Critical exceptions are rethrown and others are shown; the finally block still raises
		/// LinkClicked when opening fails or the link is rejected.
		/// </summary>
		protected override void OnLinkClicked(LinkClickedEventArgs e)
		{
			try
			{
				Uri uri;
				if (TryGetLinkUri(e.LinkText, out uri))
				{
					System.Diagnostics.Process.Start(uri.AbsoluteUri);
				}
			}
			catch(Exception ex)
			{
				if (Common.IsCriticalException(ex))
					throw;
				App.ShowError(ex);
			}
			finally
			{
				base.OnLinkClicked (e);
			}
		}

		private static bool TryGetLinkUri(string linkText, out Uri uri)
		{
			uri = null;
			if (string.IsNullOrEmpty(linkText))
				return false;
			string text = linkText.Trim();
			if (!Uri.TryCreate(text, UriKind.Absolute, out uri))
			{
				if (!text.StartsWith("www.", StringComparison.OrdinalIgnoreCase) ||
					!Uri.TryCreate(Uri.UriSchemeHttp + Uri.SchemeDelimiter + text, UriKind.Absolute, out uri))
					return false;
			}
			return uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps ||
				uri.Scheme == Uri.UriSchemeMailto || uri.Scheme == Uri.UriSchemeFtp;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
	}
}
