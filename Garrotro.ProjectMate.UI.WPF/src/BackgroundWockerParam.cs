/*
 * Bundles two nullable IDs and an integer date selector into one object, filled by its
 * constructor.
 */
namespace Garrotro.ProjectMate.UI
{
    #region Using Directives
    #endregion

    public class BackgroundWockerParam
    {
        public int? BudgetID { get; set; }
        public int? DocumentID { get; set; }
        public int DateSelector{ get; set; }
        /// <summary>
        /// Stores each argument unchanged, without null or range checks.
        /// </summary>
        public BackgroundWockerParam(int? budgetId, int? documentID,int dateSelector)
        {
            BudgetID = budgetId;
            DocumentID = documentID;
            DateSelector = dateSelector;
        }
    }
}
