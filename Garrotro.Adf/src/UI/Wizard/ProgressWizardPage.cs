using System.Windows.Forms;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// Shown after Finish: runs the wizard's job as soon as it appears, with the dialog's
	/// progress bar, and then moves on to the completion page.
	/// </summary>
	public class ProgressWizardPage : InteriorWizardPage {
		protected override void OnActivate(ActionEventArgs e) {
			base.OnActivate(e);
			WizardDialogBase dialog = WizardDialog;
			dialog.BeginInvoke(new MethodInvoker(delegate { dialog.Execute(WizardAction.Finish); }));
		}
	}
}
