/*
 * Declares enabling commands by ID or by name, plus a BeginUpdate and EndUpdate pair for batches
 * of changes.
 */
namespace Garrotro.Adf
{
    public interface ICommandManager
    {
        void EnableCommand(CommandID commandID, bool enable);
        ICommandCollection Commands { get; }
        void EnableCommand(string commandName, bool enable);
        void BeginUpdate();
        void EndUpdate();
    }
}
