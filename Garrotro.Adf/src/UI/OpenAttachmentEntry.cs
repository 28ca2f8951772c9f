using System;
using System.IO;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// An attachment a window has opened in another program, with the temporary file it was
	/// written to; the window writes a changed file back when it closes.
	/// </summary>
	public class OpenAttachmentEntry
	{
		private readonly Attachment attachment;
		private readonly string path;
		private readonly DateTime written;

		public OpenAttachmentEntry(Attachment attachment, string path)
		{
			this.attachment = attachment;
			this.path = path;
			written = File.GetLastWriteTimeUtc(path);
		}

		public Attachment Attachment
		{
			get { return attachment; }
		}

		public bool Exists
		{
			get { return File.Exists(path); }
		}

		/// <summary>
		/// Whether the file was saved since it was opened.
		/// </summary>
		public bool IsChanged
		{
			get { return File.GetLastWriteTimeUtc(path) != written; }
		}

		/// <summary>
		/// Whether the file can be read now (it is not held open for writing).
		/// </summary>
		public bool IsValid
		{
			get
			{
				try
				{
					using (File.Open(path, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						return true;
					}
				}
				catch (IOException)
				{
					return false;
				}
			}
		}

		public void Open()
		{
			Attachment.Start(path);
		}

		public void Update()
		{
			attachment.Update(path);
		}

		public void Delete()
		{
			File.Delete(path);
		}
	}
}
