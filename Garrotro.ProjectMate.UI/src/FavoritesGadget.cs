/*
 * Gadget that only claims requery support; its designer creates nothing but a component container.
 */
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI {
	public partial class FavoritesGadget : Gadget {
		public FavoritesGadget() {
			InitializeComponent();
		}

		protected override bool SupportsRequery {
			get { return true; }
		}
	}
}
