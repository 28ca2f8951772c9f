/*
 * Holds the selectable items of the wizard and turns lists of them into small XML fragments of
 * IDs. Customer, Manager, CostCenter and ProjectCategory each pair a fixed ID and display text
 * with a mutable Selected flag, and ListToXMLConverter reads just those two members to decide
 * which IDs to emit. Project groups ServiceAssignment rows, each carrying a current and a new
 * price that stay writable after construction. No type validates its inputs, and nothing checks
 * that an assignment's ProjectID matches the project that holds it.
 */
namespace Garrotro.ProjectMate.UI.ChangePricesWizard
{
    using System.Collections.Generic;
    using System.Text;
    using Garrotro.Adf;
    using static Garrotro.Adf.Common;
    using System.Xml;
    using System.IO;

    /// <summary>
    /// Four static methods with one shape: each writes a root element, then one child per kept item
    /// holding only its ID. Each returns the text with no XML declaration and no indentation.
    /// </summary>
    public class ListToXMLConverter
    {
        /// <summary>
        /// Keeps every customer when onlySelected is false, otherwise only those whose Selected is
        /// true, in list order. Example: IDs 3 (selected) and 7 (not selected) with onlySelected
        /// true give
        /// &lt;Customers&gt;&lt;Customer&gt;&lt;ID&gt;3&lt;/ID&gt;&lt;/Customer&gt;&lt;/Customers&gt;.
        /// An empty list, or one with nothing selected, gives &lt;Customers /&gt;, and a null list
        /// throws on the foreach.
        /// </summary>
        public static string GetCustomerXML(List<Customer> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            // Without this setting the result would begin with an XML declaration rather than
            // being a bare element.
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            writer.WriteStartElement("Customers");
            foreach (Customer c in list)
            {
                // Short-circuit: when onlySelected is false the Selected flag is never read.
                if (!onlySelected || c.Selected)
                {
                    writer.WriteStartElement("Customer");
                    writer.WriteElementString("ID", c.ID.ToString());
                    writer.WriteEndElement();
                }
            }            
            writer.WriteEndElement();
            // The writer is never disposed, so this flush is what pushes its buffered output into
            // the StringBuilder; reading sb before it could give a truncated string.
            writer.Flush();
            return sb.ToString();
        }

