using System;

namespace Garrotro.Adf.Data
{
	/// <summary>
	/// Keeps the database user whose context a web-service adapter left, for the time the adapter
	/// works as the SQL login.
	/// </summary>
	public class DatabaseUserContextHolder : IDisposable
	{
		public DatabaseUserContextHolder(string databaseUserName)
		{
			DatabaseUserName = databaseUserName;
		}

		public string DatabaseUserName { get; private set; }

		public void Dispose()
		{
		}
	}
}
