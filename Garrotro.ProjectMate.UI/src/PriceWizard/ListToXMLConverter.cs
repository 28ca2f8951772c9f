/*
 * Turns lists of customers, managers or cost centers into small XML strings that carry only each
 * item's ID. The three methods share one pattern: write into a StringBuilder through an XmlWriter,
 * open a plural root element, write one child element with an ID element for each item that passes
 * the selection filter, then close the root and flush. Each call builds its own writer, so no
 * state is shared between calls.
 */
using System.Text;
using System.Xml;


namespace Garrotro.ProjectMate.UI.PriceWizard
{
    public class ListToXMLConverter
    {


        public static string GetCustomerXML(System.Collections.Generic.List<Customer> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without this, a writer over a StringBuilder would start the string with an XML
            // declaration; the result is only the root element.
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);

            writer.WriteStartElement("Customers");
            foreach(Customer c in list)
            {
                // With onlySelected false every item is written. With it true, only items whose
                // Selected is true are written. For example, IDs 3 (selected) and 7 (not selected)
                // with onlySelected true give
                // <Customers><Customer><ID>3</ID></Customer></Customers>. If nothing passes, the
                // root is written empty as <Customers />.
                if (!onlySelected || c.Selected)
                {
                    writer.WriteStartElement("Customer");
                    writer.WriteElementString("ID",c.ID.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            // The writer buffers its output. Flushing before reading the StringBuilder makes sure
            // the closing root tag and any buffered elements are in the returned string.
            writer.Flush();
            
            return sb.ToString();
        }


        public static string GetProjectManagersXML(System.Collections.Generic.List<Manager> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);

            writer.WriteStartElement("Managers");
            foreach(Manager m in list)
            {
                if (!onlySelected || m.Selected)
                {
                    writer.WriteStartElement("Manager");
                    writer.WriteElementString("ID",m.ID.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.Flush();
            
            return sb.ToString();
        }


        public static string GetCostsCenterXML(System.Collections.Generic.List<CostCenter> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);

            writer.WriteStartElement("CostCenters");
            foreach(CostCenter c in list)
            {
                // Same filter as the other methods, written as a comparison with false.
                if (onlySelected == false || c.Selected)
                {
                    writer.WriteStartElement("CostCenter");
                    writer.WriteElementString("ID",c.ID.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.Flush();
            
            return sb.ToString();
        }

    }
}
