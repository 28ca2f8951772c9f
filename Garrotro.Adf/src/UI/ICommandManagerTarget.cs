namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A window whose commands can be run by ID or by name.
	/// </summary>
	public interface ICommandManagerTarget
	{
		bool CanExecuteCommand(CommandID commandId);
		bool CanExecuteCommand(string commandName);
		bool ExecuteCommand(CommandID commandId);
		bool ExecuteCommand(string commandName);
	}
}
