using Garrotro.Adf.CommandBars;

namespace Garrotro.Adf.UI
{
	/// <summary>
	/// A browser control extension that handles a command for the selected row first.
	/// </summary>
	public interface ICustomCommandHanler
	{
		void HandleCommand(object documentClass, object id, CommandEventArgs e);
	}
}
