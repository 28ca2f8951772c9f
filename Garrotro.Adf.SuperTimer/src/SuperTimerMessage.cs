/*
 * Base dialog for deciding what to do with a timer: it shows a running clock, a message label, a
 * check box and OK and Cancel buttons. Subclasses override OnOK to choose a timer operation and
 * store it in Method, so Timer must be set before OK is pressed.
 */
using System;
using System.Windows.Forms;

namespace Garrotro.Adf.UI {
	public class SuperTimerMessage : Form {
		private ClockControl clock;
		protected Label label1;
		#region Properties

		protected Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox1;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonOK;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonCancel;

		#endregion

		private SuperTimer timer;
		private System.ComponentModel.Container components = null;
		private InvokeTimerMethod method;

		public SuperTimerMessage() {
			InitializeComponent();
		}

		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( components != null ) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code

		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SuperTimerMessage));
			this.clock = new Garrotro.Adf.UI.ClockControl();
			this.label1 = new System.Windows.Forms.Label();
			this.checkBox1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			this.buttonOK = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.buttonCancel = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.SuspendLayout();
			//
			// clock
			//
			this.clock.IsStarted = false;
			resources.ApplyResources(this.clock, "clock");
			this.clock.Name = "clock";
			//
			// label1
			//
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			//
			// checkBox1
			//
			this.checkBox1.BackColor = System.Drawing.Color.Transparent;
			resources.ApplyResources(this.checkBox1, "checkBox1");
			this.checkBox1.Name = "checkBox1";
			//
			// buttonOK
			//
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			resources.ApplyResources(this.buttonOK, "buttonOK");
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
			//
			// buttonCancel
			//
			this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			this.buttonCancel.Name = "buttonCancel";
			//
			// SuperTimerMessage
			//
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.BackColor = System.Drawing.SystemColors.Window;
			this.CancelButton = this.buttonCancel;
			this.ControlBox = false;
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.checkBox1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.clock);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Name = "SuperTimerMessage";
			this.ResumeLayout(false);
		}
		#endregion

		public SuperTimer Timer {
			get { return timer; }
			set { timer = value; }
		}

		protected override void OnLoad(EventArgs e) {
			// The clock runs only once the application object exists.
			if (App.IsCreated) {
				clock.Start();
			}
			base.OnLoad(e);
		}

		private void buttonOK_Click(object sender, EventArgs e) {
			try {
				this.OnOK(EventArgs.Empty);
			} catch(Exception ex) {
				// Clearing DialogResult keeps the dialog open when OnOK throws, after the error
				// has been shown.
				DialogResult = DialogResult.None;
				App.ShowError(ex);
			}
		}

		internal InvokeTimerMethod Method {
			get { return method; }
			set { method = value; }
		}

		protected virtual void OnOK(EventArgs e) {
		}
	}
}
