using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI.Dialogs;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// An attachment of a document: a file kept in the database (adfAttachmentGet,
	/// adfAttachmentDataGet, adfAttachmentDataUpdate) or a link to another document.
	/// </summary>
	public class Attachment
	{
		private readonly int attachmentId;
		private readonly string name;
		private readonly AttachmentType attachmentType;
		private readonly DocumentRecord documentRecord;

		public Attachment(int attachmentId, string name, AttachmentType attachmentType, DocumentRecord documentRecord)
		{
			this.attachmentId = attachmentId;
			this.name = name;
			this.attachmentType = attachmentType;
			this.documentRecord = documentRecord;
		}

		public int AttachmentId
		{
			get { return attachmentId; }
		}

		public string Name
		{
			get { return name; }
		}

		public AttachmentType AttachmentType
		{
			get { return attachmentType; }
		}

		/// <summary>
		/// The linked document of a Document attachment.
		/// </summary>
		public DocumentRecord DocumentRecord
		{
			get { return documentRecord; }
		}

		public override string ToString()
		{
			return name;
		}

		/// <summary>
		/// Reads the attachment with the ID (columns ID, Name, Type, Class, DocumentID).
		/// </summary>
		public static Attachment Load(int id)
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfAttachmentGet"))
				{
					command.Parameters["@ID"].Value = id;
					command.Connection = connection;
					using (AdfDataReader reader = command.ExecuteReader())
					{
						if (!reader.Read())
						{
							throw new ArgumentException(Properties.Resources.CannotRetrieveDocument);
						}
						AttachmentType type = (AttachmentType)Convert.ToInt32(reader["Type"]);
						DocumentRecord record = null;
						if (type == AttachmentType.Document)
						{
							record = DocumentRecord.Load(Convert.ToInt16(reader["Class"]), Convert.ToInt32(reader["DocumentID"]));
						}
						return new Attachment(id, Convert.ToString(reader["Name"]), type, record);
					}
				}
			}
		}

		/// <summary>
		/// The attachments of the document (adfAttachmentBrowse; columns ID, Name, Type, Class, DocumentID).
		/// </summary>
		public static List<Attachment> Browse(IDataItem item)
		{
			List<Attachment> attachments = new List<Attachment>();
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfAttachmentBrowse"))
				{
					command.Parameters["@DocumentClass"].Value = App.DocumentManager.Documents[item.Guid].Class;
					command.Parameters["@DocumentID"].Value = item.ID[0];
					command.Connection = connection;
					using (AdfDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							AttachmentType type = (AttachmentType)Convert.ToInt32(reader["Type"]);
							DocumentRecord record = type == AttachmentType.Document
								? DocumentRecord.Load(Convert.ToInt16(reader["Class"]), Convert.ToInt32(reader["DocumentID"])) : null;
							attachments.Add(new Attachment(Convert.ToInt32(reader["ID"]), Convert.ToString(reader["Name"]), type, record));
						}
					}
				}
			}
			return attachments;
		}

		/// <summary>
		/// Keeps the file with the document as a new attachment named after it.
		/// </summary>
		public static Attachment Create(IDataItem item, string fileName)
		{
			Attachment attachment = Create(item, Path.GetFileName(fileName), null);
			attachment.Update(fileName);
			return attachment;
		}

		/// <summary>
		/// Keeps a new attachment named name with the document: a file whose data follows (Update), or, with a record,
		/// a link to that document.
		/// </summary>
		public static Attachment Create(IDataItem item, string name, DocumentRecord record)
		{
			int id;
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfAttachmentCreate"))
				{
					command.Parameters["@DocumentClass"].Value = App.DocumentManager.Documents[item.Guid].Class;
					command.Parameters["@DocumentID"].Value = item.ID[0];
					command.Parameters["@Name"].Value = name;
					command.Parameters["@LinkClass"].Value = record != null ? (object)record.Class : DBNull.Value;
					command.Parameters["@LinkID"].Value = record != null ? (object)record.ID : DBNull.Value;
					command.Connection = connection;
					command.ExecuteNonQuery();
					id = Convert.ToInt32(command.Parameters["@ID"].Value);
				}
			}
			return new Attachment(id, name, record != null ? AttachmentType.Document : AttachmentType.File, record);
		}

		/// <summary>
		/// Opens the attachment with the ID: a linked document in its window, a file in the
		/// program the system uses for it. Interactively the user may save the file instead.
		/// </summary>
		public static void Open(int id, bool interactive)
		{
			Attachment attachment = Load(id);
			if (attachment.AttachmentType == AttachmentType.Document)
			{
				IDataItem item = App.DocumentManager.Documents[attachment.DocumentRecord.Class].GetByID(new object[] { attachment.DocumentRecord.ID });
				App.WindowManager.Open(item, null);
				return;
			}
			attachment.Open(interactive);
		}

		/// <summary>
		/// Asks whether to open the file or save it (OpenAttachmentDialog) and opens it; returns its path, or an empty
		/// string when it was saved instead, cancelled or there is no file.
		/// </summary>
		public string Open()
		{
			return Open(true);
		}

		/// <summary>
		/// Writes the file to a temporary folder and opens it; returns its path, or an empty
		/// string when there is no file. Interactively the user may save the file instead.
		/// </summary>
		private string Open(bool interactive)
		{
			if (interactive)
			{
				using (OpenAttachmentDialog dialog = new OpenAttachmentDialog())
				{
					dialog.Attachment = this;
					if (dialog.ShowDialog() != DialogResult.Yes)
					{
						return string.Empty;
					}
				}
			}
			string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, Path.GetFileName(name));
			if (!Retrieve(path))
			{
				return string.Empty;
			}
			Start(path);
			return path;
		}

		/// <summary>
		/// Opens the written file in the program the system uses for it; where none does (the shell is Windows-only), the
		/// file stays written.
		/// </summary>
		internal static void Start(string path)
		{
			try
			{
				Process.Start(path);
			}
			catch (System.ComponentModel.Win32Exception)
			{
			}
		}

		/// <summary>
		/// Writes the file to fileName; false when the attachment holds no data.
		/// </summary>
		public bool Retrieve(string fileName)
		{
			byte[] data;
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfAttachmentDataGet"))
				{
					command.Parameters["@ID"].Value = attachmentId;
					command.Connection = connection;
					data = command.ExecuteScalar() as byte[];
				}
			}
			if (data == null)
			{
				return false;
			}
			File.WriteAllBytes(fileName, data);
			return true;
		}

		/// <summary>
		/// Stores the content of the file as the attachment's data.
		/// </summary>
		public void Update(string fileName)
		{
			using (AdfConnection connection = App.Session.CreateConnection())
			{
				connection.Open();
				using (AdfCommand command = App.DataManager.GetCommand("adfAttachmentDataUpdate"))
				{
					command.Parameters["@ID"].Value = attachmentId;
					command.Parameters["@Data"].Value = File.ReadAllBytes(fileName);
					command.Connection = connection;
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
