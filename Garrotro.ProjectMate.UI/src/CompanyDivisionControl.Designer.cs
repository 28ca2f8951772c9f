#region Using
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Garrotro.Adf.UI;
#endregion

namespace Garrotro.ProjectMate.UI
{
    partial class CompanyDivisionControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region OtherFields
        protected Garrotro.Adf.UI.DropDownList comboCompany;
        protected Garrotro.Adf.UI.DropDownList comboDivision;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButton3;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButton1;
        protected Garrotro.Adf.UI.BasicControl.RadioButtonEx radioButton2;
        protected Label label1;
        protected Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox1;
        #endregion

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyDivisionControl));
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioButton3 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButton2 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioButton1 = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.comboDivision = new Garrotro.Adf.UI.DropDownList();
            this.comboCompany = new Garrotro.Adf.UI.DropDownList();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.radioButton3);
            this.groupBox1.Controls.Add(this.radioButton2);
            this.groupBox1.Controls.Add(this.radioButton1);
            this.groupBox1.Controls.Add(this.comboDivision);
            this.groupBox1.Name = "groupBox1";
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.Name = "radioButton2";
            this.radioButton2.UseVisualStyleBackColor = true;
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            this.radioButton1.Checked = true;
            this.radioButton1.Name = "radioButton1";
            this.radioButton1.TabStop = true;
            this.radioButton1.UseVisualStyleBackColor = true;
            // 
            // comboDivision
            // 
            resources.ApplyResources(this.comboDivision, "comboDivision");
            this.comboDivision.DisplayMember = "Name";
            this.comboDivision.ItemSource = "Division";
            this.comboDivision.Name = "comboDivision";
            this.comboDivision.SelectedIndex = -1;
            this.comboDivision.Sort = "Name";
            this.comboDivision.ValueMember = "ID";
            this.comboDivision.ValueChanged += new System.EventHandler(this.comboDivision_ValueChanged);
            // 
            // comboCompany
            // 
            resources.ApplyResources(this.comboCompany, "comboCompany");
            this.comboCompany.DisplayMember = "Code";
            this.comboCompany.ItemSource = "Company";
            this.comboCompany.Name = "comboCompany";
            this.comboCompany.RowFilter = "[State]=1 AND [Own]=1";
            this.comboCompany.SelectedIndex = -1;
            this.comboCompany.Sort = "Code";
            this.comboCompany.ValueMember = "ID";
            this.comboCompany.ValueChanged += new System.EventHandler(this.comboCompany_ValueChanged);
            // 
            // CompanyDivisionControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboCompany);
            resources.ApplyResources(this, "$this");
            this.Name = "CompanyDivisionControl";
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
