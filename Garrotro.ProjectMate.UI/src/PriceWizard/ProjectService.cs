namespace Garrotro.ProjectMate.UI.PriceWizard
{
    /// <summary>
    /// ProjectService struct
    /// </summary>
    public struct ProjectService
    {
        /// <summary>
        /// ProjectID
        /// </summary>
        public int ProjectID;
        /// <summary>
        /// AssignmentID
        /// </summary>
        public int AssignmentID;
    }


}
