/*
 * Loads the projects of the "IssueProjects" combo source into the inherited project list and saves
 * the user's choice back to the database. OnLoad reads only rows with ID above zero, sorted by
 * Code, turns each into a Project, and then calls RefreshLists. OnOK passes the base class's XML
 * to the update procedure and then resets the same combo source.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.UI
{
	public class IssueProjectSettingsDialog : ProjectSettingsDialogBase
	{
		private System.ComponentModel.IContainer components;

		public IssueProjectSettingsDialog()
		{
			InitializeComponent();

		}

		#region Overrides

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);

			//
			// Populate Project List
			//
			DataView dv = App.ComboDataSources["IssueProjects"].GetDataView("[ID]>0","[Code]");

			for (int i = 0; i < dv.Count; i++)
			{
				// Each cast needs a non-null value of the matching type, so a DBNull in ID, Code,
				// Name or Selected throws InvalidCastException and stops the load.
				Project p = new Project((int)dv[i]["ID"], (string)dv[i]["Code"], (string)dv[i]["Name"], (bool)dv[i]["Selected"]);
				ProjectList.Add(p);
			}

			RefreshLists();
		}

		protected override void OnOK()
		{
			App.DataManager.ExecuteNonQuery("pjm5IssueProjectUpdate", new object[] { base.GetXmlData() });
			// The reset comes after the update call, so it is skipped if that call throws.
			App.ComboDataSources["IssueProjects"].Reset();
		}

		#endregion
			
		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IssueProjectSettingsDialog));
			this.SuspendLayout();
			// 
			// IssueProjectSettingsDialog
			// 
			resources.ApplyResources(this, "$this");
			this.Name = "IssueProjectSettingsDialog";
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion
	}
}
