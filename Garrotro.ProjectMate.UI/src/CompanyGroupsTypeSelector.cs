/*
 * A user control for choosing between companies and projects, with an optional check box for
 * summing by company groups. The two radio buttons and the check box are kept consistent by their
 * CheckedChanged handlers: the check box can only be on while companies is chosen. TypeSelector
 * and SumByCompanyGroups read and set that state from outside. When the session does not use
 * company relationships, SetControlsParameters hides the summing part and shrinks the control to
 * the remaining group box.
 */
using System;
using System.Windows.Forms;

using Garrotro.Adf;
using Garrotro.Adf.UI;

namespace Garrotro.ProjectMate.UI
{
	public class CompanyGroupsTypeSelector : System.Windows.Forms.UserControl
	{
		#region private field
		private System.ComponentModel.IContainer components;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx gbSumming;
		private Garrotro.Adf.UI.BasicControl.GroupBoxEx gbInCut;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx rbCompanies;
		private Garrotro.Adf.UI.BasicControl.CheckBoxEx chkByCompanyGroups;
		private Garrotro.Adf.UI.BasicControl.RadioButtonEx rbProjects;
		#endregion

		public CompanyGroupsTypeSelector()
		{
			InitializeComponent();
			// Runs after InitializeComponent because it moves and resizes the controls created
			// there.
			SetControlsParameters();
		}

		#region public properties
		public bool SumByCompanyGroups
		{
			get { return chkByCompanyGroups.Checked; }
			set { chkByCompanyGroups.Checked = value; }
		}

		/// <summary>
		/// Filtr: 0 -> Company, 1 -> Project
		/// </summary>
		public int TypeSelector
		{
			get
			{
				// Any state where rbCompanies is unchecked reads as 1, including neither button
				// being checked.
				return rbCompanies.Checked ? 0 : 1;
			}
			set
			{
				// Values other than 0 and 1 leave both buttons as they are.
				switch (value)
				{
					case 0:
						rbCompanies.Checked = true;
						break;
					case 1:
						rbProjects.Checked = true;
						break;
				}
			}
		}
		#endregion

		#region private handlers
		/// <summary>
		/// Turning group summing on forces the companies choice. The handler chain stops there
		/// because rbProjects_CheckedChanged does nothing when its button is being cleared.
		/// </summary>
		private void chkByCompanyGroups_CheckedChanged(object sender, EventArgs e)
		{
			if (chkByCompanyGroups.Checked)
				rbCompanies.Checked = true;
		}

		private void rbCompanies_CheckedChanged(object sender, EventArgs e)
		{
			if (rbCompanies.Checked)
				rbProjects.Checked = false;
		}

		/// <summary>
		/// Choosing projects clears companies and also turns group summing off, so summing by
		/// groups is never left on with projects.
		/// </summary>
		private void rbProjects_CheckedChanged(object sender, EventArgs e)
		{
			if (rbProjects.Checked){
				rbCompanies.Checked = false;
				chkByCompanyGroups.Checked = false;
			}
		}

		private void SetControlsParameters()
		{
			// App.IsCreated is checked first so Session is only read once the application exists;
			// a null UseCompanyRelationships counts as false.
			bool usingCompaniesRelations = App.IsCreated && (App.Session.UseCompanyRelationships ?? false);
			gbSumming.Visible = usingCompaniesRelations;
			chkByCompanyGroups.Visible = usingCompaniesRelations;
			// At 120 DPI the check box is raised 3 pixels and the summing group box is shortened
			// by 3.
			if (SystemParameters.DpiX == 120)
			{
				chkByCompanyGroups.Location = new System.Drawing.Point(chkByCompanyGroups.Location.X, chkByCompanyGroups.Location.Y - 3);
				gbSumming.Height -= 3;
			}				
			// Without company relationships, the in-cut group box takes the hidden summing box's
			// place and the control shrinks to its height.
			if (!usingCompaniesRelations)
			{
				gbInCut.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
				gbInCut.Location = gbSumming.Location;
				this.Height = gbInCut.Height;
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompanyGroupsTypeSelector));
			this.gbSumming = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.gbInCut = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
			this.rbCompanies = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.rbProjects = new Garrotro.Adf.UI.BasicControl.RadioButtonEx();
			this.chkByCompanyGroups = new Garrotro.Adf.UI.BasicControl.CheckBoxEx();
			((System.ComponentModel.ISupportInitialize)(this.gbSumming)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gbInCut)).BeginInit();
			this.gbInCut.SuspendLayout();
			this.SuspendLayout();
			// 
			// gbSumming
			// 
			resources.ApplyResources(this.gbSumming, "gbSumming");
			this.gbSumming.Name = "gbSumming";
			// 
			// gbInCut
			// 
			this.gbInCut.Controls.Add(this.rbCompanies);
			this.gbInCut.Controls.Add(this.rbProjects);
			resources.ApplyResources(this.gbInCut, "gbInCut");
			this.gbInCut.Name = "gbInCut";
			// 
			// rbCompanies
			// 
			resources.ApplyResources(this.rbCompanies, "rbCompanies");
			this.rbCompanies.Checked = true;
			this.rbCompanies.Name = "rbCompanies";
			this.rbCompanies.TabStop = true;
			this.rbCompanies.UseVisualStyleBackColor = true;
			this.rbCompanies.CheckedChanged += new System.EventHandler(this.rbCompanies_CheckedChanged);
			// 
			// rbProjects
			// 
			resources.ApplyResources(this.rbProjects, "rbProjects");
			this.rbProjects.Name = "rbProjects";
			this.rbProjects.UseVisualStyleBackColor = true;
			this.rbProjects.CheckedChanged += new System.EventHandler(this.rbProjects_CheckedChanged);
			// 
			// chkByCompanyGroups
			// 
			resources.ApplyResources(this.chkByCompanyGroups, "chkByCompanyGroups");
			this.chkByCompanyGroups.BackColor = System.Drawing.Color.Transparent;
			this.chkByCompanyGroups.Name = "chkByCompanyGroups";
			this.chkByCompanyGroups.CheckedChanged += new System.EventHandler(this.chkByCompanyGroups_CheckedChanged);
			// 
			// CompanyGroupsTypeSelector
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.chkByCompanyGroups);
			this.Controls.Add(this.gbInCut);
			this.Controls.Add(this.gbSumming);
			this.Name = "CompanyGroupsTypeSelector";
			resources.ApplyResources(this, "$this");
			((System.ComponentModel.ISupportInitialize)(this.gbSumming)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gbInCut)).EndInit();
			this.gbInCut.ResumeLayout(false);
			this.gbInCut.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
