/*
 * Choice dialog for a running timer: stop it, selected by default, or pause it. OK binds Method to
 * the timer's Stop or Pause, and a ticked check box stores the choice as the setting for started
 * timers.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	public class SuperTimerMessageStarted : SuperTimerMessage {
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioStop;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioPause;
		private System.ComponentModel.IContainer components;

		public SuperTimerMessageStarted() {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperTimerMessageStarted));
			this.radioStop = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioPause = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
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
			// radioStop
			//
			this.radioStop.Checked = true;
			resources.ApplyResources(this.radioStop, "radioStop");
			this.radioStop.Name = "radioStop";
			this.radioStop.TabStop = true;
			//
			// radioPause
			//
			resources.ApplyResources(this.radioPause, "radioPause");
			this.radioPause.Name = "radioPause";
			//
			// SuperTimerMessageStarted
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.radioStop);
			this.Controls.Add(this.radioPause);
			this.Name = "SuperTimerMessageStarted";
			this.Controls.SetChildIndex(this.checkBox1, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.radioPause, 0);
			this.Controls.SetChildIndex(this.radioStop, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		protected override void OnOK(EventArgs e) {
			// With neither radio button checked, Method keeps its previous value and no setting is
			// written.
			if(this.radioPause.Checked) {
				if(checkBox1.Checked) {
					App.Settings.SuperTimerStartedOperation = (int)SuperTimerStartedOperation.Pause;
				}
				Method = new InvokeTimerMethod(Timer.Pause);
			} else if(this.radioStop.Checked) {
				if(checkBox1.Checked) {
					App.Settings.SuperTimerStartedOperation = (int)SuperTimerStartedOperation.Reset;
				}
				Method = new InvokeTimerMethod(Timer.Stop);
			}
			base.OnOK(e);
		}
	}
}
