/*
 * Holds one manager as a selectable wizard list item: a fixed ID and name, a settable Selected
 * flag read by GetProjectManagersXML, and ToString returning the name.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class Manager
    {
        private int id;
        private string name;
        private bool selected;

        public Manager(int id, string name, bool selected)
        {
            this.id = id;
            this.name = name;
            this.selected = selected;
        }

        public int ID { get { return this.id; } }
        public string Name { get { return this.name; } }
        public bool Selected { get { return this.selected; } set { this.selected = value; } }
        public override string ToString()
        {
            return this.name;
        }
    }
}