        /// <summary>
        /// Same output rule as GetCustomerXML, with a Managers root and Manager children.
        /// </summary>
        public static string GetProjectManagersXML(List<Manager> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            writer.WriteStartElement("Managers");
            foreach (Manager c in list)
            {
                if (!onlySelected || c.Selected)
                {
                    writer.WriteStartElement("Manager");
                    writer.WriteElementString("ID", c.ID.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.Flush();
            return sb.ToString();
        }

        /// <summary>
        /// Same output rule as GetCustomerXML, with a CostCenters root and CostCenter children.
        /// </summary>
        public static string GetCostsCenterXML(List<CostCenter> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            writer.WriteStartElement("CostCenters");
            foreach (CostCenter c in list)
            {
                if (!onlySelected || c.Selected)
                {
                    writer.WriteStartElement("CostCenter");
                    writer.WriteElementString("ID", c.ID.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.Flush();
            return sb.ToString();
        }

        /// <summary>
        /// Same output rule as GetCustomerXML, with a ProjectCategories root and ProjectCategory
        /// children.
        /// </summary>
        public static string GetProjectCategoryXML(List<ProjectCategory> list, bool onlySelected)
        {
            StringBuilder sb = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            XmlWriter writer = XmlWriter.Create(sb, settings);
            writer.WriteStartElement("ProjectCategories");
            foreach (ProjectCategory c in list)
            {
                if (!onlySelected || c.Selected)
                {
                    writer.WriteStartElement("ProjectCategory");
                    writer.WriteElementString("ID", c.ID.ToString());
                    writer.WriteEndElement();
                }
            }
            writer.WriteEndElement();
            writer.Flush();
            return sb.ToString();
        }
    }

    /// <summary>
    /// The ID and the name are fixed at construction. Only Selected can change afterwards, and it
    /// is the flag the converter filters on.
    /// </summary>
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
            get {
                return this.id;
            }
        }

        public string Name
        {
            get{
                return this.name;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }

        /// <summary>
        /// Returns the name, so formatting a Manager as a string shows its name, or null if none
        /// was given.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Adds a Code beside the name, but ToString still shows only the name.
    /// </summary>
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

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                selected = value;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Carries both a FileAs string and a Name. Only Name is used by ToString, and the converter
    /// uses neither.
    /// </summary>
    public class Customer
    {
        private int id;
        private string fileas;
        private string name;
        private bool selected;

        public Customer(int id, string fileas, string name, bool selected)
        {
            this.id = id;
            this.fileas = fileas;
            this.name = name;
            this.selected = selected;
        }

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public string FileAs
        {
            get
            {
                return this.fileas;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// Has no separate name: FileAs serves as its text and is what ToString returns.
    /// </summary>
    public class ProjectCategory
    {
        private int id;
        private string fileas;
        private bool selected;

        public ProjectCategory(int id, string fileas, bool selected)
        {
            this.id = id;
            this.fileas = fileas;
            this.selected = selected;
        }

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public string FileAs
        {
            get
            {
                return fileas;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                this.selected = value;
            }
        }

        public override string ToString()
        {
            return fileas;
        }
    }

    /// <summary>
    /// Holds a project with its service assignments. Unlike the other item types, it has no method
    /// in ListToXMLConverter.
    /// </summary>
    public class Project   
    {
        private int id;
        private List<ServiceAssignment> assignments;
        private string code;
        private string name;
        private bool selected;

        /// <summary>
        /// Leaves every field at its default: ID 0, Selected false, and Code, Name and Assignments
        /// null. Iterating Assignments on a project built this way throws NullReferenceException.
        /// </summary>
        public Project()
        { 
        }

        /// <summary>
        /// Stores the caller's list reference itself, not a copy, so changes made through either
        /// reference show up in the other.
        /// </summary>
        public Project(int id, string code, string name, bool selected, List<ServiceAssignment> assignments)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
            this.assignments = assignments;
        }

        public Project(int id, string code, string name, bool selected)
        {
            this.id = id;
            this.code = code;
            this.name = name;
            this.selected = selected;
            // Starts with an empty list, so Assignments is not null for projects built this way.
            this.assignments = new List<ServiceAssignment>();
        }

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        /// <summary>
        /// Returns the internal list. There is no setter, so callers add or remove assignments
        /// through this list directly.
        /// </summary>
        public List<ServiceAssignment> Assignments
        {
            get
            {
                return this.assignments;
            }
        }

        public string Code
        {
            get
            {
                return this.code;
            }
        }

        public string Name
        {
            get{
                return this.name;
            }
        }

        public bool Selected
        {
            get
            {
                return this.selected;
            }
            set
            {
                selected = value;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    /// <summary>
    /// One service priced on one project. Only CurrentPrice and NewPrice can change; the IDs, names
    /// and codes are fixed at construction.
    /// </summary>
    public class ServiceAssignment
    {
        private int id;
        /// <summary>
        /// Copy of a project ID. Nothing ties it to the Project whose Assignments list holds this
        /// object.
        /// </summary>
        private int projectID;
        private int serviceID;
        private string serviceName;
        private string serviceCode;
        private string name;
        private double currentPrice;
        private double newPrice;

        /// <summary>
        /// serviceName comes before serviceCode and both are strings, so swapped arguments still
        /// compile. Both prices are stored as given, with no range or sign check.
        /// </summary>
        public ServiceAssignment(int id, int projectID, int serviceID, string serviceName, string serviceCode, string name, double currentPrice, double newPrice)
        {
            this.id = id;
            this.projectID = projectID;
            this.serviceID = serviceID;
            this.serviceName = serviceName;
            this.serviceCode = serviceCode;
            this.name = name;
            this.currentPrice = currentPrice;
            this.newPrice = newPrice;
        }

        public int ID
        {
            get
            {
                return this.id;
            }
        }

        public int ProjectID
        {
            get
            {
                return this.projectID;
            }
        }

        public string Name
        {
            get
            {
                return this.name;
            }
        }

        public double CurrentPrice
        {
            get
            {
                return this.currentPrice;
            }
            set
            {
                this.currentPrice = value;
            }
        }

        public double NewPrice
        {
            get
            {
                return this.newPrice;
            }
            set
            {
                this.newPrice = value;
            }
        }

        public int ServiceID
        {
            get
            {
                return this.serviceID;
            }
        }

        public string ServiceCode
        {
            get
            {
                return this.serviceCode;
            }
        }

        public string ServiceName
        {
            get
            {
                return this.serviceName;
            }
        }
    }
}
