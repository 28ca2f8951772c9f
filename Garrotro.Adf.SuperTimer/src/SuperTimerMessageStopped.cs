/*
 * Dialog for a stopped timer that only offers to start it again; OK always binds Method to the
 * timer's Start, and a ticked check box saves Restart as the stopped-timer setting.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	public class SuperTimerMessageStopped : SuperTimerMessage {
		protected Label label3;
		private System.ComponentModel.IContainer components;

		public SuperTimerMessageStopped() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperTimerMessageStopped));
			this.label3 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			//
			// checkBox1
			//
			resources.ApplyResources(this.checkBox1, "checkBox1");
			//
			// label3
			//
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			//
			// SuperTimerMessageStopped
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.label3);
			this.Name = "SuperTimerMessageStopped";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.checkBox1, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected override void OnOK(EventArgs e) {
			// The base OnOK is empty, so calling it before the choice changes nothing.
			base.OnOK (e);
			if(this.checkBox1.Checked) {
				App.Settings.SuperTimerStoppedOperation = (int)SuperTimerStoppedOperation.Restart;
			}
			Method = new InvokeTimerMethod(Timer.Start);
		}
	}
}
