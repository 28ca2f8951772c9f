/*
 * Holds the state of a wizard that creates a project from a stored template, and runs its database
 * calls. Context must be set first: its setter may preselect a template and records whether the
 * wizard was opened from a company, and GetParentProjectID reads the owner from it.
 * BrowseProjectTemplates then fills the template table, and setting TemplateID reads the chosen
 * row from that table to prefill supplier and customer IDs. CreateProjectByTemplate sends those
 * IDs, with booking and participant XML, to the create procedure and loads the new project into
 * Project. ToString builds a summary from the same fields.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using System.Data.SqlClient;
using Garrotro.ProjectMate.UI.Properties;

namespace Garrotro.ProjectMate.UI.TemplateWizard
{
    public class Data
    {
        /// <summary>
        /// Shown in the summary built by ToString; nothing in this class assigns it.
        /// </summary>
        internal string TemplateName;

        /// <summary>
        /// Public field behind the Context property; assigning it directly skips the template and
        /// company checks in the setter.
        /// </summary>
        public IContext context;
        /// <summary>
        /// Set by CreateProjectByTemplate to the created project, loaded by ID; it keeps its
        /// earlier value if the procedure returns no row.
        /// </summary>
        public Garrotro.Adf.Data.IDataItem Project;

        /// <summary>
        /// Filled by BrowseProjectTemplates; the TemplateID setter and ProjectTypeIsWorkByContracts
        /// read rows from it by ID.
        /// </summary>
        private DataTable projectTemplates = new DataTable();

        private object templateID = DBNull.Value;
        /// <summary>
        /// These IDs stay DBNull.Value until a template is chosen and are passed unchanged as
        /// procedure parameters, so an unset one reaches the database as NULL.
        /// </summary>
        internal object supplierID = DBNull.Value;
        internal object supplierManagerID = DBNull.Value;
        internal object supplierManagerAssistantID = DBNull.Value;
        internal object supplierFinanceManagerID = DBNull.Value;
        internal object customerID = DBNull.Value;
        internal object customerResponsiblePersonID = DBNull.Value;
        internal object customerFinanceManagerID = DBNull.Value;
        /// <summary>
        /// The attribute is metadata only; the initializer gives the value. The Context setter can
        /// set it to true, and nothing here sets it back to false.
        /// </summary>
        [DefaultValue(false)]
        private bool _fromCompany = false;

        internal DateTime StartDate = DateTime.Now;

        /// <summary>
        /// ToString prints SupplierName, supplierManagerName, CustomerName and
        /// customerResponsiblePersonName, each only when its matching ID is not DBNull.Value.
        /// </summary>
        internal string SupplierName = String.Empty;
        internal string supplierManagerName = String.Empty;
        internal string supplierManagerAssistantName = String.Empty;
        internal string supplierFinanceManagerName = String.Empty;
        internal string CustomerName = String.Empty;
        internal string customerResponsiblePersonName = String.Empty;
        internal string customerFinanceManagerName = String.Empty;
        /// <summary>
        /// Recomputed by GetParentProjectID at the start of BrowseProjectTemplates and
        /// CreateProjectByTemplate, so a value assigned from outside is overwritten there.
        /// </summary>
        internal object ParentProjectID = DBNull.Value;

        /// <summary>
        /// Turned into the participants XML by CreateDataSetFromParticipants; the setter replaces
        /// the list reference, and a null list makes that loop throw.
        /// </summary>
        private List<ProjectParticipant> projectParticipants = new List<ProjectParticipant>();
        public List<ProjectParticipant> ProjectParticipants
        {
            get { return projectParticipants; }
            set { projectParticipants = value; }
        }

     

        public Boolean SetProjectStateOpen { get; set; }

        public Boolean AssignTaskRequests { get; set; }

        public Boolean SetBudgetForExecution { get; set; }

        public Data()
        {
        }

        
        /// <summary>
        /// Loads templates into ProjectTemplates and returns false after showing the error if the
        /// query fails. GetParentProjectID runs outside the try, so a null or non-Adf.Context
        /// Context throws to the caller instead.
        /// </summary>
        public Boolean BrowseProjectTemplates()
        {
            GetParentProjectID();
            try
            {
                using (Garrotro.Adf.Data.AdfCommand cmd = App.DataManager.GetCommand("pjm5ProjectTemplateBrowse"))
                using (Garrotro.Adf.Data.AdfConnection con = App.Session.CreateConnection())
                {
                    con.Open();
                    cmd.Connection = con;
                    cmd.Parameters["@StateSelector"].Value = 1;
                    // ParentProjectID is DBNull.Value unless the owner item's DataSet has a
                    // Project table; see GetParentProjectID.
                    cmd.Parameters["@ParentProjectID"].Value = ParentProjectID;
                    using (Garrotro.Adf.Data.AdfDataAdapter adapter = new Garrotro.Adf.Data.AdfDataAdapter(cmd))
                    {
                        // Fill adds the returned rows to the existing table; it does not clear it
                        // first.
                        adapter.Fill(projectTemplates);
                    }
                }
            }
            catch (Exception exc)
            {
                App.ShowError(exc);
                return false;
            }
            return true;
        }

        public IContext Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
                // A selected template is written to the field only, so the supplier and customer
                // IDs stay unset until the TemplateID property is assigned.
                if (context.SelectedItem != null && context.SelectedItem.Guid == App.DocumentManager.GetClassGuid("Pjm5.ProjectTemplate"))
                {
                    templateID = context.SelectedItem.ID[0];
                }
                // When opened from a company, the TemplateID setter takes the customer from that
                // company instead of from the template row.
                if (context.Owner.DataItem != null && context.Owner.DataItem.Guid == App.DocumentManager.GetClassGuid("Adf.Company"))
                {
                    _fromCompany = true;
                }

            }
        }

        public string StatusText
        {
            get { return Resources.WizardStatusText; }
        }

        public DataTable ProjectTemplates
        {
            get { return projectTemplates; }
        }

        public object TemplateID
        {
            get
            {
                return templateID;
            }
            set
            {
                templateID = value;
                if (templateID != DBNull.Value)
                {
                    // Precondition: ProjectTemplates must already hold a row with this ID, or
                    // dataView[0] throws. Example: ID 42 gives the filter [ID]=42.
                    DataView dataView = new DataView(ProjectTemplates, string.Format("[ID]={0}", templateID), string.Empty, DataViewRowState.CurrentRows);

                    supplierID = dataView[0]["SupplierCompanyID"];
                    supplierManagerID = dataView[0]["ProjectManagerEmployeeID"];
                    supplierManagerAssistantID = dataView[0]["ManagerAssistantEmployeeID"];
                    supplierFinanceManagerID = dataView[0]["FinanceManagerEmployeeID"];
                    // _fromCompany comes from the Context setter, so Context must be assigned
                    // before TemplateID for the owner company to be used.
                    customerID = _fromCompany ? context.Owner.DataItem.ID[0] : dataView[0]["CustomerCompanyID"];
                    customerResponsiblePersonID = dataView[0]["ResponsiblePersonEmployeeID"];
                    customerFinanceManagerID = dataView[0]["CustomerFinanceManagerID"];
                }
                else
                {
                    // Clearing resets these four IDs, the same four that ToString checks; the
                    // assistant and finance manager IDs keep their last values.
                    supplierID = DBNull.Value;
                    supplierManagerID = DBNull.Value;
                    customerID = DBNull.Value;
                    customerResponsiblePersonID = DBNull.Value;
                }
            }
        }

        /// <summary>
        /// The page flags return true once a template is chosen; only ShowCustomerPage adds a
        /// further condition.
        /// </summary>
        public Boolean ShowProjectStartTime
        {
            get { return templateID != DBNull.Value; }

        }

        public Boolean ShowPerformerPage
        {
            get { return templateID != DBNull.Value; }
        }

        public Boolean ShowCustomerPage
        {
            // The non-short-circuit & always calls ProjectTypeIsWorkByContracts, so reading this
            // property with a template chosen also changes the row filter on the template table's
            // DefaultView.
            get { return templateID != DBNull.Value & this.ProjectTypeIsWorkByContracts(); }
        }

        public Boolean ShowStatusPage
        {
            get { return templateID != DBNull.Value; }
        }

        public Boolean ShowParticipantsList
        {
            get { return templateID != DBNull.Value; }
        }

        public Boolean ShowPostCreateActionsPage
        {
            get { return templateID != DBNull.Value; }
        }
        /// <summary>
        /// Returns the owner item's first ID when that item's DataSet has a Project table,
        /// otherwise DBNull.Value, and stores the result in ParentProjectID. Context must be set
        /// and be an Adf.Context, or the cast throws.
        /// </summary>
        public object GetParentProjectID()
        {
            if (((Adf.Context)Context).Owner.DataItem == null)
            {
                ParentProjectID = DBNull.Value;
            }
            else
            {
                if (((Adf.Context)Context).Owner.DataItem.DataSet.Tables["Project"] != null)
                {
                    ParentProjectID = ((Adf.Context)Context).Owner.DataItem.ID[0];
                }
                else
                {
                    ParentProjectID = DBNull.Value;
                }

            }

            return ParentProjectID;
        }
        /// <summary>
        /// Creates the project in up to two procedure calls and returns true on success. Errors
        /// raised inside the try are shown rather than thrown, and a true result does not guarantee
        /// Project was set, since that needs a returned row.
        /// </summary>
        public Boolean CreateProjectByTemplate()
        {
            GetParentProjectID();

            // The DataSet name becomes the root element of the text that GetXml produces for
            // @BookingXml.
            DataSet booking = new DataSet("Booking");
            Boolean ret = true;

            DataSet participants = new DataSet();

            try
            {
                DataSet ds = new DataSet("Tasks");
                DataTable busyEntry = new DataTable("BusyEntry");
                busyEntry.Columns.Add("TaskID", typeof(int));
                busyEntry.Columns.Add("AssignmentID", typeof(int));
                busyEntry.Columns.Add("Date", typeof(DateTime));
                busyEntry.Columns.Add("Planned", typeof(int));
                booking.Tables.Add(busyEntry);

                using (Garrotro.Adf.Data.AdfCommand cmd = App.DataManager.GetCommand("pjm5ProjectTemplateTasksBrowse"))
                {
                    // Timeout in seconds; the create calls below use the same value.
                    cmd.CommandTimeout = 120;
                    using (Garrotro.Adf.Data.AdfConnection con = App.Session.CreateConnection())
                    {
                        con.Open();
                        cmd.Connection = con;
                        cmd.Parameters["@ID"].Value = templateID;
                        cmd.Parameters["@StartDate"].Value = StartDate;
                        using (Garrotro.Adf.Data.AdfDataAdapter adapter = new Garrotro.Adf.Data.AdfDataAdapter(cmd))
                        {
                            adapter.Fill(ds);
                        }
                        con.Close();
                    }
                }

                // Table 0 holds the template's tasks; table 1 is only checked for whether it has
                // rows.
                DataTable dt = ds.Tables[0];
                DataTable busyTable = ds.Tables[1];
                // Task schedules are computed only when the second result set has rows; otherwise
                // BusyEntry stays empty and the booking XML carries no entries.
                if (busyTable.Rows.Count > 0)
                {
                    foreach (DataRow daRow in dt.Rows)
                    {
                        int taskID = (int)daRow["ID"];
                        Booking.Data.Task task = new Booking.Data.Task(taskID);
                        task.StartDate = (DateTime)daRow["StartDate"];
                        task.Duration = (decimal)daRow["Duration"];
                        // ManHour is divided by 60 into a decimal, e.g. 90 becomes 1.5.
                        task.Work = (int)daRow["ManHour"] / 60m;
                        task.Commit();
                        foreach (TaskAssignment taskAssignment in task.Assignments)
                        {
                            foreach (WorkEntry we in taskAssignment.WorkList)
                            {
                                // Values are added in column order, so WorkMinutes lands in the
                                // Planned column.
                                busyEntry.Rows.Add(taskID, taskAssignment.Assignment.ID, we.Date, we.WorkMinutes);
                            }
                        }
                    }
                }

                // Built before the create call so that the retry in the catch block sends the same
                // participant XML.
                participants = CreateDataSetFromParticipants();

                using (Garrotro.Adf.Data.AdfCommand cmd = App.DataManager.GetCommand("pjm5CreateProjectByTemplate"))
                {
                  
                    cmd.CommandTimeout = 120;
                    using (Garrotro.Adf.Data.AdfConnection con = App.Session.CreateConnection())
                    {
                        con.Open();
                        cmd.Connection = con;
                        cmd.Parameters["@ID"].Value = templateID;
                        cmd.Parameters["@StartDate"].Value = StartDate;
                        cmd.Parameters["@SupplierID"].Value = supplierID;
                        cmd.Parameters["@ManagerID"].Value = supplierManagerID;
                        cmd.Parameters["@ManagerAssistantID"].Value = supplierManagerAssistantID;
                        cmd.Parameters["@FinanceManagerID"].Value = supplierFinanceManagerID;
                        
                        cmd.Parameters["@CustomerID"].Value = customerID;
                        cmd.Parameters["@CustomerResponsiblePersonID"].Value = customerResponsiblePersonID;
                        cmd.Parameters["@CustomerFinanceManagerID"].Value = customerFinanceManagerID;
                        cmd.Parameters["@BookingXml"].Value = booking.GetXml();
                        cmd.Parameters["@EnabledTasks"].Value = App.Session.EnabledTasks.Value ? 1 : 0;
                        // The first attempt never copies budget data and is not forced; the catch
                        // block retries with @Forced set to 1 if the procedure raises the budget
                        // question.
                        cmd.Parameters["@CopyDataFromBudget"].Value = 0;
                        cmd.Parameters["@Forced"].Value = 0;
                        cmd.Parameters["@ParticipantsXML"].Value = participants.GetXml();

                        // These booleans are passed as they are, while @EnabledTasks is converted
                        // to 1 or 0 above.
                        cmd.Parameters["@SetStateOpen"].Value = this.SetProjectStateOpen;
                        cmd.Parameters["@AssignTaskRequests"].Value = this.AssignTaskRequests;
                        cmd.Parameters["@SetBudgetForExecution"].Value = this.SetBudgetForExecution;
                        cmd.Parameters["@ParentProjectID"].Value = ParentProjectID;

                        using (Garrotro.Adf.Data.AdfDataAdapter adapter = new Garrotro.Adf.Data.AdfDataAdapter(cmd))
                        {
                            DataTable projectTable = new DataTable();
                            adapter.Fill(projectTable);
                            // Only the first returned row's ID is used to load the new project
                            // document.
                            if (projectTable.Rows.Count > 0)
                            {
                                DataRow projectRow = projectTable.Rows[0];
                                Project = App.DocumentManager.Documents["Pjm5.Project"].GetByID(new object[] { projectRow["ID"] });
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // The exception message must match exactly; any other message is shown as an error
                // and the method returns false.
                if (exc.Message.Equals("?AddItemsFromBudget"))
                {
                    DialogResult result = App.ShowMessage(new Adf.UI.MessageBoxParameters(Garrotro.ProjectMate.UI.Properties.Resources.CopyBudgetItemsQuestion,
                        App.ProductName, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question));
                    // Cancel skips the second call, and the method returns false.
                    ret = result != DialogResult.Cancel;
                    if (result != DialogResult.Cancel)
                    {
                        try
                        {
                            using (Garrotro.Adf.Data.AdfCommand cmd = App.DataManager.GetCommand("pjm5CreateProjectByTemplate"))
                            {
                                cmd.CommandTimeout = 120;
                                using (Garrotro.Adf.Data.AdfConnection con = App.Session.CreateConnection())
                                {
                                    con.Open();
                                    cmd.Connection = con;
                                    cmd.Parameters["@ID"].Value = templateID;
                                    cmd.Parameters["@StartDate"].Value = StartDate;
                                    cmd.Parameters["@SupplierID"].Value = supplierID;
                                    cmd.Parameters["@ManagerID"].Value = supplierManagerID;
                                    cmd.Parameters["@ManagerAssistantID"].Value = supplierManagerAssistantID;
                                    cmd.Parameters["@FinanceManagerID"].Value = supplierFinanceManagerID;
                                    
                                    cmd.Parameters["@CustomerID"].Value = customerID;
                                    cmd.Parameters["@CustomerResponsiblePersonID"].Value = customerResponsiblePersonID;
                                    cmd.Parameters["@CustomerFinanceManagerID"].Value = customerFinanceManagerID;
                                    cmd.Parameters["@BookingXml"].Value = booking.GetXml();
                                    cmd.Parameters["@EnabledTasks"].Value = App.Session.EnabledTasks.Value ? 1 : 0;
                                    // Yes copies budget items and No does not; both answers retry
                                    // with @Forced set to 1.
                                    cmd.Parameters["@CopyDataFromBudget"].Value = result == DialogResult.Yes;
                                    cmd.Parameters["@Forced"].Value = 1;
                                    cmd.Parameters["@ParticipantsXML"].Value = participants.GetXml();

                                    cmd.Parameters["@SetStateOpen"].Value = this.SetProjectStateOpen;
                                    cmd.Parameters["@AssignTaskRequests"].Value = this.AssignTaskRequests;
                                    cmd.Parameters["@SetBudgetForExecution"].Value = this.SetBudgetForExecution;
                                    cmd.Parameters["@ParentProjectID"].Value = ParentProjectID;

                                    using (Garrotro.Adf.Data.AdfDataAdapter adapter = new Garrotro.Adf.Data.AdfDataAdapter(cmd))
                                    {
                                        DataTable projectTable = new DataTable();
                                        adapter.Fill(projectTable);
                                        if (projectTable.Rows.Count > 0)
                                        {
                                            DataRow projectRow = projectTable.Rows[0];
                                            Project = App.DocumentManager.Documents["Pjm5.Project"].GetByID(new object[] { projectRow["ID"] });
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // A failed retry is shown to the user and makes the method return
                            // false.
                            App.ShowError(ex);
                            ret = false;
                        }
                    }
                }
                else
                {
                    App.ShowError(exc);
                    ret = false;
                }
            }
            return ret;
        }

        /// <summary>
        /// Maps ProjectParticipants into one Participants table whose DataSet name becomes the XML
        /// root. MappedProjectParticipantID fills the MappedEmployeeID column, and ToDelete becomes
        /// 1 or 0.
        /// </summary>
        DataSet CreateDataSetFromParticipants()
        {
            DataSet result = new DataSet("ProjectParticipants");
            DataTable participants = result.Tables.Add("Participants");
            participants.Columns.Add("AssignmentID", typeof(int));
            participants.Columns.Add("EmployeeID", typeof(int));
            participants.Columns.Add("QualificationID", typeof(int));
            participants.Columns.Add("MappedEmployeeID", typeof(int));
            participants.Columns.Add("ToDelete", typeof(Int32));

            foreach (ProjectParticipant projectPart in projectParticipants)
            {
                participants.Rows.Add(projectPart.AssignmentID, projectPart.EmployeeID, projectPart.QualificationID,
                                      projectPart.MappedProjectParticipantID, projectPart.ToDelete ? 1 : 0);
            }
            return result;
        }

        /// <summary>
        /// Builds the wizard summary: the template name, the start date as a long date in the UI
        /// culture, then one line for each of supplier, manager, customer and responsible person
        /// whose ID is set.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(Resources.WizardString1);
            sb.AppendFormat(" {0}.", TemplateName);
            sb.AppendFormat("\r\n{0} ", Resources.WizardString2);
            sb.AppendFormat("{0}", StartDate.ToString("D", App.CurrentUICulture));
            if (supplierID != DBNull.Value)
            {
                // The {1} {0} order puts the resource label before the name, so label L and name N
                // give a new line reading L N.
                sb.AppendFormat("\r\n{1} {0}.", SupplierName, Resources.WizardString3);
            }
            if (supplierManagerID != DBNull.Value)
            {
                sb.AppendFormat("\r\n{1} {0}.", supplierManagerName, Resources.WizardString4);
            }
            if (customerID != DBNull.Value)
            {
                sb.AppendFormat("\r\n{1} {0}.", CustomerName, Resources.WizardString5);
            }
            if (customerResponsiblePersonID != DBNull.Value)
            {
                sb.AppendFormat("\r\n{1} {0}.", customerResponsiblePersonName, Resources.WizardString6);
            }
            return sb.ToString();
        }

        public Boolean ProjectTypeIsWorkByContracts()
        {
            // This is the table's shared DefaultView, so the row filter set here stays on that
            // view after return and any other reader of the view sees it.
            System.Data.DataView dw = projectTemplates.DefaultView;
            // With no template chosen the filter is left as it was, so the count reflects whatever
            // filter the view already had.
            if (this.templateID != DBNull.Value)
                dw.RowFilter = String.Format("[ID] = {0} AND [ProjectTypeID] = 1", this.templateID);

            // True only when exactly one row matches; e.g. template 42 gives the filter [ID] = 42
            // AND [ProjectTypeID] = 1.
            return dw.Count == 1;
        }
    }
}
