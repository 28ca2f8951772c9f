/*
 * Holds one cost center as a selectable wizard list item with a fixed ID, code and name; only the
 * selection flag can change, and ToString shows the name.
 */
namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class CostCenter
    {
        private int id;
        private string code;
        private string name;
        private bool selected;

        public CostCenter(int id, string code, string name, bool selected)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
        }

        public int ID { get { return this.id; } }
        public string Code { get { return this.code; } }
        public string Name { get { return this.name; } }
        /// <summary>
        /// Read by ListToXMLConverter.GetCostsCenterXML when it is asked to write only selected
        /// entries.
        /// </summary>
        public bool Selected { get { return this.selected; } set { this.selected = value; } }
        public override string ToString()
        {
            return this.name;
        }
    }
}
