/*
 * Turns a list of employees into an XML fragment. It has an Employees root with one Employee
 * element for each included entry. Each element carries the ID, standard rate, overtime rate and
 * project ID, while name, currency and selection are not written.
 */
#region Using directives
using System.Collections.Generic;
using System.Text;
using System.Xml;
#endregion

namespace Garrotro.ProjectMate.UI.RateWizard
{
    class ListToXMLConverter
    {
        /// <summary>
        /// Creates Xml document out of given list
        /// </summary>
        /// <param name="list">employees list</param>
        /// <param name="onlySelected">transform only selected entries</param>
        /// <returns>resulting document</returns>
        public static string GetEmployeeXML(List<Employee> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without the declaration the result is a bare fragment rather than a full document.
            settings.OmitXmlDeclaration = true;
            XmlWriter w = XmlWriter.Create(sb, settings);
            w.WriteStartElement("Employees");

            foreach (Employee emp in list)
            {
                // With onlySelected false every employee is written; with true only selected ones,
                // so an empty or all-unselected list yields just the empty Employees root.
                if (!onlySelected || emp.Selected)
                {
                    w.WriteStartElement("Employee");
                    w.WriteElementString("ID", emp.ID.ToString());
                    // XmlConvert formats decimals culture-invariantly, so 12.5 becomes "12.5",
                    // never "12,5".
                    w.WriteElementString("StandardRate", XmlConvert.ToString(emp.Rate));
                    w.WriteElementString("OvertimeRate", XmlConvert.ToString(emp.OvertimeRate));
                    w.WriteElementString("ProjectID", emp.ProjectID.ToString());
                    w.WriteEndElement();
                }
            }

            w.WriteEndElement();
            // Pushes buffered output into the StringBuilder so the returned string holds the
            // closed root; the writer itself is not closed.
            w.Flush();
            return sb.ToString();
        }
    }
}
