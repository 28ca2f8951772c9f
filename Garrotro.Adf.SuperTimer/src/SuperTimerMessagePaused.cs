/*
 * Choice dialog for a paused timer: start it again or stop it, with starting selected by default.
 * OK binds Method to the timer's Start or Stop and, when the check box is ticked, stores the
 * matching choice in the application settings.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	public class SuperTimerMessagePaused : SuperTimerMessage {
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioStart;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioStop;
		private System.ComponentModel.IContainer components;

		public SuperTimerMessagePaused() {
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperTimerMessagePaused));
			this.radioStart = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.radioStop = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.SuspendLayout();
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			//
			// radioStart
			//
			this.radioStart.Checked = true;
			resources.ApplyResources(this.radioStart, "radioStart");
			this.radioStart.Name = "radioStart";
			this.radioStart.TabStop = true;
			//
			// radioStop
			//
			resources.ApplyResources(this.radioStop, "radioStop");
			this.radioStop.Name = "radioStop";
			//
			// SuperTimerMessagePaused
			//
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.radioStop);
			this.Controls.Add(this.radioStart);
			this.Name = "SuperTimerMessagePaused";
			this.Controls.SetChildIndex(this.checkBox1, 0);
			this.Controls.SetChildIndex(this.radioStart, 0);
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.radioStop, 0);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		protected override void OnOK(EventArgs e) {
			if(this.radioStart.Checked) {
				if(checkBox1.Checked) {
					App.Settings.SuperTimerPausedOperation = (int)SuperTimerPausedOperation.Restart;
				}
				// Binding reads Timer here; a null Timer throws, which the base click handler
				// catches so the dialog stays open.
				Method = new InvokeTimerMethod(Timer.Start);
			} else if(this.radioStop.Checked) {
				if(checkBox1.Checked) {
					App.Settings.SuperTimerPausedOperation = (int)SuperTimerPausedOperation.Reset;
				}
				Method = new InvokeTimerMethod(Timer.Stop);
			}
			base.OnOK(e);
		}
	}
}
