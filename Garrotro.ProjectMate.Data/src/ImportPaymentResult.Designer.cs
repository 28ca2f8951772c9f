namespace Garrotro.ProjectMate.Data.Import
{
    partial class ImportPaymentResult
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Adf.UI.BasicControl.GridEx gridEX1;
        private Adf.UI.BasicControl.ButtonEx buttonClose;
        private Adf.UI.BasicControl.ButtonEx buttonDetails;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportPaymentResult));
            Janus.Windows.GridEX.GridEXLayout gridEX1_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.gridEX1 = new Garrotro.Adf.UI.BasicControl.GridEx();
            this.buttonClose = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            this.buttonDetails = new Garrotro.Adf.UI.BasicControl.ButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).BeginInit();
            this.SuspendLayout();
            // 
            // gridEX1
            // 
            this.gridEX1.AccessibleDescription = null;
            this.gridEX1.AccessibleName = null;
            resources.ApplyResources(this.gridEX1, "gridEX1");
            this.gridEX1.BackgroundImage = null;
            this.gridEX1.ColumnAutoResize = true;
            resources.ApplyResources(gridEX1_DesignTimeLayout, "gridEX1_DesignTimeLayout");
            this.gridEX1.DesignTimeLayout = gridEX1_DesignTimeLayout;
            this.gridEX1.EnterKeyBehavior = Janus.Windows.GridEX.EnterKeyBehavior.NextCell;
            this.gridEX1.GridLines = Janus.Windows.GridEX.GridLines.Both;
            this.gridEX1.GroupByBoxVisible = false;
            this.gridEX1.Name = "gridEX1";
            this.gridEX1.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.gridEX1_RowDoubleClick);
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
            // buttonDetails
            // 
            this.buttonDetails.AccessibleDescription = null;
            this.buttonDetails.AccessibleName = null;
            resources.ApplyResources(this.buttonDetails, "buttonDetails");
            this.buttonDetails.BackgroundImage = null;
            this.buttonDetails.Font = null;
            this.buttonDetails.Name = "buttonDetails";
            this.buttonDetails.UseVisualStyleBackColor = true;
            this.buttonDetails.Click += new System.EventHandler(this.buttonDetails_Click);
            // 
            // ImportPaymentResult
            // 
            this.AcceptButton = this.buttonDetails;
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonDetails);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.gridEX1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
            this.Name = "ImportPaymentResult";
            ((System.ComponentModel.ISupportInitialize)(this.gridEX1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
