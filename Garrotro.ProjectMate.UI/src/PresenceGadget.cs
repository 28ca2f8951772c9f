/*
 * Hosts a docked PresenceControl, passing that control's toolbar items through as its own and
 * using a fixed resource caption whose setter throws.
 */
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI {
	public partial class PresenceGadget : Gadget {
		public PresenceGadget() {
			InitializeComponent();
		}

		protected override ToolStripItem[] ToolStripItems {
			get { return (presenceControl.ToolStripItems); }
		}

		public override string Text {
			get { return (Properties.Resources.Presence); }
			set { throw new System.NotSupportedException(); }
		}
	}
}
