/*
 * Validates an XML file against a schema embedded in the assembly, loads it into an XmlDocument,
 * and hands that document to a subclass that performs the import. Parse(string) opens the schema
 * resource and the file, and the private Parse overload attaches the schema with a throwing
 * validation handler. Subclasses implement Parse(XmlDocument), DoImport, Count and
 * ResultImportStatus, and report progress through NotifyProgress, which raises the observers event
 * with a ProgressImportEventArgs. Address and BusinessCard tie their fields to XML element names
 * through XmlObjectField and XmlCollectionItem attributes, and write themselves back out through
 * WriteToXml.
 */
using System;
using System.Collections;
using System.Xml;
using System.IO;

using Garrotro.Adf;

using Garrotro.ProjectMate.Data.Import;

namespace Garrotro.ProjectMate.Data.Import
{
    /// <summary>
    /// Progress inmport event arguments
    /// </summary>
    public class ProgressImportEventArgs : EventArgs 
	{
		/// <summary>
		/// The position passed to NotifyProgress, read back by handlers through Counter.
		/// </summary>
		private int count;

		public ProgressImportEventArgs(int count)
		{
			this.count = count;
		}

		public int Counter
		{
			get { return count; }
		}
	}

    /// <summary>
    /// BaseImportService abstract class
    /// </summary>
    public abstract class BaseImportService
    {
        /// <summary>
        /// Full name of a manifest resource in the assembly that declares Payment.
        /// </summary>
        private string schemeResourceName = string.Empty;

        public BaseImportService(string schemeResource)
        {
            schemeResourceName = schemeResource;
        }

        protected abstract void Parse(XmlDocument doc);

        /// <summary>
        /// Parse file
        /// </summary>
        public void Parse(string file)
        {
            // Without a schema resource name, nothing is parsed and the file is ignored.
            if (schemeResourceName != string.Empty)
            {
                // The schema comes from the manifest resources of the assembly that declares
                // Payment, so the name must be the full resource name as stored there.
                Stream xmlSchemeStream = typeof(Payment).Assembly.GetManifestResourceStream(schemeResourceName);
                XmlTextReader reader = new XmlTextReader(xmlSchemeStream);
                XmlTextReader readerFile = new XmlTextReader(file);
                // No external resolver, so DTDs or entities in the imported file are never loaded
                // from elsewhere.
                readerFile.XmlResolver = null;
                // Both readers go to the private overload, which validates the file while loading
                // it.
                Parse(readerFile, reader);
            }
        }

        /// <summary>
        /// The first validation problem aborts the whole load with a general message.
        /// </summary>
        void validReader_ValidationEventHandler(object sender, System.Xml.Schema.ValidationEventArgs e)
        {
            throw new ApplicationException(Properties.Resources.ImportValidationError);
        }

        private void Parse(XmlReader reader, XmlReader schema)
        {
            System.Xml.XmlReaderSettings settings = new System.Xml.XmlReaderSettings();
            settings.Schemas.Add(string.Empty, schema);
            settings.ValidationType = System.Xml.ValidationType.Schema;
            // The handler throws from inside the read, so Load never finishes for an invalid file
            // and Parse(doc) below only ever sees a document that passed the schema.
            settings.ValidationEventHandler += new System.Xml.Schema.ValidationEventHandler(validReader_ValidationEventHandler);

            using (XmlReader validReader = XmlReader.Create(reader, settings))
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(validReader);
                // Dispatches to the subclass, which gets the complete, validated document.
                Parse(doc);
            }
        }

        public abstract void DoImport(int flag);

        protected virtual void NotifyProgress(int pos)
        {
            // Throws if no one has subscribed, so callers must attach an observer before
            // importing.
            observers(this, new ProgressImportEventArgs(pos));
        }

        public event ProgressImportEventHandler observers;

        public abstract string ResultImportStatus {
            get;
        }

