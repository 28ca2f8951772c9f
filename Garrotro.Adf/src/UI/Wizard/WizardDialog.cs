namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// The standard wizard window, named by the "type" attribute of a wizard's XML.
	/// </summary>
	public class WizardDialog : WizardDialogBase {
		public WizardDialog(Wizard wizard) : base(wizard) {
		}
	}
}
