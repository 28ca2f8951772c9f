/*
 * Wizard page with four check boxes, each of which writes its Checked state straight into one
 * Show…Page flag on the shared wizard Data. The flags are set only from CheckedChanged, so a flag
 * keeps whatever Data already held until its box is toggled. The page has no validation or Apply
 * step of its own.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;


namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
	public class Filters : InteriorWizardPage
	{
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox1;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox3;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox4;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx checkBox2;

		public Filters()
		{
			InitializeComponent();
		}

		public Data Data
		{
			get { return ((Data)(Wizard.StateData)); }
		}

        /// <summary>
        /// Runs on every toggle, including programmatic ones, so Data always matches the box after
        /// its first change.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, System.EventArgs e)
        {
            this.Data.ShowCostCenterPage = checkBox1.Checked;
        }
		private void checkBox3_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Data.ShowProjectManagerPage = checkBox3.Checked;
		}

		private void checkBox4_CheckedChanged(object sender, System.EventArgs e)
		{
			this.Data.ShowCustomerPage = checkBox4.Checked;
		}

        private void checkBox2_CheckedChanged(object sender, EventArgs e)
        {
            this.Data.ShowProjectTypePage = checkBox2.Checked;
        }

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null)) 
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Filters));
            this.checkBox1 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkBox3 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.checkBox4 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.checkBox2 = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
            this.SuspendLayout();
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox3
            // 
            resources.ApplyResources(this.checkBox3, "checkBox3");
            this.checkBox3.Name = "checkBox3";
            this.checkBox3.UseVisualStyleBackColor = true;
            this.checkBox3.CheckedChanged += new System.EventHandler(this.checkBox3_CheckedChanged);
            // 
            // checkBox4
            // 
            resources.ApplyResources(this.checkBox4, "checkBox4");
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.UseVisualStyleBackColor = true;
            this.checkBox4.CheckedChanged += new System.EventHandler(this.checkBox4_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // checkBox2
            // 
            resources.ApplyResources(this.checkBox2, "checkBox2");
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.UseVisualStyleBackColor = true;
            this.checkBox2.CheckedChanged += new System.EventHandler(this.checkBox2_CheckedChanged);
            // 
            // Filters
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.checkBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBox4);
            this.Controls.Add(this.checkBox3);
            this.Controls.Add(this.checkBox1);
            resources.ApplyResources(this, "$this");
            this.Name = "Filters";
            this.ResumeLayout(false);
            this.PerformLayout();
		}

		#endregion

	}
}
