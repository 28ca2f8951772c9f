/*
 * Holds one employee's assignment to a project, with standard and overtime rates, a currency code
 * and a selection flag. The first constructor leaves both rates at zero and the currency code
 * null. It also leaves the equal-rates flag false even though the two zero rates match. The second
 * constructor derives that flag from the rates it receives. ID, name, project and rates are fixed
 * once the object is built, while selection, the equal-rates flag and currency can change
 * afterwards.
 */
namespace Garrotro.ProjectMate.UI.RateWizard
{
    public class Employee
    {
        #region Fields
        private int id;
        private string name;
        private int projectId;
        private string projectName;
        private decimal rate;
        private decimal overtimeRate;
        /// <summary>
        /// Set by the rate constructor or the EgualRates setter; the setter does not compare the
        /// rates, so the flag keeps whatever was last assigned.
        /// </summary>
        private bool egualRates;
        private bool selected;
        private string currencyCode;
        #endregion

        #region Constructors
        public Employee(int id, string name, int projectId, string projectName, bool selected)
        {
            this.id = id;
            this.name = name;
            this.projectId = projectId;
            this.projectName = projectName;
            this.selected = selected;
        }

        public Employee(int id, string name, int projectId, string projectName, decimal rate, decimal overtimeRate, bool selected, string currencyCode)
        {
            this.id = id;
            this.name = name;
            this.projectId = projectId;
            this.projectName = projectName;
            this.rate = rate;
            this.overtimeRate = overtimeRate;
            // Decimal equality ignores scale, so 12.50 and 12.5 count as equal while 12.50 and
            // 12.49 do not.
            if (rate == overtimeRate)
            {
                egualRates = true;
            }
            else
            {
                egualRates = false;
            }
            this.selected = selected;
            this.currencyCode = currencyCode;
        }
        #endregion

        #region Properties
        public int ID
        {
            get { return id; }
        }

        public string Name
        {
            get { return name; }
        }

        public int ProjectID
        {
            get { return projectId; }
        }

        public string ProjectName
        {
            get { return projectName; }
        }

        public decimal Rate
        {
            get { return rate; }
        }

        public decimal OvertimeRate
        {
            get { return overtimeRate; }
        }

        public bool EgualRates
        {
            get { return egualRates; }
            set { egualRates = value; }
        }

        public bool Selected
        {
            get { return selected; }
            set { selected = value; }
        }

        public string CurrencyCode
        {
            get { return currencyCode; }
            set { currencyCode = value; }
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Returns only the name, so the project and rates never appear in the text form.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
        #endregion
    }
}
