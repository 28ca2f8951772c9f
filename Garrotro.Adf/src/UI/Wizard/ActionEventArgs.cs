/*
 * Event data for a wizard button click or page transition; it carries the WizardAction, which is
 * fixed at construction and read-only.
 */
using System;

namespace Garrotro.Adf.UI.Wizard
{
    public class ActionEventArgs : EventArgs
    {
        WizardAction action;

        public ActionEventArgs(WizardAction action)
        {
            this.action = action;
        }

        public WizardAction Action
        {
            get
            {
                return this.action;
            }
        }
    }
}
