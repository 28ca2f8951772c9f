/*
 * Holds one project manager for the price wizard: an ID and a name fixed at construction and a
 * selection flag that can change. GetProjectManagersXML writes the ID of each manager that passes
 * its selection filter.
 */
namespace Garrotro.ProjectMate.UI.PriceWizard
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

        public int ID
        {
            get { return this.id; }
        }

        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// The only settable member. GetProjectManagersXML reads it when asked for selected
        /// managers only.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        public override string ToString()
        {
            return this.name;
        }
    }
}
