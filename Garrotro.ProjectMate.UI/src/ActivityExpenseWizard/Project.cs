/*
 * Holds one project as a selectable wizard list item with a fixed ID, code and name, plus a
 * settable Selected flag and an integer State; ToString returns the name.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class Project
    {
        private int id;
        private string code;
        private string name;
        private bool selected;
        /// <summary>
        /// Plain integer with no range check; whatever the constructor or setter receives is stored
        /// as is.
        /// </summary>
        private int state;

        public Project(int id, string code, string name, bool selected, int state)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
            this.state = state;
        }

        public int ID { get { return this.id; } }
        public string Code { get { return this.code; } }
        public string Name { get { return this.name; } }
        public bool Selected { get { return this.selected; } set { this.selected = value; } }
        public int State { get { return this.state; } set { this.state = value; } }
        public override string ToString()
        {
            return this.name;
        }
    }
}
