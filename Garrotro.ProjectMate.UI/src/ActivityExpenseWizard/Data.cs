using System.Collections.Generic;
using System.Data.SqlClient;
using Garrotro.ProjectMate.UI;
using Garrotro.Adf;
using Garrotro.Adf.UI;
using Garrotro.ProjectMate.Booking.Data;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.Data;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class Data
    {
        IContext context;

        /// <summary>
        /// Set with no checks, so it may be null. Consumers must not assume a context exists before
        /// the wizard assigns one.
        /// </summary>
        public IContext Context
        {
            get { return context; }
            set { context = value; }
        }

        public string StatusText
        {
            // Reads the resource on every call, so it follows the current UI culture. Nothing is
            // cached here.
            get { return Properties.Resources.ActivityExpenseWizardStatusText; }
        }

        public override string ToString()
        {
            // Returns an empty string rather than the type name, so anything that displays this
            // object through ToString shows nothing.
            return string.Empty;
        }

        List<Project> selected;
        /// <summary>
        /// The setter keeps the caller's list reference, so later changes to that list show up
        /// here. The value is null until assigned, so readers must handle null as well as an empty
        /// list.
        /// </summary>
        public List<Project> Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        #region variables

        /// <summary>
        /// Fields ending in ToDelete control the delete flow. Their counterparts without the suffix
        /// control the add flow, so set the pair that matches the chosen mode.
        /// </summary>
        bool showActivityTypesPage;
        bool showExpenseCodesPage;
        bool showActivityTypesPageToDelete;
        bool showExpenseCodesPageToDelete;
        /// <summary>
        /// All flags start false and are independent. Nothing here stops AddData, UpdateData and
        /// DeleteData from being true together, so any rule of one mode at a time has to be
        /// enforced by whoever sets them.
        /// </summary>
        bool updateData;
        bool addData;
        bool deleteData;
        /// <summary>
        /// These four page flags apply to the update flow, matching the ID strings below that hold
        /// the update selections.
        /// </summary>
        bool showCostCenterPage;
        bool showProjManagerPage;
        bool showCustomerPage;
        bool showProjectTypePage;
        /// <summary>
        /// Whether the project selection page is shown is tracked separately for add and delete, so
        /// each flow needs its own flag set.
        /// </summary>
        bool selectProjectsToAdd;
        bool selectProjectsToDelete;

        /// <summary>
        /// These lists are public fields with no initializer, so each one is null until a page
        /// assigns it. Check for null before enumerating.
        /// </summary>
        public List<Manager> ManagerList;
        public List<CostCenter> CostCentersList;
        public List<Customer> CustomerList;
        public List<ProjectType> ProjectTypesList;
        public List<ActivityType> ActivityTypeList;
        public List<ExpenseCode> ExpenseCodeList;

        /// <summary>
        /// Each ID field is one string holding the whole selection, not a collection, and it is
        /// null until set. Any parsing of its contents is left to the caller.
        /// </summary>
        string costCentersID;
        string customersID;
        string managersID;
        string projectTypesID;

        #endregion variables

        /// <summary>
        /// Used to set the boolean value if its updation page should be shown or not
        /// </summary>
        public bool UpdateData
        {
            get { return updateData; }
            set { updateData = value; }
        }

        /// <summary>
        /// Used to set the boolean value if its additon page should be shown or not
        /// </summary>
        public bool AddData
        {
            get { return addData; }
            set { addData = value; }
        }

        /// <summary>
        /// Used to set the boolean value if the deletion page should be shown or not
        /// </summary>
        public bool DeleteData
        {
            get { return deleteData; }
            set { deleteData = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if activity type page should be shown for adding project
        /// </summary>
        public bool ShowActivityTypesPage
        {
            get { return showActivityTypesPage; }
            set { showActivityTypesPage = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if the expense code page should be shown for adding project
        /// </summary>
        public bool ShowExpenseCodesPage
        {
            get { return showExpenseCodesPage; }
            set { showExpenseCodesPage = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if activity type page should be shown for deleting project
        /// </summary>
        public bool ShowActivityTypesPageToDelete
        {
            get { return showActivityTypesPageToDelete; }
            set { showActivityTypesPageToDelete = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if the expense code page should be shown for deleting project
        /// </summary>
        public bool ShowExpenseCodesPageToDelete
        {
            get { return showExpenseCodesPageToDelete; }
            set { showExpenseCodesPageToDelete = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if cost center page should be shown for updation
        /// </summary>
        public bool ShowCostCenterPage
        {
            get { return showCostCenterPage; }
            set { showCostCenterPage = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if project manager page should be shown for updation
        /// </summary>
        public bool ShowProjectManagerPage
        {
            get { return showProjManagerPage; }
            set { showProjManagerPage = value; }
        }

        /// <summary>
        /// Used to set teh boolean value if customer page should be shown for updation
        /// </summary>
        public bool ShowCustomerPage
        {
            get { return showCustomerPage; }
            set { showCustomerPage = value; }
        }

		/// <summary>
		/// Used to set the boolean value if project type page should be shown for updation
		/// </summary>
		public bool ShowProjectTypePage
		{
			get { return showProjectTypePage; }
			set { showProjectTypePage = value; }
		}

        /// <summary>
        /// Used to set the boolean value if projects should be shown in page for adding
        /// </summary>
        public bool SelectProjectsToAdd
        {
            get { return selectProjectsToAdd; }
            set { selectProjectsToAdd = value; }
        }

        /// <summary>
        /// Used to set the boolean value if projects should be shown in page for deletion
        /// </summary>
        public bool SelectProjectsToDelete
        {
            get { return selectProjectsToDelete; }
            set { selectProjectsToDelete = value; }
        }

        /// <summary>
        /// Stores the mangerID list according to the selections done during updation
        /// </summary>
        public string ManagersID
        {
            get { return managersID; }
            set { managersID = value; }
        }

        /// <summary>
        /// Stores the customerID list according to the selections done during updation
        /// </summary>
        public string CustomersID
        {
            get { return customersID; }
            set { customersID = value; }
        }

        /// <summary>
        /// Stores the costcenterID list according to the selections done during updation
        /// </summary>
        public string CostCentersID
        {
            get { return costCentersID; }
            set { costCentersID = value; }
        }

		/// <summary>
		/// Stores the projecttypeID list according to the selections done during updation
		/// </summary>
		public string ProjectTypesID
		{
			get { return projectTypesID; }
			set { projectTypesID = value; }
		}

    }
}
