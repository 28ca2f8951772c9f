using System;
using System.Data.SqlClient;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// A file attached to a document in the database: Create adds it empty, each Write appends to it.
	/// </summary>
	public class SqlBlob : Blob
	{
		private Db db;
		private int id;

		private SqlBlob(Db db, int id)
		{
			this.db = db;
			this.id = id;
		}

		public static SqlBlob Create(short @class, int documentId, string name, Db db)
		{
			using (SqlCommand command = db.BlobCreate)
			using (SqlConnection connection = command.Connection)
			{
				command.Parameters["@Class"].Value = @class;
				command.Parameters["@DocumentID"].Value = documentId;
				command.Parameters["@Name"].Value = name;
				connection.Open();
				command.ExecuteNonQuery();
				return new SqlBlob(db, (int)command.Parameters["@ID"].Value);
			}
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			byte[] data = new byte[count];
			Array.Copy(buffer, offset, data, 0, count);
			using (SqlCommand command = db.BlobWrite)
			using (SqlConnection connection = command.Connection)
			{
				command.Parameters["@ID"].Value = id;
				command.Parameters["@Data"].Value = data;
				connection.Open();
				command.ExecuteNonQuery();
			}
		}
	}
}
