using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;
using Garrotro.ProjectMate.MspIntegration.Data.Properties;
using System.Windows.Forms;

namespace Garrotro.ProjectMate.MspIntegration.Data
{
    public class MsResultMessage : ModalDialog
    {
        private System.ComponentModel.IContainer components = null;

        public MsResultMessage()
        {
            InitializeComponent();

            int errorCount = MsSyncLogger.Instance.ErrorCount;
            int warningCount = MsSyncLogger.Instance.WarningCount;
            string text;
            if (errorCount == 0)
            {
                text = string.Format(
                  Resources.ResourceManager.GetString("SuccessResult" + MsSyncLogger.Instance.OperationType),
                  warningCount);

                if (warningCount == 0)
                    buttonDetails.Visible = false;
            }
            else
            {
                text = string.Format(
                  Resources.ResourceManager.GetString("FailedResult" + MsSyncLogger.Instance.OperationType),
                  errorCount,
                  warningCount);
            }

            labelReport.Text = text;
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MsResultMessage));
            this.buttonDetails = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonClose = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.labelReport = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonDetails
            // 
            this.buttonDetails.AccessibleDescription = null;
            this.buttonDetails.AccessibleName = null;
            resources.ApplyResources(this.buttonDetails, "buttonDetails");
            this.buttonDetails.BackgroundImage = null;
            this.buttonDetails.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.buttonDetails.Font = null;
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.UseVisualStyleBackColor = true;
            // 
            // buttonClose
            // 
            this.buttonClose.AccessibleDescription = null;
            this.buttonClose.AccessibleName = null;
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.BackgroundImage = null;
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Font = null;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // labelReport
            // 
            this.labelReport.AccessibleDescription = null;
            this.labelReport.AccessibleName = null;
            resources.ApplyResources(this.labelReport, "labelReport");
            this.labelReport.BackColor = System.Drawing.Color.Transparent;
            this.labelReport.Font = null;
            this.labelReport.Name = "labelReport";
            // 
            // pictureBox1
            // 
            this.pictureBox1.AccessibleDescription = null;
            this.pictureBox1.AccessibleName = null;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.BackgroundImage = null;
            this.pictureBox1.Font = null;
            this.pictureBox1.Image = global::Garrotro.ProjectMate.MspIntegration.Data.Properties.Resources.InfoImage;
            this.pictureBox1.ImageLocation = null;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // MsResultMessage
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.BackgroundImage = null;
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.labelReport);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonDetails);
            this.Name = "MsResultMessage";
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);

        }

        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonDetails;
        private Garrotro.Adf.UI.BasicControl.ButtonEx buttonClose;
        private System.Windows.Forms.Label labelReport;
        private System.Windows.Forms.PictureBox pictureBox1;
    }
}
