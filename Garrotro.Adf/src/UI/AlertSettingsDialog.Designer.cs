namespace Garrotro.Adf.UI
{
	partial class AlertSettingsDialog
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlertSettingsDialog));
			this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.labelTimeout = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.trackTimeout = new System.Windows.Forms.TrackBar();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox2 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.labelTransparency = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.trackTransparency = new System.Windows.Forms.TrackBar();
			this.label8 = new System.Windows.Forms.Label();
			this.buttonPreview = new Garrotro.Adf.UI.BasicControl.ButtonEx();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackTimeout)).BeginInit();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackTransparency)).BeginInit();
			this.SuspendLayout();
			// 
			// buttonOK
			// 
			resources.ApplyResources(this.buttonOK, "buttonOK");
			// 
			// buttonCancel
			// 
			resources.ApplyResources(this.buttonCancel, "buttonCancel");
			// 
			// groupBox1
			// 
			this.groupBox1.BackColor = System.Drawing.Color.Transparent;
			this.groupBox1.Controls.Add(this.labelTimeout);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.trackTimeout);
			this.groupBox1.Controls.Add(this.label1);
			resources.ApplyResources(this.groupBox1, "groupBox1");
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.TabStop = false;
			// 
			// labelTimeout
			// 
			resources.ApplyResources(this.labelTimeout, "labelTimeout");
			this.labelTimeout.Name = "labelTimeout";
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// label2
			// 
			resources.ApplyResources(this.label2, "label2");
			this.label2.Name = "label2";
			// 
			// trackTimeout
			// 
			resources.ApplyResources(this.trackTimeout, "trackTimeout");
			this.trackTimeout.BackColor = System.Drawing.Color.White;
			this.trackTimeout.Maximum = 30;
			this.trackTimeout.Minimum = 3;
			this.trackTimeout.Name = "trackTimeout";
			this.trackTimeout.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackTimeout.Value = 7;
			this.trackTimeout.ValueChanged += new System.EventHandler(this.trackTimeout_ValueChanged);
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// groupBox2
			// 
			this.groupBox2.BackColor = System.Drawing.Color.Transparent;
			this.groupBox2.Controls.Add(this.labelTransparency);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.trackTransparency);
			this.groupBox2.Controls.Add(this.label8);
			resources.ApplyResources(this.groupBox2, "groupBox2");
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.TabStop = false;
			// 
			// labelTransparency
			// 
			resources.ApplyResources(this.labelTransparency, "labelTransparency");
			this.labelTransparency.Name = "labelTransparency";
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// label7
			// 
			resources.ApplyResources(this.label7, "label7");
			this.label7.Name = "label7";
			// 
			// trackTransparency
			// 
			resources.ApplyResources(this.trackTransparency, "trackTransparency");
			this.trackTransparency.BackColor = System.Drawing.Color.White;
			this.trackTransparency.Maximum = 80;
			this.trackTransparency.Name = "trackTransparency";
			this.trackTransparency.TickStyle = System.Windows.Forms.TickStyle.None;
			this.trackTransparency.Value = 20;
			this.trackTransparency.ValueChanged += new System.EventHandler(this.trackTransparency_ValueChanged);
			// 
			// label8
			// 
			resources.ApplyResources(this.label8, "label8");
			this.label8.Name = "label8";
			// 
			// buttonPreview
			// 
			resources.ApplyResources(this.buttonPreview, "buttonPreview");
			this.buttonPreview.Name = "buttonPreview";
			this.buttonPreview.UseVisualStyleBackColor = true;
			this.buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
			// 
			// AlertSettingsDialog
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.buttonPreview);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Name = "AlertSettingsDialog";
			this.Controls.SetChildIndex(this.groupBox1, 0);
			this.Controls.SetChildIndex(this.groupBox2, 0);
			this.Controls.SetChildIndex(this.buttonCancel, 0);
			this.Controls.SetChildIndex(this.buttonOK, 0);
			this.Controls.SetChildIndex(this.buttonPreview, 0);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackTimeout)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.trackTransparency)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TrackBar trackTimeout;
		private System.Windows.Forms.Label label1;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox2;
		private System.Windows.Forms.Label labelTransparency;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TrackBar trackTransparency;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label labelTimeout;
		private Garrotro.Adf.UI.BasicControl.ButtonEx buttonPreview;
	}
}
