using System;
using System.Collections.Generic;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Data of an executed command. A handler that does the command's work sets Handled; callers
	/// may pass values to the handler through Parameters.
	/// </summary>
	public class CommandEventArgs : EventArgs
	{
		private readonly Command command;
		private readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		private bool handled;

		public CommandEventArgs(Command command)
		{
			this.command = command;
		}

		public Command Command
		{
			get { return command; }
		}

		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}

		public Dictionary<string, object> Parameters
		{
			get { return parameters; }
		}
	}
}
