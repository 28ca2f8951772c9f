/*
 * Turns the wizard's customer, project type, manager and cost center lists into small XML
 * fragments that list only entry IDs. Each of the four methods follows the same steps: return an
 * empty string for an empty list, open a root element, write one child with an ID element per
 * entry that passes the selection filter, and return an empty string if no entry passed. Output
 * goes to a StringBuilder with no XML declaration, so the result is a bare fragment.
 */
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace Garrotro.ProjectMate.UI.ActivityExpenseWizard
{
    public class ListToXMLConverter
    {
        /// <summary>
        /// With onlySelected false every entry is written; with it true only entries whose Selected
        /// is set. Example: IDs 4, 7 and 9 with only 7 selected and onlySelected true give
        /// &lt;Customers&gt;&lt;Customer&gt;&lt;ID&gt;7&lt;/ID&gt;&lt;/Customer&gt;&lt;/Customers&gt;.
        /// </summary>
        public static string GetCustomerXML(List<Customer> list, bool onlySelected)
        {
            // An empty list yields an empty string, not an empty root element; a null list throws
            // here when Count is read.
            if (list.Count < 1)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without this, the writer would begin the text with an XML declaration before the
            // root element.
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            writer.WriteStartElement("Customers");
            int count = 0;
            foreach (Customer element in list)
            {
                if (onlySelected == false || element.Selected)
                {
                    writer.WriteStartElement("Customer");
                    writer.WriteElementString("ID", element.ID.ToString());
                    writer.WriteEndElement();
                    ++count;
                }
            }
            // Returned before the root is closed, so callers get an empty string rather than an
            // empty root element when the filter removes every entry.
            if (count == 0)
            {
                return string.Empty;
            }
            writer.WriteEndElement();
            // The writer buffers output; the StringBuilder only holds the full text after this
            // flush.
            writer.Flush();
            return sb.ToString();
        }
        /// <summary>
        /// Same steps as GetCustomerXML, with ProjectTypes and ProjectType element names.
        /// </summary>
        public static string GetProjectTypesXML(List<ProjectType> list, bool onlySelected)
        {
            if (list.Count < 1)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            writer.WriteStartElement("ProjectTypes");
            int count = 0;
            foreach (ProjectType element in list)
            {
                if (onlySelected == false || element.Selected)
                {
                    writer.WriteStartElement("ProjectType");
                    writer.WriteElementString("ID", element.ID.ToString());
                    writer.WriteEndElement();
                    ++count;
                }
            }
            if (count == 0)
            {
                return string.Empty;
            }
            writer.WriteEndElement();
            writer.Flush();
            return sb.ToString();
        }
        /// <summary>
        /// Same steps as GetCustomerXML, writing Managers and Manager elements.
        /// </summary>
        public static string GetProjectManagersXML(List<Manager> list, bool onlySelected)
        {
            if (list.Count < 1)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            writer.WriteStartElement("Managers");
            int count = 0;
            foreach (Manager element in list)
            {
                if (onlySelected == false || element.Selected)
                {
                    writer.WriteStartElement("Manager");
                    writer.WriteElementString("ID", element.ID.ToString());
                    writer.WriteEndElement();
                    ++count;
                }
            }
            if (count == 0)
            {
                return string.Empty;
            }
            writer.WriteEndElement();
            writer.Flush();
            return sb.ToString();
        }
        /// <summary>
        /// Same steps as GetCustomerXML, writing CostCenters and CostCenter elements.
        /// </summary>
        public static string GetCostsCenterXML(List<CostCenter> list, bool onlySelected)
        {
            if (list.Count < 1)
            {
                return string.Empty;
            }

            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = System.Xml.XmlWriter.Create(sb, settings);
            writer.WriteStartElement("CostCenters");
            int count = 0;
            foreach (CostCenter element in list)
            {
                if (onlySelected == false || element.Selected)
                {
                    writer.WriteStartElement("CostCenter");
                    writer.WriteElementString("ID", element.ID.ToString());
                    writer.WriteEndElement();
                    ++count;
                }
            }
            if (count == 0)
            {
                return string.Empty;
            }
            writer.WriteEndElement();
            writer.Flush();
            return sb.ToString();
        }
    }
}
