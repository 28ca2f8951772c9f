using System;
using System.Data;
using System.IO;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Streams over a binary value kept in the database (a document version's data).
	/// </summary>
	public static class SqlStream
	{
		public static Stream OpenRead(SqlStreamSettings settings)
		{
			using (AdfCommand command = CreateCommand(settings, "SELECT [{0}] FROM [{1}] WHERE [{2}] = @Key"))
			{
				byte[] data = command.ExecuteScalar() as byte[];
				return new MemoryStream(data ?? new byte[0], false);
			}
		}

		/// <summary>
		/// The data written is stored when the stream is flushed; a stream closed without a flush
		/// leaves the value as it was.
		/// </summary>
		public static Stream OpenWrite(SqlStreamSettings settings)
		{
			return new WriteStream(settings);
		}

		/// <summary>
		/// Copies the source into the target with the progress shown; false when the user cancelled
		/// the copy (the target is then not flushed).
		/// </summary>
		public static bool Copy(Stream source, Stream target, int bufferSize, ICopyProgress progress)
		{
			bool cancelled = false;
			EventHandler cancel = delegate { cancelled = true; };
			progress.Cancel += cancel;
			try
			{
				progress.Initialize((int)source.Length);
				byte[] buffer = new byte[bufferSize];
				int read;
				while ((read = source.Read(buffer, 0, buffer.Length)) > 0)
				{
					if (cancelled)
						return false;
					target.Write(buffer, 0, read);
					progress.Progress(read);
				}
				target.Flush();
				return true;
			}
			finally
			{
				progress.Cancel -= cancel;
				progress.Complete();
			}
		}

		private static AdfCommand CreateCommand(SqlStreamSettings settings, string format)
		{
			AdfCommand command = new AdfCommand(string.Format(format, settings.Column, settings.Table, settings.KeyColumn),
				(AdfConnection)settings.Connection);
			command.CommandType = CommandType.Text;
			command.Parameters.AddWithValue("@Key", settings.Key);
			return command;
		}

		private class WriteStream : MemoryStream
		{
			private readonly SqlStreamSettings settings;

			public WriteStream(SqlStreamSettings settings)
			{
				this.settings = settings;
			}

			public override void Flush()
			{
				using (AdfCommand command = CreateCommand(settings, "UPDATE [{1}] SET [{0}] = @Data WHERE [{2}] = @Key"))
				{
					command.Parameters.Add("@Data", SqlDbType.VarBinary, -1).Value = ToArray();
					command.ExecuteNonQuery();
				}
			}
		}
	}
}
