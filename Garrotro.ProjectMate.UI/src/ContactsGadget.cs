/*
 * Gadget with only an icon and name that claims requery support but does nothing on requery.
 */
using System;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI {
	public partial class ContactsGadget : Gadget {
		public ContactsGadget() {
			InitializeComponent();
		}

		protected override bool SupportsRequery {
			get { return (true); }
		}

		protected override void OnRequery(EventArgs e) {
		}
	}
}
