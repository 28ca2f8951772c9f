/*
 * Holds one customer for the price wizard: an ID, a file-as string and a name fixed at
 * construction, plus a changeable selection flag. ListToXMLConverter.GetCustomerXML reads the ID
 * and this flag to build customer XML.
 */
namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public class Customer
    {

        private int id;
        private string fileas;
        private string name;
        private bool selected;

        public Customer(int id, string fileas, string name, bool selected)
        {

            this.id = id;
            this.fileas = fileas;
            this.name = name;
            this.selected = selected;
        }

        public int ID
        {
            get {return this.id;}
        }

        public string FileAs
        {
            get { return this.fileas; }
        }

        public string Name
        {
            get {return this.name;}
        }

        /// <summary>
        /// The only settable member. GetCustomerXML skips customers whose flag is false when its
        /// onlySelected argument is true.
        /// </summary>
        public bool Selected
        {
            get {return this.selected;}
            set {this.selected = value;}
        }

        /// <summary>
        /// Returns the name rather than FileAs, so text shown for a customer is its plain name.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }

    }


}
