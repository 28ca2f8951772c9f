/*
 * Holds one project line for the price wizard. It joins a project's ID, code and name with an
 * assignment ID and name, a service code, and pricing data: a current price, a new price and a
 * currency code. Identity fields are read-only once built. The selection flag and both prices can
 * be changed, so the wizard can update prices on the same object.
 */
namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public class Project
    {
        private int id;
        private int assignmentId;
        private string code;
        private string name;
        private bool selected;
        private double currentPrice;
        private string assignmentName;
        private double newPrice;
        private string currencyCode;
        private string serviceCode;


        /// <summary>
        /// Full constructor. It takes both prices and the currency code as given, without checking
        /// them.
        /// </summary>
        public Project(int id, string code, string name, bool selected,int assignmentId,double currentPrice,string assignmentName,double newPrice, string currencyCode, string serviceCode)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
            this.assignmentId = assignmentId;
            this.currentPrice = currentPrice;
            this.assignmentName = assignmentName;
            this.newPrice = newPrice;
            this.currencyCode = currencyCode;
            this.serviceCode = serviceCode;
            
        }

        /// <summary>
        /// Shorter constructor for a line that has no price data yet. It sets CurrentPrice and
        /// NewPrice to -1 and CurrencyCode to null.
        /// </summary>
        public Project(int id, string code, string name, bool selected,int assignmentId,string assignmentName, string serviceCode)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
            this.assignmentId = assignmentId;
            // -1 is the marker this constructor leaves in both price fields. Code that reads the
            // prices of such a project gets -1 until the setters replace it.
            this.currentPrice = -1;
            this.assignmentName = assignmentName;            
            this.newPrice = -1;
            this.currencyCode = null;
            this.serviceCode = serviceCode;            
        }

        public int ID
        {
            get { return this.id; }
        }

        public int AssignmentID
        {
            get { return this.assignmentId; }
        }

        public string AssignmentName
        {
            get { return this.assignmentName; }
        }

        public string Code
        {
            get { return this.code; }
        }

        public string Name
        {
            get { return this.name; }
        }

        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        /// <summary>
        /// Settable, so a price can be filled in after the shorter constructor left it at -1.
        /// </summary>
        public double CurrentPrice
        {
            get { return this.currentPrice; }
            set { this.currentPrice = value; }
        }

        /// <summary>
        /// Returns only the project name, not the code or assignment.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }

        /// <summary>
        /// Settable on its own, apart from CurrentPrice; nothing here keeps the two prices in step.
        /// </summary>
        public double NewPrice
        {
            get { return this.newPrice; }
            set { this.newPrice = value; }
        }

        /// <summary>
        /// Read-only, so a project built with the shorter constructor keeps a null currency even
        /// after its prices are set.
        /// </summary>
        public string CurrencyCode
        {
            get { return this.currencyCode; }
        }

        public string ServiceCode
        {
            get { return this.serviceCode; }
        }
    }
}
