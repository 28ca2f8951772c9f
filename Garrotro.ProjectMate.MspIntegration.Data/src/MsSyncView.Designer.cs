namespace Garrotro.ProjectMate.MspIntegration.Data
{
    partial class MsSyncView
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsSyncView));
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.labelSync = new System.Windows.Forms.Label();
            this.labelCaption = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.textBoxSatus = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.progressSync = new Garrotro.Adf.UI.BasicControl.ProgressBarEx();
            this.buttonDetails = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonClose = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.checkBoxOpenFile = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.labelSync);
            this.groupBox1.Controls.Add(this.labelCaption);
            this.groupBox1.Controls.Add(this.pictureBox1);
            this.groupBox1.Controls.Add(this.textBoxSatus);
            this.groupBox1.Controls.Add(this.progressSync);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // labelSync
            // 
            resources.ApplyResources(this.labelSync, "labelSync");
            this.labelSync.Name = "labelSync";
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // textBoxSatus
            // 
            this.textBoxSatus.BackColor = System.Drawing.SystemColors.Window;
            resources.ApplyResources(this.textBoxSatus, "textBoxSatus");
            this.textBoxSatus.Name = "textBoxSatus";
            this.textBoxSatus.ReadOnly = true;
            // 
            // progressSync
            // 
            resources.ApplyResources(this.progressSync, "progressSync");
            this.progressSync.Maximum = 50;
            this.progressSync.Name = "progressSync";
            // 
            // buttonDetails
            // 
            resources.ApplyResources(this.buttonDetails, "buttonDetails");
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.UseVisualStyleBackColor = true;
            this.buttonDetails.Click += new System.EventHandler(this.button2_Click);
            // 
            // buttonClose
            // 
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.button1_Click);
            // 
            // checkBoxOpenFile
            // 
            resources.ApplyResources(this.checkBoxOpenFile, "checkBoxOpenFile");
            this.checkBoxOpenFile.Name = "checkBoxOpenFile";
            this.checkBoxOpenFile.UseVisualStyleBackColor = true;
            this.checkBoxOpenFile.CheckedChanged += new System.EventHandler(this.checkBoxOpenFile_CheckedChanged);
            // 
            // MsSyncView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.checkBoxOpenFile);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.buttonDetails);
            this.Name = "MsSyncView";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textBoxSatus;
        private Garrotro.Adf.UI.BasicControl.ProgressBarEx progressSync;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonClose;
        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label labelSync;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDetails;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBoxOpenFile;
    }
}
