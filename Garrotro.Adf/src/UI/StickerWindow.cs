/*
 * A topmost note window showing one StickerDocument. Assigning DataSource subscribes to the
 * document's Deleted event, which closes the window, and fills the caption, text, color, creator,
 * time and position; edits after that set a dirty flag. Escape and SaveAndClose copy the text,
 * position and color back and save the document. Positions are kept in monitor-relative,
 * DPI-unscaled units through LocalBounds. OpenUnread, OnCreate and OnReply open further windows on
 * other documents.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using Garrotro.Adf.Data;
using Garrotro.Adf.CommandBars;
using Garrotro.Adf.Dialogs;

namespace Garrotro.Adf.UI
{
	public class StickerWindow : NotesWindow
	{
		private static bool OpenRecursive;
		private StickerDocument dataSource;
		/// <summary>
		/// Returned by ShowWithoutActivation; OpenUnread sets it before Show so unread notes appear
		/// without taking focus.
		/// </summary>
		private bool showWithoutActivation;
		/// <summary>
		/// True while a DataSource is being loaded, so the color taken from the document is not
		/// saved as the default sticker color in OnNoteColorChanged.
		/// </summary>
		private bool dataInitialization;
		private bool dirty;

		public StickerWindow()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && dataSource != null)
			{
				dataSource.Deleted -= dataSource_Deleted;
			}
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		public static StickerWindow OpenUnread()
		{
			// Guards against re-entry while a window is being shown; a nested call returns null.
			// Every unread note is shown, as GetUnread marks them all read; the last window is returned.
			if (!OpenRecursive)
			{
				OpenRecursive = true;
				try
				{
					StickerWindow sticker = null;
					StickerDocument[] documents = StickerDocument.GetUnread();
					foreach (StickerDocument document in documents)
					{
						sticker = new StickerWindow();
						sticker.showWithoutActivation = true;
						sticker.DataSource = document;
						sticker.Show();
					}
					// With no unread notes the loop never runs and null is returned, just as for a
					// nested call.
					return sticker;
				}
				finally
				{
					OpenRecursive = false;
				}
			}
			return null;
		}

		protected override void OnNoteColorChanged(EventArgs e)
		{
			if (!dataInitialization)
				App.Settings.StickerColor = NoteColor;
			base.OnNoteColorChanged(e);
		}

		protected override bool ShowWithoutActivation
		{
			get { return showWithoutActivation; }
		}

		public StickerDocument DataSource
		{
			get
			{
				return dataSource;
			}
			set
			{
				// The old document is detached first so its deletion no longer closes this window;
				// the flag below is cleared in finally even if loading throws.
				if (dataSource != null)
				{
					dataSource.Deleted -= dataSource_Deleted;
				}
				this.dataSource = value;
				if (dataSource != null)
				{
					dataSource.Deleted += dataSource_Deleted;
				}
				dataInitialization = true;
				try
				{
					this.OnDataSourceChanged(EventArgs.Empty);
				}
				finally
				{
					dataInitialization = false;
				}
			}
		}

		private void dataSource_Deleted(object sender, EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// TextChanged is unhooked while fields are filled so that loading the text does not mark
		/// the note dirty; it is rehooked in finally.
		/// </summary>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			this.textNotes.TextChanged -= textNotes_TextChanged;
			try
			{
				// A new note names its recipient in the caption only when the recipient is someone
				// other than the creator; printing is hidden for it, since OnPrint looks the note
				// up by Id.
				if (DataSource.State == RowState.New)
				{
					if (DataSource.Recipient.Id != DataSource.CreatedBy.Id)
					{
						this.Text = DataSource.Recipient.DisplayName + " - " + Properties.Resources.StickerTitle;
						labelCaption.Text = DataSource.Recipient.DisplayName;
					}
					else
					{
						this.Text = Properties.Resources.StickerTitle;
						labelCaption.Text = "";
					}
					printToolStripMenuItem.Available = false;
					printToolStripMenuItem.Enabled = false;
				}
				else
				{
					this.Text = dataSource.FileAs + " - " + Properties.Resources.StickerTitle;
					labelCaption.Text = dataSource.FileAs;
					printToolStripMenuItem.Available = true;
					printToolStripMenuItem.Enabled = true;
				}
				this.textNotes.Text = dataSource.Comments;
				this.NoteColor = dataSource.Color;
				this.labelCreatedTime.Text = string.Format("{0:d} {0:t}", dataSource.Created);
				this.labelCreator.Text = dataSource.CreatedBy.DisplayName;
				if (dataSource.Bounds != Rectangle.Empty)
					this.LocalBounds = dataSource.Bounds;
				this.itemReply.Enabled = !(dataSource.CreatedBy.Id == App.Session.User.ID);
				this.dirty = false;
			}
			finally
			{
				this.textNotes.TextChanged += textNotes_TextChanged;
			}
		}

		private void textNotes_TextChanged(object sender, EventArgs e)
		{
			dirty = true;
		}

		/// <summary>
		/// On Escape, blank text closes without saving; an unchanged note, or a No answer to the
		/// save question, closes and discards; any other answer saves and closes.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			if (keyData == Keys.Escape)
			{
				if (textNotes.Text.Trim().Length == 0)
				{
					this.Close();
				}
				else if (!dirty || App.Question(Properties.Resources.SaveSticker) == DialogResult.No)
				{
					Close();
				}
				else
				{
					SaveAndClose();
				}
				return true;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		/// <summary>
		/// Whitespace-only text is not saved, but the window still closes; if saving throws, the
		/// error is shown and Close is skipped, so the window stays open.
		/// </summary>
		protected sealed override void SaveAndClose()
		{
			try
			{
				if (textNotes.Text.Trim().Length > 0)
					OnSave(EventArgs.Empty);
				this.Close();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary>
		/// The getter subtracts the window's monitor origin and divides by the DPI scale,
		/// truncating: with ScaleX 1.5, monitor X 1920, window X 2070 and width 300, it gives X 100
		/// and width 200. Without a monitor the origin is 0,0.
		/// </summary>
		private Rectangle LocalBounds
		{
			get
			{
				Monitor m = Monitor.FromControl(this);
				Point pt = new Point();
				if (m != null)
				{
					pt = new Point(m.Bounds.X, m.Bounds.Y);
				}
				return new Rectangle(
				(int)((this.Bounds.X - pt.X) / SystemParameters.ScaleX),
				(int)((this.Bounds.Y - pt.Y) / SystemParameters.ScaleY),
				(int)(this.Bounds.Width / SystemParameters.ScaleX),
				(int)(this.Bounds.Height / SystemParameters.ScaleY));
			}
			set
			{
				// This reverses the getter with rounding: 100 × 1.5 + 0.5 = 150.5 becomes 150.
				value = new Rectangle(
					(int)(value.Left * SystemParameters.ScaleX + 0.5F),
					(int)(value.Top * SystemParameters.ScaleY + 0.5F),
					(int)(value.Width * SystemParameters.ScaleX + 0.5F),
					(int)(value.Height * SystemParameters.ScaleY + 0.5F));

				Rectangle rcMonitor;
				Point ptMonitor;
				// The position is placed relative to the main form's monitor, or to the primary
				// work area when there is no main form or this window is the main form.
				if (App.Context.MainForm != null && this != App.Context.MainForm)
				{
					Monitor m = Monitor.FromControl(App.Context.MainForm);
					rcMonitor = m.WorkingArea;
					ptMonitor = m.Bounds.Location;
				}
				else
				{
					rcMonitor = SystemInformation.WorkingArea;
					ptMonitor = Point.Empty;
				}
				int left = value.X + ptMonitor.X;
				int top = value.Y + ptMonitor.Y;
				int right = left + value.Width;
				int bottom = top + value.Height;
				// The window is clamped to the work area, bottom and right first, then top and
				// left, so the top-left corner wins when the window is too large. With a work-area
				// bottom of 1040, top 900 and height 300, top becomes 740.
				if (bottom > rcMonitor.Bottom) top = rcMonitor.Bottom - value.Height;
				if (right > rcMonitor.Right) left = rcMonitor.Right - value.Width;
				if (top < rcMonitor.Top) top = rcMonitor.Top;
				if (left < rcMonitor.Left) left = rcMonitor.Left;
				this.SetBoundsCore(left, top, value.Width, value.Height, BoundsSpecified.All);
			}
		}

		protected virtual void OnSave(EventArgs e)
		{
			if (DataSource != null)
			{
				// All fields are set before Save so the stored note gets the current text, scaled
				// bounds and color.
				DataSource.Comments = textNotes.Text;
				DataSource.Bounds   = LocalBounds;
				DataSource.Color    = NoteColor;
				DataSource.Save();
			}
		}

		protected override void OnCreate(EventArgs e)
		{
			try
			{
				StickerDocument document = new StickerDocument();
				StickerWindow sticker = new StickerWindow();
				sticker.DataSource = document;
				sticker.Show();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnDelete(EventArgs e)
		{
			try
			{
				if (DataSource != null && DataSource.State != RowState.New)
				{
					DataSource.Delete();
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnForward(EventArgs e)
		{
			App.ShowError("Не реализованно");
		}

		protected override void OnReply(EventArgs e)
		{
			try
			{
				StickerDocument document = new StickerDocument();
				// Recipient is set before DataSource so the New branch of OnDataSourceChanged can
				// show it in the caption when it differs from the creator.
				document.Recipient = this.DataSource.CreatedBy;
				StickerWindow sticker = new StickerWindow();
				sticker.DataSource = document;
				sticker.Show();
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnPrint(EventArgs e)
		{
			try
			{
				Document document = App.DocumentManager.Documents["Adf.Sticker"];
				IDataItem item = document.GetByID(DataSource.Id);
				document.Print(item, false);
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Stored before base.OnClosing, so it is written even if a handler then cancels the
			// close.
			App.Settings.StickerBounds = LocalBounds;
			base.OnClosing(e);
		}

		protected override CreateParams CreateParams
		{
			get
			{
				CreateParams createParams = base.CreateParams;
				// The drop shadow follows the system setting; topmost is always added.
				if (SystemParameters.DropShadowEnabled)
					createParams.ClassStyle |= 0x00020000; /* CS_DROPSHADOW */
				createParams.ExStyle |= 0x00000008; /* WS_EX_TOPMOST */
				return createParams;
			}
		}

		#region Component Designer generated code
		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			//textNotes
			//
			this.textNotes.MaxLength = 2048;
			//
			//StickerWindow
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.ClientSize = new System.Drawing.Size(329, 210);
			this.Name = "StickerWindow";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

	}
}
