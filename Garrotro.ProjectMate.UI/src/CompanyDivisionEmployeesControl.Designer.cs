namespace Garrotro.ProjectMate.UI
{
    partial class CompanyDivisionEmployeesControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyDivisionEmployeesControl));
            this.groupEmployees = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.linkLabel1 = new Garrotro.Adf.StyledControls.LinkLabelEx();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.radioEmployeesExcluded = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioEmployeesIncluded = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioEmployeesAll = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.qualificationControl1 = new QualificationControl();
            this.groupStatus = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioStatusWorking = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            this.radioStatusAll = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupEmployees)).BeginInit();
            this.groupEmployees.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupStatus)).BeginInit();
            this.groupStatus.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboCompany
            // 
            resources.ApplyResources(this.comboCompany, "comboCompany");
            this.comboCompany.ValueChanged += new System.EventHandler(this.comboCompany_ValueChanged);
            // 
            // comboDivision
            // 
            resources.ApplyResources(this.comboDivision, "comboDivision");
            this.comboDivision.ValueChanged += new System.EventHandler(this.comboDivision_ValueChanged);
            // 
            // radioButton3
            // 
            resources.ApplyResources(this.radioButton3, "radioButton3");
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // radioButton1
            // 
            resources.ApplyResources(this.radioButton1, "radioButton1");
            // 
            // radioButton2
            // 
            resources.ApplyResources(this.radioButton2, "radioButton2");
            this.radioButton2.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            // 
            // groupEmployees
            // 
            resources.ApplyResources(this.groupEmployees, "groupEmployees");
            this.groupEmployees.Controls.Add(this.linkLabel1);
            this.groupEmployees.Controls.Add(this.listBox1);
            this.groupEmployees.Controls.Add(this.radioEmployeesExcluded);
            this.groupEmployees.Controls.Add(this.radioEmployeesIncluded);
            this.groupEmployees.Controls.Add(this.radioEmployeesAll);
            this.groupEmployees.Name = "groupEmployees";
            // 
            // linkLabel1
            // 
            resources.ApplyResources(this.linkLabel1, "linkLabel1");
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.TabStop = true;
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // listBox1
            // 
            resources.ApplyResources(this.listBox1, "listBox1");
            this.listBox1.FormattingEnabled = true;
            this.listBox1.Name = "listBox1";
            // 
            // radioEmployeesExcluded
            // 
            resources.ApplyResources(this.radioEmployeesExcluded, "radioEmployeesExcluded");
            this.radioEmployeesExcluded.Name = "radioEmployeesExcluded";
            this.radioEmployeesExcluded.TabStop = true;
            this.radioEmployeesExcluded.UseVisualStyleBackColor = true;
            // 
            // radioEmployeesIncluded
            // 
            resources.ApplyResources(this.radioEmployeesIncluded, "radioEmployeesIncluded");
            this.radioEmployeesIncluded.Name = "radioEmployeesIncluded";
            this.radioEmployeesIncluded.TabStop = true;
            this.radioEmployeesIncluded.UseVisualStyleBackColor = true;
            // 
            // radioEmployeesAll
            // 
            resources.ApplyResources(this.radioEmployeesAll, "radioEmployeesAll");
            this.radioEmployeesAll.Checked = true;
            this.radioEmployeesAll.Name = "radioEmployeesAll";
            this.radioEmployeesAll.TabStop = true;
            this.radioEmployeesAll.UseVisualStyleBackColor = true;
            // 
            // qualificationControl1
            // 
            resources.ApplyResources(this.qualificationControl1, "qualificationControl1");
            this.qualificationControl1.Name = "qualificationControl1";
            this.qualificationControl1.NotSelectedVisible = true;
            this.qualificationControl1.NullText = "(Все)";
            this.qualificationControl1.QualificationID = resources.GetObject("qualificationControl1.QualificationID");
            this.qualificationControl1.QualificationSelector = 0;
            // 
            // groupStatus
            // 
            resources.ApplyResources(this.groupStatus, "groupStatus");
            this.groupStatus.Controls.Add(this.radioStatusWorking);
            this.groupStatus.Controls.Add(this.radioStatusAll);
            this.groupStatus.Name = "groupStatus";
            // 
            // radioStatusWorking
            // 
            resources.ApplyResources(this.radioStatusWorking, "radioStatusWorking");
            this.radioStatusWorking.Name = "radioStatusWorking";
            this.radioStatusWorking.UseVisualStyleBackColor = true;
            // 
            // radioStatusAll
            // 
            resources.ApplyResources(this.radioStatusAll, "radioStatusAll");
            this.radioStatusAll.Checked = true;
            this.radioStatusAll.Name = "radioStatusAll";
            this.radioStatusAll.TabStop = true;
            this.radioStatusAll.UseVisualStyleBackColor = true;
            // 
            // CompanyDivisionEmployeesControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.groupStatus);
            this.Controls.Add(this.qualificationControl1);
            this.Controls.Add(this.groupEmployees);
            resources.ApplyResources(this, "$this");
            this.Name = "CompanyDivisionEmployeesControl";
            this.Controls.SetChildIndex(this.groupEmployees, 0);
            this.Controls.SetChildIndex(this.qualificationControl1, 0);
            this.Controls.SetChildIndex(this.groupStatus, 0);
            this.Controls.SetChildIndex(this.label1, 0);
            this.Controls.SetChildIndex(this.groupBox1, 0);
            this.Controls.SetChildIndex(this.comboCompany, 0);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupEmployees)).EndInit();
            this.groupEmployees.ResumeLayout(false);
            this.groupEmployees.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupStatus)).EndInit();
            this.groupStatus.ResumeLayout(false);
            this.groupStatus.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox listBox1;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioEmployeesExcluded;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioEmployeesIncluded;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioEmployeesAll;
        private Garrotro.Adf.StyledControls.LinkLabelEx linkLabel1;
        protected Garrotro.Adf.UI.BasicControl.GroupBoxEx groupEmployees;
        private QualificationControl qualificationControl1;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupStatus;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioStatusWorking;
        private Garrotro.Adf.UI.BasicControl.RadioButtonEx radioStatusAll;
    }
}
