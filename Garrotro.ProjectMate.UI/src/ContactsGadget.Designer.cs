using System.ComponentModel;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI {
	public partial class ContactsGadget {
		private IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			SuspendLayout();
			AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			Icon = Properties.Resources.ContactIcon;
			Name = "ContactsGadget";
			ResumeLayout(false);
		}
	}
}
