namespace Garrotro.ProjectMate.UI
{
    partial class CompanyCostCenterProjectManagerProjectControl
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyCostCenterProjectManagerProjectControl));
            this.labelOwnCompany = new System.Windows.Forms.Label();
            this.groupBoxCostCenter = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioButtonCostCenterFromList = new System.Windows.Forms.RadioButton();
            this.radioButtonCostCentrDM = new System.Windows.Forms.RadioButton();
            this.dropDownCostCenter = new DropDownListByParent();
            this.groupBoxProject = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.radioButtonNonActiveProject = new System.Windows.Forms.RadioButton();
            this.radioButtonActiveProject = new System.Windows.Forms.RadioButton();
            this.radioButtonProjectAll = new System.Windows.Forms.RadioButton();
            this.dropDownNonActiveProject = new DropDownListByParent();
            this.dropDownActiveProject = new DropDownListByParent();
            this.labelProjectManager = new System.Windows.Forms.Label();
            this.dropDownProjectManager = new DropDownListByParent();
            this.dropDownCompany = new DropDownListByParent();
            this.groupBoxCostCenter.SuspendLayout();
            this.groupBoxProject.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelOwnCompany
            // 
            resources.ApplyResources(this.labelOwnCompany, "labelOwnCompany");
            this.labelOwnCompany.Name = "labelOwnCompany";
            // 
            // groupBoxCostCenter
            // 
            resources.ApplyResources(this.groupBoxCostCenter, "groupBoxCostCenter");
            this.groupBoxCostCenter.Controls.Add(this.radioButtonCostCenterFromList);
            this.groupBoxCostCenter.Controls.Add(this.radioButtonCostCentrDM);
            this.groupBoxCostCenter.Controls.Add(this.dropDownCostCenter);
            this.groupBoxCostCenter.Name = "groupBoxCostCenter";
            this.groupBoxCostCenter.TabStop = false;
            // 
            // radioButtonCostCenterFromList
            // 
            resources.ApplyResources(this.radioButtonCostCenterFromList, "radioButtonCostCenterFromList");
            this.radioButtonCostCenterFromList.Name = "radioButtonCostCenterFromList";
            this.radioButtonCostCenterFromList.UseVisualStyleBackColor = true;
            // 
            // radioButtonCostCentrDM
            // 
            resources.ApplyResources(this.radioButtonCostCentrDM, "radioButtonCostCentrDM");
            this.radioButtonCostCentrDM.Checked = true;
            this.radioButtonCostCentrDM.Name = "radioButtonCostCentrDM";
            this.radioButtonCostCentrDM.TabStop = true;
            this.radioButtonCostCentrDM.UseVisualStyleBackColor = true;
            this.radioButtonCostCentrDM.CheckedChanged += new System.EventHandler(this.RadioButtonCostCentrCheckedChanged);
            // 
            // dropDownCostCenter
            // 
            resources.ApplyResources(this.dropDownCostCenter, "dropDownCostCenter");
            this.dropDownCostCenter.DisplayMember = "Name";
            this.dropDownCostCenter.ItemSource = "CostCenter";
            this.dropDownCostCenter.Name = "dropDownCostCenter";
            this.dropDownCostCenter.RowFilter = "[State] = 1";
            this.dropDownCostCenter.Sort = "Name ASC";
            this.dropDownCostCenter.ValueMember = "ID";
            this.dropDownCostCenter.Enter += new System.EventHandler(this.DropDownCostCenterEnter);
            // 
            // groupBoxProject
            // 
            resources.ApplyResources(this.groupBoxProject, "groupBoxProject");
            this.groupBoxProject.Controls.Add(this.radioButtonNonActiveProject);
            this.groupBoxProject.Controls.Add(this.radioButtonActiveProject);
            this.groupBoxProject.Controls.Add(this.radioButtonProjectAll);
            this.groupBoxProject.Controls.Add(this.dropDownNonActiveProject);
            this.groupBoxProject.Controls.Add(this.dropDownActiveProject);
            this.groupBoxProject.Name = "groupBoxProject";
            this.groupBoxProject.TabStop = false;
            // 
            // radioButtonNonActiveProject
            // 
            resources.ApplyResources(this.radioButtonNonActiveProject, "radioButtonNonActiveProject");
            this.radioButtonNonActiveProject.Name = "radioButtonNonActiveProject";
            this.radioButtonNonActiveProject.UseVisualStyleBackColor = true;
            this.radioButtonNonActiveProject.CheckedChanged += new System.EventHandler(this.radioButtonProject_CheckedChanged);
            // 
            // radioButtonActiveProject
            // 
            resources.ApplyResources(this.radioButtonActiveProject, "radioButtonActiveProject");
            this.radioButtonActiveProject.Name = "radioButtonActiveProject";
            this.radioButtonActiveProject.UseVisualStyleBackColor = true;
            this.radioButtonActiveProject.CheckedChanged += new System.EventHandler(this.radioButtonProject_CheckedChanged);
            // 
            // radioButtonProjectAll
            // 
            resources.ApplyResources(this.radioButtonProjectAll, "radioButtonProjectAll");
            this.radioButtonProjectAll.Checked = true;
            this.radioButtonProjectAll.Name = "radioButtonProjectAll";
            this.radioButtonProjectAll.TabStop = true;
            this.radioButtonProjectAll.UseVisualStyleBackColor = true;
            this.radioButtonProjectAll.CheckedChanged += new System.EventHandler(this.radioButtonProject_CheckedChanged);
            // 
            // dropDownNonActiveProject
            // 
            resources.ApplyResources(this.dropDownNonActiveProject, "dropDownNonActiveProject");
            this.dropDownNonActiveProject.DisplayMember = "Name";
            this.dropDownNonActiveProject.ItemSource = "Project";
            this.dropDownNonActiveProject.Name = "dropDownNonActiveProject";
            this.dropDownNonActiveProject.Sort = "Name ASC";
            this.dropDownNonActiveProject.ValueMember = "ID";
            this.dropDownNonActiveProject.Enter += new System.EventHandler(this.DropDownNonActiveProjectEnter);
            // 
            // dropDownActiveProject
            // 
            resources.ApplyResources(this.dropDownActiveProject, "dropDownActiveProject");
            this.dropDownActiveProject.DisplayMember = "Name";
            this.dropDownActiveProject.ItemSource = "Project";
            this.dropDownActiveProject.Name = "dropDownActiveProject";
            this.dropDownActiveProject.Sort = "Name ASC";
            this.dropDownActiveProject.ValueMember = "ID";
            this.dropDownActiveProject.Enter += new System.EventHandler(this.DropDownActiveProjectEnter);
            // 
            // labelProjectManager
            // 
            resources.ApplyResources(this.labelProjectManager, "labelProjectManager");
            this.labelProjectManager.Name = "labelProjectManager";
            // 
            // dropDownProjectManager
            // 
            resources.ApplyResources(this.dropDownProjectManager, "dropDownProjectManager");
            this.dropDownProjectManager.DisplayMember = "Name";
            this.dropDownProjectManager.ItemSource = "ManagerAccessible";
            this.dropDownProjectManager.Name = "dropDownProjectManager";
            this.dropDownProjectManager.RowFilter = "[State] = 1";
            this.dropDownProjectManager.Sort = "Name ASC";
            this.dropDownProjectManager.ValueMember = "ID";
            this.dropDownProjectManager.ValueChanged += new System.EventHandler(this.ItemsValueChanged);
            // 
            // dropDownCompany
            // 
            resources.ApplyResources(this.dropDownCompany, "dropDownCompany");
            this.dropDownCompany.DisplayMember = "Code";
            this.dropDownCompany.ItemSource = "Company";
            this.dropDownCompany.Name = "dropDownCompany";
            this.dropDownCompany.RowFilter = "[State] = 1 AND [Own] = 1";
            this.dropDownCompany.Sort = "Code ASC";
            this.dropDownCompany.ValueMember = "ID";
            this.dropDownCompany.ValueChanged += new System.EventHandler(this.ItemsValueChanged);
            // 
            // CompanyCostCenterProjectManagerProjectControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.labelProjectManager);
            this.Controls.Add(this.dropDownProjectManager);
            this.Controls.Add(this.groupBoxProject);
            this.Controls.Add(this.groupBoxCostCenter);
            this.Controls.Add(this.labelOwnCompany);
            this.Controls.Add(this.dropDownCompany);
            resources.ApplyResources(this, "$this");
            this.Name = "CompanyCostCenterProjectManagerProjectControl";
            this.groupBoxCostCenter.ResumeLayout(false);
            this.groupBoxCostCenter.PerformLayout();
            this.groupBoxProject.ResumeLayout(false);
            this.groupBoxProject.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private DropDownListByParent dropDownCompany;
        private DropDownListByParent dropDownCostCenter;
        private DropDownListByParent dropDownNonActiveProject;
        private DropDownListByParent dropDownActiveProject;
        private System.Windows.Forms.Label labelOwnCompany;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxCostCenter;
        private System.Windows.Forms.RadioButton radioButtonCostCentrDM;
        private System.Windows.Forms.RadioButton radioButtonCostCenterFromList;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBoxProject;
        private System.Windows.Forms.Label labelProjectManager;
        private DropDownListByParent dropDownProjectManager;
        private System.Windows.Forms.RadioButton radioButtonNonActiveProject;
        private System.Windows.Forms.RadioButton radioButtonActiveProject;
        private System.Windows.Forms.RadioButton radioButtonProjectAll;
    }
}
