namespace Garrotro.ProjectMate.UI.RateWizard
{
    /// <summary>
    /// Structure for carrying an employee and project pair
    /// </summary>
    public struct ProjectAssignment
    {
        /// <summary>
        /// Employee ID
        /// </summary>
        public int EmployeeID;
        /// <summary>
        /// ProjectID
        /// </summary>
        public int ProjectID;


    }

}
