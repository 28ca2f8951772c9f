/*
 * A pair of linked drop-down lists, a company and a top-level project. Both lists only show
 * projects with no parent, State 2 and Type 1. Picking a company narrows the project list to that
 * customer. Picking a project while no company is chosen fills in the project's customer company.
 * Each handler unhooks the other one while it changes that list, so the two handlers do not
 * trigger each other.
 */
using System;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	public class CompanyParentProjects : System.Windows.Forms.UserControl
	{
		#region private field
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelCompany;
		protected Garrotro.Adf.UI.DropDownList comboCompany;
		private System.Windows.Forms.Label labelProject;
		protected Garrotro.Adf.UI.DropDownList comboProject;
		#endregion

		#region public properties

		/// <summary>
		/// Reads or sets the selected project by its ID column value.
		/// </summary>
		public object Project
		{
			get { return comboProject.Value; }
			set { comboProject.Value = value; }
		} 
		#endregion

	   public CompanyParentProjects()
		{
			InitializeComponent();
		}

		#region private methods
		private void ComboCompanyValueChanged(object sender, EventArgs e)
		{
			// Detached while the project filter and index change, so those changes do not run the
			// project handler and alter the company again; reattached at the end.
			comboProject.ValueChanged -= new EventHandler(this.ComboProjectValueChanged);
			// For example, a company with ID 42 at an index above 0 narrows the projects to
			// customer 42 and resets the project list to index 0. Index 0 or below drops the
			// company condition.
			if (comboCompany.SelectedIndex > 0)
			{
				comboProject.RowFilter = string.Format("[ParentProjectID] IS NULL AND [State] = 2 AND [Type] = 1 AND [CustomerCompany] IS NOT NULL AND [CustomerCompany] = {0}", comboCompany.Value);
				comboProject.SelectedIndex = 0;
			}
			else
				comboProject.RowFilter = "[ParentProjectID] IS NULL AND [State] = 2 AND [Type] = 1";
			comboProject.ValueChanged += new EventHandler(this.ComboProjectValueChanged);
		}

		private void ComboProjectValueChanged(object sender, EventArgs e)
		{
			// Detached while the company is filled in, so setting it does not re-run the company
			// handler and reset the project index.
			comboCompany.ValueChanged -= new EventHandler(this.ComboCompanyValueChanged);
			// Only acts when no company is chosen yet and a project at an index above 0 is.
			if (comboCompany.SelectedIndex == 0 && comboProject.SelectedIndex > 0)
			{
				System.Data.DataView view = App.ComboDataSources["Project"].GetDataView(string.Format("[ID]={0}", comboProject.Value), "");
				if (view.Count > 0)
				{
					comboCompany.Value = view[0]["CustomerCompany"];

					// When no company item matches the project's customer, the company goes back
					// to index 0 and the project list stays unfiltered by company.
					if (comboCompany.DataItem == null)
					{
						comboCompany.SelectedIndex = 0;
						comboProject.RowFilter = string.Format("[ParentProjectID] IS NULL AND [State] = 2 AND [Type] = 1");
					}
					else
						comboProject.RowFilter = string.Format("[ParentProjectID] IS NULL AND [State] = 2 AND [Type] = 1 AND [CustomerCompany] IS NOT NULL AND [CustomerCompany] = {0}", comboCompany.Value);
				}
			}
			comboCompany.ValueChanged += new EventHandler(this.ComboCompanyValueChanged);
		} 
		#endregion
		
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyParentProjects));
			this.labelCompany = new System.Windows.Forms.Label();
			this.labelProject = new System.Windows.Forms.Label();
			this.comboProject = new Garrotro.Adf.UI.DropDownList();
			this.comboCompany = new Garrotro.Adf.UI.DropDownList();
			this.SuspendLayout();
			// 
			// labelCompany
			// 
			resources.ApplyResources(this.labelCompany, "labelCompany");
			this.labelCompany.Name = "labelCompany";
			// 
			// labelProject
			// 
			resources.ApplyResources(this.labelProject, "labelProject");
			this.labelProject.Name = "labelProject";
			// 
			// comboProject
			// 
			resources.ApplyResources(this.comboProject, "comboProject");
			this.comboProject.DisplayMember = "Code";
			this.comboProject.ItemSource = "Project";
			this.comboProject.Name = "comboProject";
			this.comboProject.RowFilter = "[ParentProjectID] IS NULL AND [State] = 2 AND [Type] = 1";
			this.comboProject.Sort = "Name";
			this.comboProject.ValueMember = "ID";
			this.comboProject.ValueChanged += new EventHandler(this.ComboProjectValueChanged);
			// 
			// comboCompany
			// 
			resources.ApplyResources(this.comboCompany, "comboCompany");
			this.comboCompany.DisplayMember = "Code";
			this.comboCompany.ItemSource = "Company";
			this.comboCompany.Name = "comboCompany";
			this.comboCompany.RowFilter = "[State]=1 AND [Own]=0";
			this.comboCompany.SelectedIndex = -1;
			this.comboCompany.Sort = "Name";
			this.comboCompany.ValueMember = "ID";
			this.comboCompany.ValueChanged += new EventHandler(this.ComboCompanyValueChanged);
			// 
			// CompanyParentProjects
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;			
			this.Controls.Add(this.comboProject);
			this.Controls.Add(this.labelProject);
			this.Controls.Add(this.labelCompany);
			this.Controls.Add(this.comboCompany);
			this.Name = "CompanyParentProjects";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}

	
}
