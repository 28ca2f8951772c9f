/*
 * Holds one project type as a selectable wizard list item with a fixed ID and name; unlike the
 * other items it does not override ToString.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class ProjectType
    {
        private int id;
        private string name;
        private bool selected;

        public ProjectType(int id, string name, bool selected)
        {
            this.id = id;
            this.name = name;
            this.selected = selected;
        }

        public int ID { get { return this.id; } }
        public string Name { get { return this.name; } }
        public bool Selected { get { return this.selected; } set { this.selected = value; } }
    }
}
