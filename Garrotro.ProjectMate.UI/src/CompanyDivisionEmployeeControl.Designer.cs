using System;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
    partial class CompanyDivisionEmployeeControl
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyDivisionEmployeeControl));
            this.label1 = new System.Windows.Forms.Label();
            this.comboCompany = new Garrotro.Adf.UI.DropDownList();
            this.label2 = new System.Windows.Forms.Label();
            this.comboEmployee = new Garrotro.Adf.UI.DropDownList();
            this.label3 = new System.Windows.Forms.Label();
            this.comboDivision = new Garrotro.Adf.UI.DropDownList();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboCompany
            // 
            resources.ApplyResources(this.comboCompany, "comboCompany");
            this.comboCompany.DisplayMember = "Code";
            this.comboCompany.ItemSource = "Company";
            this.comboCompany.Name = "comboCompany";
            this.comboCompany.RowFilter = "[State]=1 AND [Own]=1";
            this.comboCompany.Sort = "Name";
            this.comboCompany.ValueMember = "ID";
            this.comboCompany.ValueChanged += new System.EventHandler(this.comboCompany_ValueChanged);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // comboEmployee
            // 
            resources.ApplyResources(this.comboEmployee, "comboEmployee");
            this.comboEmployee.DisplayMember = "Name";
            this.comboEmployee.ItemSource = "EmployeeReportAccess";
            this.comboEmployee.Name = "comboEmployee";
            this.comboEmployee.RowFilter = "1=0";
            this.comboEmployee.Sort = "Name";
            this.comboEmployee.ValueMember = "ID";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // comboDivision
            // 
            resources.ApplyResources(this.comboDivision, "comboDivision");
            this.comboDivision.DisplayMember = "Name";
            this.comboDivision.ItemSource = "Division";
            this.comboDivision.Name = "comboDivision";
            this.comboDivision.RowFilter = "1=0";
            this.comboDivision.Sort = "Name";
            this.comboDivision.ValueMember = "ID";
            this.comboDivision.ValueChanged += new System.EventHandler(this.comboDivision_ValueChanged);
            // 
            // CompanyDivisionEmployeeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.comboDivision);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comboEmployee);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.comboCompany);
            this.Name = "CompanyDivisionEmployeeControl";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.Label label1;
        protected DropDownList comboCompany;
        private System.Windows.Forms.Label label2;
        protected DropDownList comboEmployee;
        private System.Windows.Forms.Label label3;
        protected DropDownList comboDivision;
    }
}
