/*
 * Holds one customer as a selectable wizard list item with a fixed ID, FileAs text and name; only
 * Selected can change after construction, and ToString shows the name rather than FileAs.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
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

        public int ID { get { return this.id; } }
        public string FileAs { get { return this.fileas; } }
        public string Name { get { return this.name; } }
        /// <summary>
        /// Filter flag for ListToXMLConverter.GetCustomerXML when only selected customers are
        /// wanted.
        /// </summary>
        public bool Selected { get { return this.selected; } set { this.selected = value; } }
        public override string ToString()
        {
            return this.name;
        }
    }
}
