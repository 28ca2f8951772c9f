using System.Windows.Forms;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// The first page of a wizard: header, introduction (label2) and a closing hint (label3).
	/// </summary>
	public class WelcomeWizardPage : ExteriorWizardPage {
		protected Label label3;

		public WelcomeWizardPage() {
			label3 = new Label();
			label3.AutoSize = false;
			label3.MaximumSize = label2.MaximumSize;
			label3.Name = "label3";
			Controls.Add(label3);
		}
	}
}
