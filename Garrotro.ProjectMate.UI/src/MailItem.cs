using System;
using System.Data;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// An entry of the user's mailbox: a message about a document (Subject, Type, From, Created,
	/// Comments, and the document it is about). Its kind gives the subject prefix and, through its
	/// EditorAttribute, the editor that shows it.
	/// </summary>
	public class MailItem
	{
		private string subject;
		private string type;
		private string from;
		private DateTime created;
		private string comments;
		private Reference documentReference;

		public MailItem(IDataRecord record)
		{
			subject = Read(record, "Subject") as string;
			type = Read(record, "Type") as string;
			from = Read(record, "From") as string;
			comments = Read(record, "Comments") as string;
			object value = Read(record, "Created");
			created = value is DateTime ? (DateTime)value : DateTime.MinValue;
			value = Read(record, "DocumentID");
			documentReference = new Reference(Read(record, "ClassGuid"), value is DBNull || value == null ? 0 : Convert.ToInt32(value));
		}

		private static object Read(IDataRecord record, string name)
		{
			for (int i = 0; i < record.FieldCount; i++)
			{
				if (string.Equals(record.GetName(i), name, StringComparison.OrdinalIgnoreCase))
					return record.IsDBNull(i) ? null : record.GetValue(i);
			}
			return null;
		}

		/// <summary>
		/// The word put before the subject of this kind of message.
		/// </summary>
		public virtual string Prefix
		{
			get { return string.Empty; }
		}

		public string Subject
		{
			get { return Prefix.Length > 0 ? Prefix + ": " + subject : subject; }
		}

		public string Type
		{
			get { return type; }
		}

		public string From
		{
			get { return from; }
		}

		public DateTime Created
		{
			get { return created; }
		}

		public string Comments
		{
			get { return comments; }
		}

		public Reference DocumentReference
		{
			get { return documentReference; }
		}

		/// <summary>
		/// The editor control of this kind of message.
		/// </summary>
		public Type EditorType
		{
			get
			{
				object[] attributes = GetType().GetCustomAttributes(typeof(EditorAttribute), false);
				return attributes.Length > 0 ? ((EditorAttribute)attributes[0]).EditorType : typeof(MailItemEditor);
			}
		}

		/// <summary>
		/// The document a message is about.
		/// </summary>
		public class Reference
		{
			private object classGuid;
			private int id;

			public Reference(object classGuid, int id)
			{
				this.classGuid = classGuid;
				this.id = id;
			}

			public object ClassGuid
			{
				get { return classGuid; }
			}

			public int Id
			{
				get { return id; }
			}
		}
	}
}