        public abstract int Count
        {
            get;
        }
    }

    // ------------- Address  ------------------ //

    public class Address : XmlObject
    {
        /// <summary>
        /// Unknown is 0, and the named types run from 1 to 6, in the same order as typeString.
        /// </summary>
        public enum AddressType 
        {
            Unknown = 0,
            Legal,   
            Register, 
            Actual,   
            Other,
            Postal,      
            BillTo    
        };
        /// <summary>
        /// Equal to the number of named types, six, because Unknown has no string.
        /// </summary>
        const int typeCounter = (int)AddressType.BillTo;

        /// <summary>
        /// Type is required in the XML node, and the remaining address parts are optional.
        /// </summary>
        [XmlObjectField("Type", XmlFieldNodeFlags.Required)]
        private string type;
        [XmlObjectField("PostalCode", XmlFieldNodeFlags.Optional)]
        private string postalCode;
        [XmlObjectField("Country", XmlFieldNodeFlags.Optional)]
        private string country;
        [XmlObjectField("Region", XmlFieldNodeFlags.Optional)]
        private string region;
        [XmlObjectField("City", XmlFieldNodeFlags.Optional)]
        private string city;
        [XmlObjectField("Street", XmlFieldNodeFlags.Optional)]
        private string street;

        private void MakeCompilerHappy()
        {
            type = type;
            postalCode = postalCode;
            country = country;
            region = region;
            city = city;
            street = street;
        }

        /// <summary>
        /// Index i maps to enum value i + 1, e.g. "postal" at index 4 is Postal (5); the order must
        /// follow the enum.
        /// </summary>
        private String[] typeString = { 
				  "legal",       /*AddressType.Legal*/
			      "register",    /*AddressType.Register*/
				  "actual",      /*AddressType.Actual*/
				  "other",       /*AddressType.Other*/
				  "postal",      /*AddressType.Postal*/
				  "billto"       /*AddressType.BillTo*/ 
		};

		public Address(XmlNode node): base(node)
        {
        }

        public AddressType Type 
        {
			get {
				// Matching is case-sensitive, so a stored "Legal" finds no entry and reads as
				// Unknown, while "actual" matches index 2 and returns (AddressType)3, Actual.
				AddressType ret = AddressType.Unknown;
				// An unknown or missing string reads as Unknown.
				for (int i = 0; i < typeCounter; i++)
					if (type == typeString[i])
						ret = (AddressType)(i + 1);
				return ret;
			}
			// Register (2) stores typeString[1], "register". An int cast to the enum outside 1 to
			// 6 indexes past the array and throws IndexOutOfRangeException.
			set {
				// Setting Unknown leaves the stored string as it was.
				if (value != AddressType.Unknown) type = typeString[(int)value - 1];
			}
		}

		public String PostalCode 
        {
			get { return postalCode; }
			set { postalCode = value; }
		}

		public String Country 
        {
			get { return country; }
			set { country = value; }
		}

		public String Region 
        {
			get { return region; }
			set { region = value; }
		}

		public String City 
        {
			get { return city; }
			set { city = value; }
		}
		public String Street 
        {
			get { return street; }
			set { street = value; }
		}

        /// <summary>
        /// Unknown is written as "0". The parts follow a fixed order, Street, City, Region,
        /// PostalCode, Country, which is not the order of the fields.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("Address");
            // Written as the numeric enum value, e.g. Actual becomes "3".
            writer.WriteElementString("AddressTypeID", string.Format("{0}", (int)Type));
            // Empty parts are left out instead of written as empty elements.
            if (street != null && street.Length > 0)
                writer.WriteElementString("Street", Street);
            if (city != null && city.Length > 0)
                writer.WriteElementString("City", City);
            if (region != null && region.Length > 0)
                writer.WriteElementString("Region", Region);
            if (postalCode != null && postalCode.Length > 0)
                writer.WriteElementString("PostalCode", PostalCode);
            if (country != null && country.Length > 0)
                writer.WriteElementString("Country", Country);
            writer.WriteEndElement();
        }

        public override string ToString()
        {
            // Shows the raw type string, not the enum name, so an unrecognised type is still
            // visible.
            return string.Format("Address : {0}, {1}, {2}, {3}, {4}, {5}", type, PostalCode, Country, Region, City, Street);
        }
	} 

    // ------------- BusinessCard  ------------------ //

    public abstract class BusinessCard : XmlObject
    {
        /// <summary>
        /// -1 means no ID has been assigned yet.
        /// </summary>
        private int id = -1;

        /// <summary>
        /// FileAs is required. Each repeated Address, Phone or Email element maps to an item of the
        /// matching type in its list.
        /// </summary>
        [XmlObjectField("FileAs", XmlFieldNodeFlags.Required)]
        private string fileAs;
        [XmlCollectionItem("Address", typeof(Address))]
        private ArrayList addrList;
        [XmlCollectionItem("Phone", typeof(Phone))]
        private ArrayList phoneList;
        [XmlCollectionItem("Email", typeof(Email))]
        private ArrayList emailList;
        [XmlObjectField("Comments", XmlFieldNodeFlags.Optional)]
        private string comments;
        [XmlObjectField("ExternalID", XmlFieldNodeFlags.Optional)]
        private string externalID;

        private void MakeCompilerHappy()
        {
            fileAs = fileAs;
            addrList = addrList;
            phoneList = phoneList;
            emailList = emailList;
            externalID = externalID;
            comments = comments;
        }

        /// <summary>
        /// A card built in code has no XML node, and its ID stays -1 until it is assigned.
        /// </summary>
        public BusinessCard(string fileas)
            : base(null)
        {
            FileAs = fileas;
        }

        public BusinessCard(XmlNode node)
            : base(node)
        {
        }

        public  abstract ImportResult Save(bool bUpdate, int flag);

        /// <summary>
        /// Internal, so only code in this assembly can set it.
        /// </summary>
        internal int ID 
        {
			get {
				return id;
			}
			set {
				id = value;
			}
		}
        
        public String FileAs 
        {
			get {
				return fileAs;
			}
			set {
				fileAs = value;
			}
		}

        public string Comments
        {
            get
            {
                return comments;
            }
            set
            {
                comments = value;
            }
        }

        public string ExternalID
        {
            get
            {
                return externalID;
            }
            set
            {
                externalID = value;
            }
        }
               
        public void AddAddress(Address addr) 
        {
			// Lists are created on first use, since XML reading or a code-built card may leave
			// them null.
			if (addrList == null)
				addrList = new ArrayList();
			addrList.Add(addr);
		}

        public void AddPhone(Phone phone) 
        {
			if (phoneList == null)
				phoneList = new ArrayList();
			phoneList.Add(phone);
		}

        public void AddEmail(Email email) 
        {
			if (emailList == null)
				emailList = new ArrayList();
			emailList.Add(email);
		}

        /// <summary>
        /// Writes no start or end element of its own, only the child items.
        /// </summary>
        protected void WriteToXml(XmlTextWriter writer)
        {
            // Written in a fixed order: addresses, then phones, then emails.
            if (addrList != null)
                foreach (Address addr in addrList)
                    addr.WriteToXml(writer);
            if (phoneList != null)
                foreach (Phone phone in phoneList)
                    phone.WriteToXml(writer);
            if (emailList != null)
                foreach (Email email in emailList)
                    email.WriteToXml(writer);
        }

        public override string ToString()
        {
            // Each list is numbered from 1, so two phones give lines "1 : ..." and "2 : ...". A
            // null list leaves only its heading.
            string allField = string.Format("BusinessCard : {0}\n", FileAs) +
                    "Addresses :\n";
                if (addrList != null)
                    for (int i = 0; i < addrList.Count; i++)
                        allField += string.Format("{0} : {1}\n", i + 1, addrList[i]);
                allField +=
                    "Phones :\n";
                if (phoneList != null)
                    for (int i = 0; i < phoneList.Count; i++)
                        allField += string.Format("{0} : {1}\n", i + 1, phoneList[i]);
                allField +=
                    "Emails :\n";
                if (emailList != null)
                    for (int i = 0; i < emailList.Count; i++)
                        allField += string.Format("{0} : {1}\n", i + 1, emailList[i]);

            return allField;
        }
    }
}
