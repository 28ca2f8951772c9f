/*
 * Lists the projects picked in the wizard and, when applied, writes the chosen activity types and
 * expense codes into each of those projects and saves them through a database update command.
 * OnActivate fills the status text from Data.Selected. Apply opens one connection and one command,
 * then for each selected project loads its dataset, edits the ProjectActivityType and
 * ProjectExpenseCode tables according to the mode flags that WizardSelect stores in Data, and
 * sends the dataset as XML. The two existence helpers decide whether a row is updated in place or
 * added new.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using Garrotro.Adf.UI.Wizard;
using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    /// <summary>
    /// Final wizard page, whose Apply performs the actual save for all selected projects.
    /// </summary>
    public class StatusPage:StatusWizardPage
    {
        /// <summary>
        /// Holds the XML of the most recently sent project dataset; each pass of the project loop
        /// in Apply overwrites it.
        /// </summary>
        string xmldoc;
        /// <summary>
        /// Container for the designer-created components
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// ClassConstructor
        /// </summary>
        public StatusPage()
        {
            // Required designer variable.
            InitializeComponent();
        }

        /// <summary>
        /// Property to access to the wizard data.
        /// </summary>
        public Data Data
        {
            // Casts the wizard's shared state, which the other pages of this wizard fill in, so
            // the cast throws if the state data is some other type.
            get { return (Data)Wizard.StateData; }
        }

        /// <summary>
        /// Load initialization
        /// </summary>
        protected override void OnLoad( EventArgs e )
        {
            base.OnLoad( e );        
        }


        /// <summary>
        /// Executed when the page is activated, allows us to show 
        /// data in the status text control.
        /// </summary>
        protected override void OnActivate(ActionEventArgs e)
        {
            base.OnActivate(e);

            // Clearing first keeps a second activation of the page, such as after going back and
            // forward, from appending a duplicate list.
            textStatus.Text = string.Empty;

            foreach (Project project in Data.Selected)
            {
                // Each project adds one line ending in CRLF; for example, three selected projects
                // give three lines of the form: name label, name, code label, code.
                textStatus.Text += Properties.Resources.Name + " "+ project.Name + " " + Properties.Resources.Code + " " + project.Code +  " \r\n";
            }        }


        /// <summary>
        /// Apply the changes
        /// </summary>
        protected override void Apply()
        {
            base.Apply();

            IDataItem dataItem;

            // The class guid is looked up once and reused to fetch every project document by ID
            // inside the loop.
            Guid projectClassGuid = App.DocumentManager.GetClassGuid("Pjm5.Project");
            try
            {


                // One connection and one command serve all projects; the command must have its
                // connection set before the first ExecuteNonQuery.
                AdfConnection adfconn = App.Session.CreateConnection();
                try
                {
                    adfconn.Open();
                    AdfCommand adfcmd = App.DataManager.GetCommand("pjm5ProjectUpdate");
                    try
                    {
                        adfcmd.Connection = adfconn;
                        foreach (Project projectType in Data.Selected)
                        {
                            // The loop variable holds a Project despite its name; its ID selects
                            // the project document whose dataset is edited.
                            dataItem = App.DocumentManager.Documents[projectClassGuid].GetByID(projectType.ID);

                            System.Data.DataSet ds = dataItem.DataSet;
                            System.Data.DataTable dt = ds.Tables["ProjectActivityType"];

                            // Activity types are touched only when one of the two activity type
                            // pages was in use; otherwise the table is sent unchanged.
                            if (Data.ShowActivityTypesPage || Data.ShowActivityTypesPageToDelete)
                            {
                                foreach (ActivityType activityType in Data.ActivityTypeList)
                                {
                                    if (IsActivityTypeExistInProject(dt, activityType.ID))
                                    {
                                        // The existence check just above guarantees at least one
                                        // match, so drs[0] is present; only the first matching row
                                        // is changed.
                                        DataRow[] drs = dt.Select(string.Format("[ID] = {0}", activityType.ID));

                                        // In Add mode a selected type is reactivated and its
                                        // Billable copied; in Delete mode a selected type is
                                        // deactivated; in Update mode Actively mirrors Selected,
                                        // and Billable changes only for selected types. Unselected
                                        // types are left alone in Add and Delete modes.
                                        if (Data.AddData && activityType.Selected)
                                        {
                                            drs[0]["Actively"] = true;
                                            drs[0]["Billable"] = activityType.Billable;
                                        }
                                        else if (Data.DeleteData && activityType.Selected)
                                        {
                                            drs[0]["Actively"] = false;
                                            drs[0]["Billable"] = activityType.Billable;
                                        }
                                        else if (Data.UpdateData)
                                        {
                                            drs[0]["Actively"] = activityType.Selected;

                                            if (activityType.Selected)
                                            {
                                                drs[0]["Billable"] = activityType.Billable;
                                            }
                                        }
                                    }
                                    else if (activityType.Selected && !Data.DeleteData)
                                    {
                                        // A type the project lacks gets a new active row only if
                                        // it is selected and the mode is not Delete, so Delete
                                        // mode never adds rows.
                                        DataRow dr = dt.NewRow();
                                        dr["ID"] = activityType.ID;
                                        dr["Name"] = activityType.Name;
                                        dr["Billable"] = activityType.Billable;
                                        dr["Actively"] = true;
                                        dt.Rows.Add(dr);
                                    }
                                }
                            }

                            System.Data.DataTable dtExpenseCode = ds.Tables["ProjectExpenseCode"];
                            // Expense codes follow exactly the same mode rules as activity types,
                            // against the ProjectExpenseCode table.
                            if (Data.ShowExpenseCodesPage || Data.ShowExpenseCodesPageToDelete)
                            {
                                foreach (ExpenseCode expenseCode in Data.ExpenseCodeList)
                                {
                                    if (IsExpenseCodeExistInProject(dtExpenseCode, expenseCode.ID))
                                    {
                                        DataRow[] drs = dtExpenseCode.Select(string.Format("[ID] = {0}", expenseCode.ID));

                                        if (Data.AddData && expenseCode.Selected)
                                        {
                                            drs[0]["Actively"] = true;
                                            drs[0]["Billable"] = expenseCode.Billable;
                                        }
                                        else if (Data.DeleteData && expenseCode.Selected)
                                        {
                                            drs[0]["Actively"] = false;
                                            drs[0]["Billable"] = expenseCode.Billable;
                                        }
                                        else if (Data.UpdateData)
                                        {
                                            drs[0]["Actively"] = expenseCode.Selected;

                                            if (expenseCode.Selected)
                                            {
                                                drs[0]["Billable"] = expenseCode.Billable;
                                            }
                                        }
                                    }
                                    else if (expenseCode.Selected && !Data.DeleteData)
                                    {
                                        DataRow dr = dtExpenseCode.NewRow();
                                        dr["ID"] = expenseCode.ID;
                                        dr["Name"] = expenseCode.Name;
                                        dr["Billable"] = expenseCode.Billable;
                                        dr["Actively"] = true;
                                        dtExpenseCode.Rows.Add(dr);
                                    }
                                }
                            }
                            // The whole dataset, both edited tables included, is serialized and
                            // sent in the @Xml parameter.
                            xmldoc = ds.GetXml();
                            // execute the update procedure for projects.
                            adfcmd.Parameters["@Xml"].Value = xmldoc;
                            // One execution per project, so if a later project fails, the earlier
                            // ones have already been sent.
                            adfcmd.ExecuteNonQuery();



                        }// end iterating thru each project.
                    }
                    finally { if (adfcmd != null) { adfcmd.Dispose(); } }
                }
                finally { if (adfconn != null) { adfconn.Dispose(); } }
            }
            catch (Exception)
            {
                // Any exception passes on to the caller after the finally blocks have disposed the
                // command and the connection.
                throw;
            }
        }//end apply.

        /// <summary>
        /// method to check the activity type exist in the project
        /// </summary>
        /// <param name="projectActivityTypes">project activity types table</param>
        /// <param name="typeID">activity type id</param>
        /// <returns>true if exist otherwise false</returns>
        private bool IsActivityTypeExistInProject(System.Data.DataTable projectActivityTypes, int typeID)
        {
            // Returns true when at least one row matches; for example, typeID 7 builds the filter
            // "[id] = 7".
            System.Data.DataRow[] dr = projectActivityTypes.Select((string.Format("[id] = {0}", typeID)));
            if (dr != null && dr.Length > 0)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// method to check the expense code exist in the project
        /// </summary>
        /// <param name="projectExpenseCode">project expense codes table</param>
        /// <param name="typeID">expense code id</param>
        /// <returns>true if exist otherwise false</returns>
        private bool IsExpenseCodeExistInProject(System.Data.DataTable projectExpenseCode, int typeID)
        {
            // Same test as the activity type helper, applied to the expense code table.
            System.Data.DataRow[] dr = projectExpenseCode.Select((string.Format("[id] = {0}", typeID)));
            if (dr != null && dr.Length > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer components are released only on an explicit Dispose call, while the base
            // cleanup always runs.
            if ( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StatusPage));
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            // 
            // textStatus
            // 
            resources.ApplyResources(this.textStatus, "textStatus");
            // 
            // StatusPage
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.Name = "StatusPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    
    
    
    }//end class.
}//end namespace.
