/*
 * Chains two command handlers: a control handler that gets each executed command first, and a base
 * handler that sees the command only when the control handler leaves it unhandled.
 */
using System.Windows.Forms;
using Garrotro.Adf;


namespace Garrotro.Adf.UI
{
    public class InternalCommandHandler: ICommandHandler
    {
        public InternalCommandHandler(FrameWindowBase owner, ICommandHandler controlHandler, ICommandHandler baseCommandHandler)
        {
            this.controlHandler = controlHandler;
            this.baseCommandHandler = baseCommandHandler;
        } //endctor InternalCommandHandler

        #region private variables and props

        /// <summary>
        /// Control command handler
        /// </summary>
        private ICommandHandler controlHandler;

        /// <summary>
        /// Base command handler
        /// </summary>
        private ICommandHandler baseCommandHandler;


        #endregion




        void ICommandHandler.OnCommandExecuted(CommandBars.CommandEventArgs e)
        {
            // The control handler is called without a null check, so it must be set; if it sets
            // e.Handled, the base handler is skipped.
            controlHandler.OnCommandExecuted(e);
            if (e.Handled)
                return;

            if (baseCommandHandler != null)
                baseCommandHandler.OnCommandExecuted(e);
        }

        /// <summary>
        /// UI updates run in the opposite order: the base handler first, then the control handler,
        /// so the control handler's changes are applied last.
        /// </summary>
        void ICommandHandler.OnUpdateUI()
        {
            // As with command execution, the base handler may be null.
            if (baseCommandHandler != null)
                baseCommandHandler.OnUpdateUI();
            controlHandler.OnUpdateUI();

        }

        void ICommandHandler.OnQueryCommandText(CommandBars.QueryCommandTextEventArgs e)
        {
        }
    }
}
