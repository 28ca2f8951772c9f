/*
 * Shows the available project templates in a list view, with a first entry for an empty project
 * whose Tag is DBNull. On activation the list is refilled, the previously chosen template (or the
 * empty entry) is selected, and the current user's employee record is looked up. Next stays
 * blocked while nothing is selected or no employee is found. Leaving with Next either stores the
 * template ID and name in the shared Data, or, for the empty entry, creates a blank project
 * directly and closes the wizard silently. Changing the selection shows the template's comments.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Garrotro.ProjectMate.UI.Properties;
using Garrotro.Adf;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf.Data;
using System.Drawing;
using System.Data;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
	/// <summary>
	/// Project template choice page.
	/// </summary>
	public class PrjTemplates : InteriorWizardPage
	{
        private ListView listView1;
        private System.Windows.Forms.ColumnHeader columnName;
        private System.Windows.Forms.ColumnHeader columnCreated;
        private System.Windows.Forms.ColumnHeader columnModified;
        private Garrotro.Adf.UI.BasicControl.GroupBoxEx groupBox2;
        private Garrotro.Adf.UI.BasicControl.TextBoxEx textComments;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        /// <summary>
        /// Starts as DBNull so AllowedActions keeps Next disabled until OnActivate finds an
        /// employee.
        /// </summary>
        private object employeeID = DBNull.Value;

		/// <summary>
		/// Constructor.
		/// </summary>		
		public PrjTemplates()
		{
			InitializeComponent();

            // The project template class's large image becomes index 0 of a 32x32 image list, and
            // FillList gives every item that index.
            Guid projectTemplateClassGuid = App.DocumentManager.GetClassGuid("Pjm5.ProjectTemplate");
            ImageList il = new ImageList();
            il.ImageSize = new Size(32, 32);
            il.TransparentColor = Color.Transparent;
            il.ColorDepth = ColorDepth.Depth32Bit;
            il.Images.Add(App.DocumentManager.Documents[projectTemplateClassGuid].LargeImage);

            listView1.LargeImageList = il;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrjTemplates));
            this.listView1 = new System.Windows.Forms.ListView();
            this.columnName = new System.Windows.Forms.ColumnHeader();
            this.columnCreated = new System.Windows.Forms.ColumnHeader();
            this.columnModified = new System.Windows.Forms.ColumnHeader();
            this.groupBox2 = new Garrotro.Adf.UI.BasicControl.GroupBoxEx();
            this.textComments = new Garrotro.Adf.UI.BasicControl.TextBoxEx();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // listView1
            // 
            resources.ApplyResources(this.listView1, "listView1");
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnName,
            this.columnCreated,
            this.columnModified});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.DoubleClick += new System.EventHandler(this.listView1_DoubleClick);
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // columnName
            // 
            resources.ApplyResources(this.columnName, "columnName");
            // 
            // columnCreated
            // 
            resources.ApplyResources(this.columnCreated, "columnCreated");
            // 
            // columnModified
            // 
            resources.ApplyResources(this.columnModified, "columnModified");
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.textComments);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // textComments
            // 
            resources.ApplyResources(this.textComments, "textComments");
            this.textComments.BorderStyle = Janus.Windows.GridEX.BorderStyle.None;
            this.textComments.Name = "textComments";
            this.textComments.ReadOnly = true;
            // 
            // PrjTemplates
            // 
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.listView1);
            resources.ApplyResources(this, "$this");
            this.Name = "PrjTemplates";
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Gets Data object associated with wizard.
		/// </summary>
		public Data Data
		{
			get
			{
				return (Data)Wizard.StateData;
			}
		}

		
		#region Overrides

		protected override void OnLoad(EventArgs e)
		{	
			base.OnLoad (e);
		}

        private object GetCurrentUserEmployeeID()
        {           
            Guid employeeClassGuid = App.DocumentManager.GetClassGuid("Adf.Employee");
            object userID = App.Session.User.ID;
            // Filters the cached Employee combo source by UserID equal to the session user's ID.
            // It returns the first match's ID, or DBNull when the user has no employee record.
            DataView dvEmployee = App.ComboDataSources["Employee"].GetDataView(string.Format("[UserID]={0}", userID), null);
            if (dvEmployee.Count > 0)
            {
                return dvEmployee[0].Row["ID"];
            }
            return DBNull.Value;
        }

		protected override void OnActivate(ActionEventArgs e)
		{
			FillList();

			// Index 0 always exists because FillList adds the empty-project entry first.
			if (Data.TemplateID == DBNull.Value)
				listView1.Items[0].Selected = true;
			else
			{
				// Items are matched by Tag equality; if no item matches, nothing is selected and
				// Next stays disabled.
				for(int i = 0; i < listView1.Items.Count; i++)
				{
					if (listView1.Items[i].Tag.Equals(Data.TemplateID))
					{
						listView1.Items[i].Selected = true;
						break;
					}
				}
			}

            employeeID = GetCurrentUserEmployeeID();
            if (employeeID == DBNull.Value)
            {
                App.ShowMessage(Resources.WizardProjectTemplateError);
                return;
            }

            base.OnActivate(e);
		}

		protected override void OnDeactivate(ActionEventArgs e)
		{
			if (e.Action == WizardAction.Next)
			{
				// SelectedItems[0] relies on AllowedActions having blocked Next while nothing is
				// selected.
				object templateID = listView1.SelectedItems[0].Tag;
				if (templateID == DBNull.Value)
				{					
					// The empty entry bypasses the remaining pages: a blank Pjm5.Project item is
					// created in the wizard context, the dialog closes silently, and
					// base.OnDeactivate is never reached.
					Guid prjGuid = App.DocumentManager.GetClassGuid("Pjm5.Project");
					Data.Project = App.DocumentManager.Documents[prjGuid].CreateDataItem(Data.Context);
                    WizardDialog.CloseSilent();

                    if (Data.Context.Owner.DataItem != null && Data.Context.Owner.DataItem.DataSet.Tables["Project"] != null) //случай для мастера создания подпроекта
                    {                        
                        // ID[0] is the first key value of the owner's data item, written to the
                        // first row of the new project's Project table.
                        Data.Project.DataSet.Tables["Project"].Rows[0]["ParentProjectID"] = Data.Context.Owner.DataItem.ID[0];
                    }
                    return;
				}
				else
				{
                    if (listView1.SelectedItems.Count > 0)
                    {
                        Data.TemplateID = templateID;
                        Data.TemplateName = listView1.SelectedItems[0].Text;
                    }
				}
			}
            base.OnDeactivate(e);
		}

		/// <summary>
		/// The list is rebuilt on every activation, so it reflects the current ProjectTemplates
		/// rows. The final LargeIcon view replaces the Details view set in InitializeComponent.
		/// </summary>
		private void FillList()
		{
			listView1.Items.Clear();
            ListViewItem item = new ListViewItem(Resources.EmptyProjectTemplate, 0);
			item.Tag = DBNull.Value;
			listView1.Items.Add(item);

			foreach(DataRow row in Data.ProjectTemplates.Rows)
			{
				item = new ListViewItem(row["FileAs"].ToString(), 0);
				item.Tag = row["ID"];
				item.SubItems.Add(row["Created"].ToString());
				item.SubItems.Add(row["Modified"].ToString());
				listView1.Items.Add(item);
			}			
			listView1.View = View.LargeIcon;
		}

		#endregion

		private void listView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Clearing first keeps old text from showing when nothing is selected or no row
			// matches.
			textComments.Text = "";
			if (listView1.SelectedItems.Count > 0)
			{
				object id = listView1.SelectedItems[0].Tag;

				foreach(DataRow row in Data.ProjectTemplates.Rows)
				{
					if (row["ID"].Equals(id))
					{
						// Line feeds become CR-LF pairs so the multi-line box breaks lines; for
						// example, "a\nb" shows as two lines.
						textComments.Text = row["Comments"].ToString().Replace("\n", "\r\n").Replace("\n\n", "\n");
						break;
					}
				}
			}
		}

		private void listView1_DoubleClick(object sender, EventArgs e)
		{
			// A double-click acts as Next only with exactly one item selected and Next currently
			// allowed.
			if (listView1.SelectedItems.Count == 1 && (AllowedActions & WizardAction.Next) == WizardAction.Next)
			{
				Wizard.Dialog.NavigateNext();
			}			
		}

		public override WizardAction AllowedActions
		{
			get
			{
                // Only the Next flag is masked out; every other action the base page allows passes
                // through unchanged.
                if (listView1.SelectedItems.Count == 0 || employeeID == DBNull.Value)
					return base.AllowedActions & ~WizardAction.Next;

				return base.AllowedActions;
			}
		}
       
    }
}
