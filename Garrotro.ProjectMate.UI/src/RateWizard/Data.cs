/*
 * Holds the state a rate wizard shares between its steps: a date range, selected projects and
 * employees, their ID strings, the current project, two flags and an IContext. Each property is a
 * plain get/set with no checks, so values such as null lists are stored as given.
 */
namespace Garrotro.ProjectMate.UI.RateWizard
{
    using System;
    using System.Collections.Generic;
    using Garrotro.Adf;
    using Garrotro.ProjectMate.Data;
    using Garrotro.ProjectMate.UI;

    public class Data
    {
        private DateTime startDate;
        private DateTime endDate;
        private bool updateServiseEntries;
        /// <summary>
        /// Starts as null, unlike employeesSelected, so readers must handle a missing project list
        /// until one is assigned.
        /// </summary>
        private List<Project> projectsSelected;
        /// <summary>
        /// Starts empty, so reading EmployeesSelected before any assignment gives a list with no
        /// items rather than null.
        /// </summary>
        private List<Employee> employeesSelected = new List<Employee>();
        private string projectsID;
        private string employeesID;
        private int currentProjectID;
        private bool showStatusPage;
        private IContext context;

        public IContext Context
        {
            get { return this.context; }
            set { this.context = value; }
        }

        public string StatusText
        {
            // Always returns the same resource text whatever the wizard state, and has no setter.
            get { return Properties.Resources.WizardRateChangingComplete; }
        }

        public DateTime StartDate
        {
            get { return this.startDate; }
            set { this.startDate = value; }
        }

        public DateTime EndDate
        {
            get { return this.endDate; }
            set { this.endDate = value; }
        }

        public bool UpdateServiseEntries
        {
            get { return this.updateServiseEntries; }
            set { this.updateServiseEntries = value; }
        }

        public List<Project> ProjectsSelected
        {
            get { return this.projectsSelected; }
            // Stores the caller's list reference itself, so later changes to that list show
            // through this property.
            set { this.projectsSelected = value; }
        }

        public List<Employee> EmployeesSelected
        {
            get { return this.employeesSelected; }
            set { this.employeesSelected = value; }
        }

        public string ProjectsID
        {
            set { this.projectsID = value; }
            get { return this.projectsID; }
        }

        public string EmployeeID
        {
            set { this.employeesID = value; }
            get { return this.employeesID; }
        }

        public int CurrentProjectID
        {
            set { this.currentProjectID = value; }
            // Reads as zero until a value is set.
            get { return this.currentProjectID; }
        }

        public bool ShowStatusPage
        {
            set { this.showStatusPage = value; }
            get { return this.showStatusPage; }
        }
    }
}
