/*
 * Opening wizard page that, on load, checks the session user's rights and, if any is missing,
 * shows a message and closes the hosting wizard dialog.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.UI.PriceWizard {
    public partial class WelcomePage : Adf.UI.Wizard.WelcomeWizardPage {

        public WelcomePage() {
            InitializeComponent();
        }

        public Data Data {
            get {
                return (Data)Wizard.StateData;
			}
		}

		private void WelcomePage_Load(object sender, EventArgs e) {
		    if (!CheckAccesRights()) {
		        Adf.App.ShowMessage(Properties.Resources.NotEnoughPermissions);
		        // ParentForm can be null, so closing is skipped then; otherwise the host is cast
		        // to WizardDialogBase.
		        var form = ParentForm;
		        if (form != null) ((Adf.UI.Wizard.WizardDialogBase)form).CloseSilent();
		    }
		}

		private bool CheckAccesRights() {
			// All three rights are required; the && chain stops at the first one missing.
			return Adf.App.Session.User.HasAccess("ManageProject") && 
				Adf.App.Session.User.HasAccess("ViewAllProjects") && 
				Adf.App.Session.User.HasAccess("ViewAllFinance");
		}
	}
}
