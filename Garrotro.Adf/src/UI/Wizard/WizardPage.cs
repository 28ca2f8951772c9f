/*
 * Base control for a wizard page. The dialog drives its lifecycle through the internal Invoke
 * methods. InvokeOnInitialize stores the wizard and calls OnInitialize, and activation calls
 * Initialize. When the page is left with Next or Finish, a false ValidatePage cancels the move;
 * once the move goes ahead, Apply runs. Back and Cancel skip both validation and Apply. Subclasses
 * override the hooks and may narrow AllowedActions, which defaults to All.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.Wizard
{
    public class WizardPage : UserControl
    {
        Wizard wizard;

        public WizardPage()
        {
        }

        public Wizard Wizard
        {
            get
            {
                return wizard;
            }
        }

        public WizardDialogBase WizardDialog
        {
            get
            {
                // The cast needs the page to sit on a WizardDialogBase: with no parent form it
                // returns null, and any other form type throws InvalidCastException.
                return (WizardDialogBase)this.ParentForm;
            }
        }

        public virtual WizardAction AllowedActions
        {
            get
            {
                return WizardAction.All;
            }
        }

        internal void InvokeOnActivate(ActionEventArgs e)
        {
            OnActivate(e);
        }

        protected virtual void OnActivate(ActionEventArgs e)
        {
            Initialize();
        }

        internal void InvokeOnDeactivating(CancelActionEventArgs e)
        {
            OnDeactivating(e);
        }

        protected virtual void OnDeactivating(CancelActionEventArgs e)
        {
            // Exact equality is used, so a combined flag value such as Back|Next triggers neither
            // validation nor Apply.
            if (e.Action == WizardAction.Next || e.Action == WizardAction.Finish)
            {
                if (!ValidatePage())
                {
                    e.Cancel = true;
                }
            }
        }

        internal void InvokeOnDeactivate(ActionEventArgs e)
        {
            OnDeactivate(e);
        }

        protected virtual void OnDeactivate(ActionEventArgs e)
        {
            if (e.Action == WizardAction.Next || e.Action == WizardAction.Finish)
            {
                Apply();
            }
        }

        internal void InvokeOnInitialize(Wizard wizard)
        {
            // Wizard is null until this call, so OnInitialize is the first override that can use
            // it.
            this.wizard = wizard;
            OnInitialize();
        }

        protected virtual void OnInitialize()
        {
        }

        protected virtual void Initialize()
        {
        }

        protected virtual bool ValidatePage()
        {
            return true;
        }

        protected virtual void Apply()
        {
        }
    }
}
