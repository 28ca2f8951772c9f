/*
 * Lets the user pick one attachment source: a local file (typed, browsed or dropped), an item or
 * document chosen through selector dialogs, or a bitmap on the clipboard. OnLoad fills the shared
 * image field and trims the layout, panel1_Paint previews that image, and the OK handler checks
 * the chosen source before callers read the From* flags with Path, Document or Image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using Garrotro.Adf.Properties;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	///   Представляет диалоговое окно выбора файла вложения
	/// </summary>
	public partial class AttachmentSelector : Garrotro.Adf.UI.ModalDialog
	{
		/// <summary>
		/// Clipboard bitmap read in OnLoad; null when there was none, which also hides the
		/// clipboard option.
		/// </summary>
		private Bitmap image;

		/// <summary>	Конструктор </summary>
		public AttachmentSelector()
		{
			InitializeComponent();
		}

		private void buttonBrowse_Click( object sender, System.EventArgs e )
		{
			try
			{
				// Cancelling the file dialog leaves any earlier path in the box.
				if (openFileDialog.ShowDialog(this) == DialogResult.OK)
				{
					textFile.Text = openFileDialog.FileName;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		/// <summary> Выбранный файл вложения </summary>
		public string Path
		{
			get { return textFile.Text; }
		}

		/// <summary> Выбранный документ </summary>
		public Garrotro.Adf.Data.DocumentRecord Document
		{
			get
			{
				// Throws InvalidOperationException for the file or clipboard option, so test
				// FromItem or FromDocument first.
				if (radioItem.Checked)
				{
					return refItem.SelectedItem;
				}
				else if (radioDocument.Checked)
				{
					return refDocument.SelectedItem;
				}
				else
				{
					throw new InvalidOperationException();
				}
			}
		}

		/// <summary>	Вызывает событие Load </summary>
		/// <param name="e"> Аргументы события </param>
		protected override void OnLoad( EventArgs e )
		{
			IDataObject data = Clipboard.GetDataObject();
			if ( data != null )
			{
				image = (Bitmap)data.GetData(typeof(Bitmap));
			}

			if ( image == null )
			{
				radioClipboard.Enabled = false;
				// Span from the clipboard radio's top to the preview panel's bottom; the group box
				// and form both shrink by it.
				int height = panel1.Bottom - ( radioClipboard.Top );
				groupBox1.Height -= height;
				this.Height -= height;
				radioClipboard.Visible = false;
				panel1.Visible = false;
			}
			else
			{
				radioClipboard.Checked = true;
			}

			if (App.Session.User.HasAccess("AccessToPublicFolders"))
			{
				// ok
			}
			else
			{
				// Without the access right the document row is hidden and the controls below it
				// move up by the row gap; the clipboard controls move too, even if already hidden.
				int delta = radioFile.Top - radioDocument.Top;
				groupBox1.Height -= delta;
				this.Height -= delta;
				radioFile.Location = new Point(radioFile.Location.X, radioFile.Location.Y - delta);
				textFile.Location = new Point(textFile.Location.X, textFile.Location.Y - delta);
				buttonBrowse.Location = new Point(buttonBrowse.Location.X, buttonBrowse.Location.Y - delta);
				radioClipboard.Location = new Point(radioClipboard.Location.X, radioClipboard.Location.Y - delta);
				panel1.Location = new Point(panel1.Location.X, panel1.Location.Y - delta);
				radioDocument.Visible = false;
				refDocument.Visible = false;
				buttonSelectDocument.Visible = false;
			}

			// Base Load runs after these adjustments, so Load handlers see the final layout.
			base.OnLoad(e);
		}

		private void panel1_Paint( object sender, PaintEventArgs e )
		{
			if ( image != null )
			{
				e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;
				e.Graphics.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;

				Rectangle rect = panel1.ClientRectangle;
				// The larger ratio fits the whole image while keeping its aspect; a 400x200 image
				// in a 100x100 panel gives scale 4 and is drawn 100x50 at the top-left.
				float scale = Math.Max((float)image.Width / (float)rect.Width, (float)image.Height / (float)rect.Height);
				rect.Width = (int)(image.Width / scale);
				rect.Height = (int)(image.Height / scale);
				e.Graphics.DrawImage(image, rect);
			}
		}

		/// <summary> Выбран ли файл </summary>
		public bool FromFile { get { return radioFile.Checked; } }

		/// <summary> Выбрано системное вложение </summary>
		public bool FromItem { get { return radioItem.Checked; } }

		/// <summary> Выбран документ системы ADF.NET </summary>
		public bool FromDocument { get { return radioDocument.Checked; } }

		/// <summary> Выбран из буфера обмена </summary>
		public bool FromClipboard { get { return radioClipboard.Checked; } }

		/// <summary> Изображение из буфера обмена </summary>
		public Bitmap Image { get { return image; } }

		private void buttonOK_Click(object sender, EventArgs e)
		{
			try
			{
				// buttonOK carries DialogResult.OK and would close the form; setting None on a
				// failed check keeps it open. The clipboard choice is not checked.
				if ( radioFile.Checked )
				{
					string path = textFile.Text;
					if ( File.Exists(path) )
					{
						
					}
					else
					{
						App.ShowError( Resources.AS_SelectFile );
						this.DialogResult = DialogResult.None;
					}
				}
				else if (radioDocument.Checked)
				{
					if (refDocument.SelectedItem != null)
					{
						
					}
					else
					{
						App.ShowError(Resources.AS_SelectDocument);
						this.DialogResult = DialogResult.None;
					}
				}
				else if (radioItem.Checked)
				{
					if (refItem.SelectedItem != null)
					{
						
					}
					else
					{
						App.ShowError(Resources.AS_SelectItem);
						this.DialogResult = DialogResult.None;
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void textFile_DragEnter(object sender, DragEventArgs e)
		{
			try
			{
				// Only drags carrying the wide-character file name format get the copy effect;
				// other data is refused.
				if ( e.Data.GetDataPresent("FileNameW") )
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void textFile_DragOver(object sender, DragEventArgs e)
		{
			try
			{
				if ( e.Data.GetDataPresent("FileNameW") )
				{
					e.Effect = DragDropEffects.Copy;
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void textFile_DragDrop(object sender, DragEventArgs e)
		{
			try
			{
				// Only the first dropped file is used, and the drop switches to the file option.
				string[] files = (string[])e.Data.GetData("FileNameW");
				if ( files.Length > 0 )
				{
					radioFile.Checked = true;
					textFile.Text = files[0];
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		private void buttonSelectItem_Click(object sender, EventArgs e)
		{
			try
			{
				// The item option becomes active even if the picker is then cancelled.
				radioItem.Checked = true;
				using ( Garrotro.Adf.UI.Dialogs.DocumentSelectorDialog dlg = new Garrotro.Adf.UI.Dialogs.DocumentSelectorDialog() )
				{
					if ( dlg.ShowDialog(this) == DialogResult.OK )
					{
						refItem.SelectedItem = dlg.SelectedItem;
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}

		protected override void OnUpdateUI(EventArgs e)
		{
			base.OnUpdateUI(e);
			textFile.Enabled = radioFile.Checked;
			buttonBrowse.Enabled = radioFile.Checked;
			refItem.Enabled = radioItem.Checked;
			buttonSelectItem.Enabled = radioItem.Checked;
			refDocument.Enabled = radioDocument.Checked;
			buttonSelectDocument.Enabled = radioDocument.Checked;
		}

		private void buttonSelectDocument_Click(object sender, EventArgs e)
		{
			try
			{
				// The selector type is found by name at run time and its SelectedItem read through
				// TypeDescriptor; a failure to load it surfaces as an exception shown by the
				// handler below.
				Type t = Type.GetType("Garrotro.ProjectMate.Folder.UI.FileAttachmentSelectorDialog, Garrotro.ProjectMate.Folder.UI");
				using (Form form = (Form)Activator.CreateInstance(t))
				{
					if (form.ShowDialog() == DialogResult.OK)
					{
						Garrotro.Adf.Data.DocumentRecord item = (Garrotro.Adf.Data.DocumentRecord)System.ComponentModel.TypeDescriptor.GetProperties(form)["SelectedItem"].GetValue(form);
						refDocument.SelectedItem = item;
					}
				}
			}
			catch (Exception ex)
			{
				App.ShowError(ex);
			}
		}
	}
}
