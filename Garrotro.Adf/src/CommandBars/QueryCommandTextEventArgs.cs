using System;

namespace Garrotro.Adf.CommandBars
{
	/// <summary>
	/// Asks the owner of a command for the text to show; Text starts as the command's own text.
	/// </summary>
	public class QueryCommandTextEventArgs : EventArgs
	{
		private readonly Command command;
		private string text;

		public QueryCommandTextEventArgs(Command command)
		{
			this.command = command;
			this.text = command.Text;
		}

		public Command Command
		{
			get { return command; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}
	}
}
