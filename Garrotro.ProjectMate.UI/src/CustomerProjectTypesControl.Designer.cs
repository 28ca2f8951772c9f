using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.Adf.UI.BasicControl;

namespace Garrotro.ProjectMate.UI
{
	partial class CustomerProjectTypesControl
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerProjectTypesControl));
			this.label1 = new System.Windows.Forms.Label();
			this.comboCustomer = new DropDownList();
			this.gbProject = new GroupBoxEx();
			this.rbProjectActive = new RadioButtonEx();
			this.rbProjectAll = new RadioButtonEx();
			this.rbProjectInactive = new RadioButtonEx();
			this.comboActiveProjectID = new DropDownList();
			this.comboInactiveProjectID = new DropDownList();
			((System.ComponentModel.ISupportInitialize)(this.gbProject)).BeginInit();
			this.gbProject.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// comboCustomer
			// 
			resources.ApplyResources(this.comboCustomer, "comboCustomer");
			this.comboCustomer.DisplayMember = "Code";
			this.comboCustomer.ItemSource = "Company";
			this.comboCustomer.Name = "comboCustomer";
			this.comboCustomer.RowFilter = "[State]=1 AND [Own]=0";
			this.comboCustomer.SelectedIndex = -1;
			this.comboCustomer.Sort = "Code";
			this.comboCustomer.ValueMember = "ID";
			this.comboCustomer.ValueChanged += new System.EventHandler(comboCustomer_ValueChanged);
			// 
			// gbProject
			// 
			resources.ApplyResources(this.gbProject, "gbProject");
			this.gbProject.Controls.Add(this.rbProjectActive);
			this.gbProject.Controls.Add(this.rbProjectAll);
			this.gbProject.Name = "gbProject";
			// 
			// rbProjectActive
			// 
			resources.ApplyResources(this.rbProjectActive, "rbProjectActive");
			this.rbProjectActive.Name = "rbProjectActive";
			this.rbProjectActive.UseVisualStyleBackColor = true;
			this.rbProjectActive.CheckedChanged += new System.EventHandler(this.rbProjectActive_CheckedChanged);
			// 
			// rbProjectAll
			// 
			resources.ApplyResources(this.rbProjectAll, "rbProjectAll");
			this.rbProjectAll.Checked = true;
			this.rbProjectAll.Name = "rbProjectAll";
			this.rbProjectAll.TabStop = true;
			this.rbProjectAll.UseVisualStyleBackColor = true;
			this.rbProjectAll.CheckedChanged += new System.EventHandler(this.rbProjectAll_CheckedChanged);
			// 
			// rbProjectInactive
			// 
			resources.ApplyResources(this.rbProjectInactive, "rbProjectInactive");
			this.rbProjectInactive.Name = "rbProjectInactive";
			this.rbProjectInactive.UseVisualStyleBackColor = true;
			this.rbProjectInactive.CheckedChanged += new System.EventHandler(this.rbProjectInactive_CheckedChanged);
			// 
			// comboActiveProjectID
			// 
			resources.ApplyResources(this.comboActiveProjectID, "comboActiveProjectID");
			this.comboActiveProjectID.DisplayMember = "Name";
			this.comboActiveProjectID.ItemSource = "Project";
			this.comboActiveProjectID.Name = "comboActiveProjectID";
			this.comboActiveProjectID.RowFilter = "[State]=2 AND [Type]=1";
			this.comboActiveProjectID.SelectedIndex = -1;
			this.comboActiveProjectID.Sort = "Name";
			this.comboActiveProjectID.ValueMember = "ID";
			this.comboActiveProjectID.ValueChanged += new System.EventHandler(this.comboActiveProjectID_ValueChanged);
			// 
			// comboInactiveProjectID
			// 
			resources.ApplyResources(this.comboInactiveProjectID, "comboInactiveProjectID");
			this.comboInactiveProjectID.DisplayMember = "Name";
			this.comboInactiveProjectID.ItemSource = "Project";
			this.comboInactiveProjectID.Name = "comboInactiveProjectID";
			this.comboInactiveProjectID.RowFilter = "[State] IN (1, 3, 4) AND [Type]=1";
			this.comboInactiveProjectID.SelectedIndex = -1;
			this.comboInactiveProjectID.Sort = "Name";
			this.comboInactiveProjectID.ValueMember = "ID";
			this.comboInactiveProjectID.ValueChanged += new System.EventHandler(this.comboInactiveProjectID_ValueChanged);
			// 
			// CustomerProjectTypesControl
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.comboInactiveProjectID);
			this.Controls.Add(this.comboActiveProjectID);
			this.Controls.Add(this.rbProjectInactive);
			this.Controls.Add(this.gbProject);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboCustomer);
			this.Name = "CustomerProjectTypesControl";
			((System.ComponentModel.ISupportInitialize)(this.gbProject)).EndInit();
			this.gbProject.ResumeLayout(false);
			this.gbProject.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		/// <summary>Текст "Заказчик"</summary>
		protected System.Windows.Forms.Label label1;

		/// <summary>Выбор заказчика</summary>
		protected DropDownList comboCustomer;

		/// <summary>
		/// Фильтр проектов
		/// </summary>
		protected GroupBoxEx gbProject;

		/// <summary>
		/// Фильтр завершённых проектов
		/// </summary>
		protected RadioButtonEx rbProjectInactive;

		/// <summary>
		/// Фильтр действующих проектов
		/// </summary>
		protected RadioButtonEx rbProjectActive;

		/// <summary>
		/// Фильтр всех проектов
		/// </summary>
		protected RadioButtonEx rbProjectAll;

		/// <summary>Выбор проекта, который находится в разработке</summary>
		protected DropDownList comboActiveProjectID;

		/// <summary>Выбор проекта, который завершён разработкой</summary>
		protected DropDownList comboInactiveProjectID;
	} // CustomerProjectTypesControl
}
