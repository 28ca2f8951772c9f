namespace Garrotro.ProjectMate.UI
{
	partial class TaskRequestMailItemEditor
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TaskRequestMailItemEditor));
			this.textDuration = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label6 = new System.Windows.Forms.Label();
			this.textStart = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
			this.label5 = new System.Windows.Forms.Label();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.acceptToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tentativeToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.declineToolStripButton = new System.Windows.Forms.ToolStripButton();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textSubject
			// 
			resources.ApplyResources(this.textSubject, "textSubject");
			// 
			// textType
			// 
			resources.ApplyResources(this.textType, "textType");
			// 
			// textCreated
			// 
			resources.ApplyResources(this.textCreated, "textCreated");
			// 
			// linkDocument
			// 
			resources.ApplyResources(this.linkDocument, "linkDocument");
			// 
			// textComments
			// 
			resources.ApplyResources(this.textComments, "textComments");
			// 
			// pictureIcon
			// 
			resources.ApplyResources(this.pictureIcon, "pictureIcon");
			// 
			// textDuration
			// 
			resources.ApplyResources(this.textDuration, "textDuration");
			this.textDuration.BackColor = System.Drawing.SystemColors.Control;
			this.textDuration.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			this.textDuration.Name = "textDuration";
			this.textDuration.ReadOnly = true;
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Name = "label6";
			// 
			// textStart
			// 
			this.textStart.BackColor = System.Drawing.SystemColors.Control;
			this.textStart.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
			resources.ApplyResources(this.textStart, "textStart");
			this.textStart.Name = "textStart";
			this.textStart.ReadOnly = true;
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// toolStrip1
			// 
			resources.ApplyResources(this.toolStrip1, "toolStrip1");
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.acceptToolStripButton,
			this.toolStripSeparator1,
			this.tentativeToolStripButton,
			this.toolStripSeparator2,
			this.declineToolStripButton,
			this.toolStripSeparator3});
			this.toolStrip1.Name = "toolStrip1";
			// 
			// acceptToolStripButton
			// 
			resources.ApplyResources(this.acceptToolStripButton, "acceptToolStripButton");
			this.acceptToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.acceptToolStripButton.MergeIndex = 0;
			this.acceptToolStripButton.Name = "acceptToolStripButton";
			this.acceptToolStripButton.Click += new System.EventHandler(this.acceptToolStripButton_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator1.MergeIndex = 1;
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// tentativeToolStripButton
			// 
			resources.ApplyResources(this.tentativeToolStripButton, "tentativeToolStripButton");
			this.tentativeToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.tentativeToolStripButton.MergeIndex = 2;
			this.tentativeToolStripButton.Name = "tentativeToolStripButton";
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator2.MergeIndex = 3;
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// declineToolStripButton
			// 
			resources.ApplyResources(this.declineToolStripButton, "declineToolStripButton");
			this.declineToolStripButton.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.declineToolStripButton.MergeIndex = 4;
			this.declineToolStripButton.Name = "declineToolStripButton";
			this.declineToolStripButton.Click += new System.EventHandler(this.declineToolStripButton_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.toolStripSeparator3.MergeIndex = 5;
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// TaskRequestMailItemEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.toolStrip1);
			this.Controls.Add(this.textDuration);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.textStart);
			this.Controls.Add(this.label5);
			this.Name = "TaskRequestMailItemEditor";
			this.Controls.SetChildIndex(this.label1, 0);
			this.Controls.SetChildIndex(this.textSubject, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.textType, 0);
			this.Controls.SetChildIndex(this.label3, 0);
			this.Controls.SetChildIndex(this.textFrom, 0);
			this.Controls.SetChildIndex(this.label4, 0);
			this.Controls.SetChildIndex(this.textCreated, 0);
			this.Controls.SetChildIndex(this.linkDocument, 0);
			this.Controls.SetChildIndex(this.textComments, 0);
			this.Controls.SetChildIndex(this.pictureIcon, 0);
			this.Controls.SetChildIndex(this.label5, 0);
			this.Controls.SetChildIndex(this.textStart, 0);
			this.Controls.SetChildIndex(this.label6, 0);
			this.Controls.SetChildIndex(this.textDuration, 0);
			this.Controls.SetChildIndex(this.toolStrip1, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureIcon)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private Garrotro.Adf.UI.BasicControl.TextBoxEx textDuration;
		private System.Windows.Forms.Label label6;
		private Garrotro.Adf.UI.BasicControl.TextBoxEx textStart;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton acceptToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripButton tentativeToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripButton declineToolStripButton;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
	}
}
