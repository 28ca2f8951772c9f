/*
 * Adds a settable Cancel flag to the action event data. The constructor gives its starting value,
 * and a handler sets it to true to stop the action.
 */
namespace Garrotro.Adf.UI.Wizard
{
    public class CancelActionEventArgs : ActionEventArgs
    {
        bool cancel;

        public CancelActionEventArgs(WizardAction action, bool cancel)
            : base(action)
        {
            this.cancel = cancel;
        }

        public bool Cancel
        {
            get
            {
                return cancel;
            }
            set
            {
                this.cancel = value;
            }
        }
    }
}
