/*
 * Runs another command, named by the required chain-command attribute, through the owner window's
 * command manager, and reports that command's result as this job's Handled flag.
 */
using System.Xml;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.CommandBars
{
    public class ChainCommandCommandJob : CommandJobBase
    {
        [XmlObjectField("@chain-command", XmlFieldNodeFlags.Required)]
        private string chainCommand;
        #region Make the compiler happy
        private void MakeCompilerHappy()
        {
            this.chainCommand = chainCommand;
        }
        #endregion //Make the compiler happy

        public ChainCommandCommandJob(XmlNode root)
            : base(root)
        {
        }

        protected override void Execute(IContext context, CommandEventArgs e)
        {
            FrameWindowBase frame = (FrameWindowBase)context.Owner;
            Command command = Command.CreateInstance(chainCommand);
            // The instance returned by Attach is the one executed, not the one just created.
            command = frame.CommandManager.Commands.Attach(command);
            e.Handled = command.Execute();
        }
    }
}
