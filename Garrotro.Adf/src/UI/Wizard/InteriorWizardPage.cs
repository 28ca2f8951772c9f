namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// A page between the welcome and the completion page; the dialog shows its title and
	/// description above it.
	/// </summary>
	public class InteriorWizardPage : WizardPage {
		public InteriorWizardPage() {
			Size = new System.Drawing.Size(500, 272);
		}
	}
}
