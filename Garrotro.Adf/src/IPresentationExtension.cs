/*
 * Declares a UI update through a command manager and command execution that returns a bool.
 */
namespace Garrotro.Adf
{
    public interface IPresentationExtension
    {
        void UpdateUI(ICommandManager commandManager);

        bool ExecuteCommand(ICommand command);
    }

}
