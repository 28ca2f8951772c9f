using System.ComponentModel;

namespace Garrotro.Adf.Dialogs
{
	/// <summary>
	/// The login the user entered; a handler sets Cancel when the connection failed, so the dialog
	/// stays open.
	/// </summary>
	public class ConnectEventArgs : CancelEventArgs
	{
		public ConnectEventArgs(string server, string database, string user, string password)
		{
			Server = server;
			Database = database;
			User = user;
			Password = password;
		}

		public string Server { get; private set; }
		public string Database { get; private set; }
		public string User { get; private set; }
		public string Password { get; private set; }
	}
}
