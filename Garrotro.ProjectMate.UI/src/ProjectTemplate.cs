/*
 * Template editor for a project record, built on ProjectBase. The constructor adjusts layout
 * margins after InitializeComponent. PreInitialize seeds defaults from session parameters and
 * shows the record's folder, then always calls the base initialization. OnUpdateUI turns two
 * template commands on or off from the record state, and clicking the folder link opens that
 * folder's window.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Garrotro.Adf.UI;
using Garrotro.Adf;
using Garrotro.ProjectMate.Data;
using Garrotro.ProjectMate.Folder;

namespace Garrotro.ProjectMate.UI
{
	/// <summary>
	/// Controller of ProjectTemplate.
	/// </summary>
	public partial class ProjectTemplate : ProjectBase
	{
        /// <summary>
        /// Set in PreInitialize from the Pjm6 session parameter UseBudgetPlanning.
        /// </summary>
        private bool useBudgetPlanning;

		public ProjectTemplate()
		{
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            
            // Add any initialization after the InitializeComponent call
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromHwnd(System.IntPtr.Zero))
            {
                float dpiX = g.DpiX;
                // Only at exactly 120 DPI does textComments get a bottom margin of 3 instead of
                // the 2 given in InitializeComponent.
                if (dpiX == 120.0)
                {
                    this.gridLayoutManager1.SetMargin(this.textComments, new Thickness(0, 2, 0, 3));
                }
            }
            // Replaces labelName's top margin of 5 from InitializeComponent with 3, at every DPI.
            this.gridLayoutManager1.SetMargin(this.labelName, new Thickness(2, 3, 2, 2));
        }

        /// <summary>
        /// The base update runs first; both template commands are then enabled only while
        /// DataSource.State is above zero.
        /// </summary>
        protected override void OnUpdateUI()
        {
            base.OnUpdateUI();

            bool modified = DataSource.State > 0;
            Garrotro.Adf.CommandBars.CommandManager commands = this.ParentFrame.CommandManager;

			commands.EnableCommand("Pjm5.CreateProjectUsingTemplate", modified);
            commands.EnableCommand("Pjm5.ProjectTemplateParameters", modified);
        }

        protected override void PreInitialize()
        {
            // Non-critical errors are shown and swallowed so base.PreInitialize still runs;
            // critical ones are rethrown and skip it.
            try
            {
                //Set Project Type to Default Project Type When Adding New Project.
                if (this.DataSource.State == Janus.Data.RecordState.Created)
                {
                    // The DBNull check comes before the cast because unboxing DBNull to int would
                    // throw.
                    if (Adf.App.Session.GetParameterValue("Pjm5", "DefaultProjectType") != System.DBNull.Value)
                    {
                        this.DataSource["ProjectTypeID"] = (int)Adf.App.Session.GetParameterValue("Pjm5", "DefaultProjectType");
                    }
                }

                //Set Parameter.
                useBudgetPlanning = (bool)Adf.App.Session.GetParameterValue("Pjm6", "UseBudgetPlanning");

                // An ID of "-1" hides the folder label and link; a real ID with a FolderID shows
                // them, and a real ID without one leaves their visibility unchanged.
                if (this.DataSource["ID"].ToString() != "-1")
                {
                    if (this.DataSource["FolderID"] != System.DBNull.Value)
                    {
                        labelFolder.Visible = true;
                        this.linkFolder.Visible = true;
  
                        // If FolderVisible is set, the link shows the folder's full path from
                        // Folder.GetFolder; otherwise it shows only the Name looked up in the
                        // Folder combo source by ID.
                        if ((bool)this.DataSource["FolderVisible"])
                        {
                            Garrotro.ProjectMate.Folder.Folder folder = Garrotro.ProjectMate.Folder.Folder.GetFolder((int)this.DataSource["FolderID"]);
                            this.linkFolder.Text = folder.Path;
                        }
                        else
                        {
                            this.linkFolder.Text = Adf.App.ComboDataSources.LookUp("Folder", "Name", string.Format("ID={0}", this.DataSource["FolderID"])).ToString();
                        }
                    }
                }
                else
                {
                    labelFolder.Visible = false;
                    this.linkFolder.Visible = false;
                }
                comboProjectType.RowFilter = "[State] = 1";
            }
            catch (Exception ex)
            {
                if (Adf.Common.IsCriticalException(ex)) throw;
                Adf.App.ShowError(ex);
            }
            base.PreInitialize();
        }

        #region Miscellaneous methods
        
        /// <summary>
        /// For example, objectId 7 and currency EUR give "(([State]=4 AND [CurrencyCode]='EUR') OR
        /// [ID]=7)" whatever the record state; a DBNull id drops the OR part.
        /// </summary>
        private string GetTypeFilter(object objectId, object currency)
        {
            if (objectId != DBNull.Value)
            {
                if (DataSource.State != Janus.Data.RecordState.Created)
                {
                    return string.Format("(([State]=4 AND [CurrencyCode]='{0}') OR [ID]={1})", currency, objectId);
                }
                else
                {
                    return string.Format("(([State]=4 AND [CurrencyCode]='{0}') OR [ID]={1})", currency, objectId);
                }
            }
            else
            {
                return string.Format("[State]=4 AND [CurrencyCode]='{0}'", currency);
            }
        }
        #endregion

        private void linkFolder_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // FolderID is checked again at click time because the record can change after
                // PreInitialize.
                if (this.DataSource["FolderID"] != System.DBNull.Value)
                {
                    Garrotro.ProjectMate.Folder.Folder folder = Garrotro.ProjectMate.Folder.Folder.GetFolder((int)this.DataSource["FolderID"]);
                    folder.OpenWindow();
                }
            }
            catch (Exception ex)
            {
                // Unlike PreInitialize, every exception here is shown and none is rethrown.
                Adf.App.ShowError(ex);
            }
        }
    }
}
