/*
 * Holds the object to customize, which the protected constructor sets and the public one leaves
 * null, and exposes ShowDialog and Apply through ICustomizeDialog. The interface Apply calls the
 * virtual Apply, so subclass overrides run, and CustomAutoScale is cleared after each showing.
 */
using System.Windows.Forms;
using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.Adf.UI.Customize
{
	public class CustomizeDialog : ModalDialog, ICustomizeDialog
	{
		private ICustomizable customizable;

		public CustomizeDialog()
		{
		}

        protected CustomizeDialog(ICustomizable customizable)
        {
            this.customizable = customizable;
        }

	    public ICustomizable CustomizableObject
	    {
	        get { return customizable; }
	    }

		protected virtual void Apply()
		{
		}

	    DialogResult ICustomizeDialog.ShowDialog()
		{
			DialogResult result = ShowDialog();
			CustomAutoScale = false;
			return result;
		}

		void ICustomizeDialog.Apply()
		{
			Apply();
		}
    }
}
