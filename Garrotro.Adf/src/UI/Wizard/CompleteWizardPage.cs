namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// The last page of a wizard: shows the caption and description that the wizard's XML gives
	/// for the way its job ended (success, failure or cancel).
	/// </summary>
	public class CompleteWizardPage : ExteriorWizardPage {
		protected override void OnActivate(ActionEventArgs e) {
			base.OnActivate(e);
			CompleteEntry entry = Wizard.GetCompleteEntry();
			if (entry != null) {
				labelHeader.Text = entry.Caption;
				label2.Text = entry.Description;
			}
			PerformLayout();
		}
	}
}
