namespace Garrotro.ProjectMate.UI.PriceWizard
{
    partial class AdditionalFeatures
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AdditionalFeatures));
            this.checkBox1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkBox2 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBox3 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Name = "checkBox1";
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.BackColor = System.Drawing.Color.Transparent;
            this.checkBox2.Name = "checkBox2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.BackColor = System.Drawing.Color.Transparent;
            this.checkBox3.Name = "checkBox3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // AdditionalFeatures
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.label2);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.checkBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "AdditionalFeatures";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox2;
        private System.Windows.Forms.Label label1;
        private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox3;
        private System.Windows.Forms.Label label2;
    }
}
