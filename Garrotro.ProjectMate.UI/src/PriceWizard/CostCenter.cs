/*
 * Holds one cost center for the price wizard: an ID, code and name fixed at construction and a
 * selection flag that can change later. ListToXMLConverter reads the ID and flag to build cost
 * center XML.
 */
namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public class CostCenter
    {
        private int id;
        private string code;
        private string name;
        private bool selected;

        public CostCenter(int id,string code, string name, bool selected)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
        }

        public int ID
        {
            get { return this.id; }
        }

        public string Code
        {
            get { return this.code; }
        }

        public string Name
        {
            get { return this.name; }
        }

        /// <summary>
        /// The only mutable state here. ListToXMLConverter.GetCostsCenterXML checks it to decide
        /// whether this cost center is written when only selected items are wanted.
        /// </summary>
        public bool Selected
        {
            get { return this.selected; }
            set { this.selected = value; }
        }

        /// <summary>
        /// Returns just the name, without the code, wherever the object is turned into text.
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }
    }
}
