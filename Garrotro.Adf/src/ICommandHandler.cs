using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf
{
	/// <summary>
	/// Receives the commands of a frame window and keeps their states up to date.
	/// </summary>
	public interface ICommandHandler
	{
		void OnCommandExecuted(CommandEventArgs e);
		void OnQueryCommandText(QueryCommandTextEventArgs e);
		void OnUpdateUI();
	}
}
