/*
 * A button whose Action sets its caption. Assigning Next, Back, Cancel, Close or Finish replaces
 * Text with the matching resource string. None, the combined Back|Next value and any other value
 * leave Text unchanged. Text is overridden so that ShouldSerializeText can keep it out of designer
 * output, which means the caption always comes from Action at run time.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Garrotro.Adf.UI.Wizard
{
    public class WizardButton : Garrotro.Adf.UI.BasicControl.ButtonEx
    {
        WizardAction action;

        public WizardButton()
        {
        }

        [DefaultValue(WizardAction.None)]
        public WizardAction Action
        {
            get
            {
                return action;
            }
            set
            {
                // Reassigning the current action does nothing, so a caption set by hand afterwards
                // survives.
                if (action != value)
                {
                    action = value;

                    switch (value)
                    {
                        case WizardAction.Next:
                            Text = Garrotro.Adf.Properties.Resources.Next;
                            break;
                        case WizardAction.Back:
                            Text = Garrotro.Adf.Properties.Resources.Back;
                            break;
                        // The combined value keeps whatever caption the button already has.
                        case WizardAction.Back | WizardAction.Next:
                            break;
                        case WizardAction.Cancel:
                            Text = Garrotro.Adf.Properties.Resources.Cancel;
                            break;
                        case WizardAction.Close:
                            Text = Garrotro.Adf.Properties.Resources.Close;
                            break;
                        case WizardAction.Finish:
                            Text = Garrotro.Adf.Properties.Resources.Finish;
                            break;
                    }
                }
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// The designer finds this method by name; returning false keeps Text out of generated
        /// code, while Action is still serialised whenever it differs from None.
        /// </summary>
        bool ShouldSerializeText()
        {
            return false;
        }
    }
}
