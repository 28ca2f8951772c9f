using Garrotro.Adf;
using Garrotro.Adf.CommandBars;

namespace Garrotro.ProjectMate.Data.Import.Wizard
{
	/// <summary>
	/// Handler of the import command (an InvokeHandler job of the application definition).
	/// </summary>
	public static class CommandHandler
	{
		public static void ImportData(IContext context, CommandEventArgs e, string argument)
		{
			new Wizard(context).Start();
			e.Handled = true;
		}
	}
}
