using System.Windows.Forms;


namespace Garrotro.ProjectMate.UI.PriceWizard {
    public partial class StatusPage : Adf.UI.Wizard.StatusWizardPage {

    }
}
