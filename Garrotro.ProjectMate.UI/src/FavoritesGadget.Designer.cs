using System.ComponentModel;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI {
	public partial class FavoritesGadget {
		private IContainer components;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
			components = new Container();
		}
	}
}
