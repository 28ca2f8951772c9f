/*
 * Holds one expense code as a selectable wizard list item, shaped like ActivityType: a fixed ID
 * and name with settable Selected, Billable and Actively flags, shown by name through ToString.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class ExpenseCode
    {
        private int id;
        private string name;
        private bool selected;
        private bool actively;
        private bool billable;

        /// <summary>
        /// Billable comes before actively in the parameters but after it in the assignments, so
        /// positional callers must follow the parameter order.
        /// </summary>
        public ExpenseCode(int id, string name, bool selected, bool billable, bool actively)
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
