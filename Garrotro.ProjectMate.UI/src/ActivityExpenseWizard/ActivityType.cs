/*
 * Holds one activity type as a selectable wizard list item: a fixed ID and name plus three
 * settable flags, with ToString returning the name so list controls show it.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class ActivityType
    {
        private int id;
        private string name;
        private bool selected;
        private bool actively;
        private bool billable;

        /// <summary>
        /// Parameter order is billable before actively, which differs from the field order, so
        /// positional callers must pass them in this order.
        /// </summary>
        public ActivityType(int id, string name, bool selected, bool billable, bool actively)
        {
            this.id = id;
            this.name = name;
            this.selected = selected;
            this.actively = actively;
            this.billable = billable;
        }

        public int ID { get { return this.id; } }
        public string Name { get { return this.name; } }
        public bool Billable { get { return this.billable; } set { this.billable = value; } } 
        public bool Selected { get { return this.selected; } set { this.selected = value; } }
        public bool Actively { get { return this.actively; } set { this.actively = value; } } 
        public override string ToString()
        {
            return this.name;
        }
    }
}
