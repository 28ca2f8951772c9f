using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI {
	public partial class PresenceGadget {
		private IContainer components;
		private PresenceControl presenceControl;

		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent() {
            presenceControl = new PresenceControl();
            panelContent.SuspendLayout();
            SuspendLayout();
            // 
            // panelContent
            // 
            panelContent.Controls.Add(presenceControl);
            panelContent.Margin = new Padding(48, 22, 48, 22);
            panelContent.Size = new System.Drawing.Size(205, 177);
            // 
            // presenceControl
            // 
            presenceControl.Dock = DockStyle.Fill;
            presenceControl.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            presenceControl.Location = new System.Drawing.Point(0, 0);
            presenceControl.Margin = new Padding(48, 22, 48, 22);
            presenceControl.Name = "presenceControl";
            presenceControl.Size = new System.Drawing.Size(205, 177);
            presenceControl.TabIndex = 0;
            // 
            // PresenceGadget
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            CaptionDisplayStyle = ToolStripItemDisplayStyle.Image;
            Icon = Properties.Resources.PresenceIcon;
            MinimumSize = new System.Drawing.Size(0, 150);
            Name = "PresenceGadget";
            Size = new System.Drawing.Size(205, 200);
            panelContent.ResumeLayout(false);
            ResumeLayout(false);
        }
	}
}
