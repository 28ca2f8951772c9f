using System.Drawing;
using System.Windows.Forms;

namespace Garrotro.Adf.UI.Wizard {
	/// <summary>
	/// The page before Finish: a prompt (label1) over a read-only summary of what the wizard is
	/// about to do (textStatus).
	/// </summary>
	public class StatusWizardPage : InteriorWizardPage {
		protected Label label1;
		protected TextBox textStatus;

		public StatusWizardPage() {
			label1 = new Label();
			textStatus = new TextBox();
			SuspendLayout();
			label1.Dock = DockStyle.Top;
			label1.Height = 30;
			label1.Name = "label1";
			textStatus.Dock = DockStyle.Fill;
			textStatus.Multiline = true;
			textStatus.Name = "textStatus";
			textStatus.ReadOnly = true;
			textStatus.ScrollBars = ScrollBars.Vertical;
			textStatus.BackColor = SystemColors.Window;
			Controls.Add(textStatus);
			Controls.Add(label1);
			ResumeLayout(false);
		}

		/// <summary>
		/// Shows the state data's own account of the choices made.
		/// </summary>
		protected override void OnActivate(ActionEventArgs e) {
			base.OnActivate(e);
			textStatus.Text = Wizard.StateData.ToString();
		}
	}
}
