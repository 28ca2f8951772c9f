/*
 * Represents one email or web address of a contact; it is read from XML fields and written back as
 * an Email element carrying a numeric type.
 */
using System.Xml;
using System;
using Garrotro.Adf.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import
{
	public class Email : XmlObject
	{
		public enum EmailType
		{
			Unknown,
			Email1,
			Email2,
			Email3,
			Web
		};

		const int typeCounter = 4;

        [XmlObjectField("Type", XmlFieldNodeFlags.Required)]
		private string type;
        [XmlObjectField("Href", XmlFieldNodeFlags.Required)]
        private string href;
		[XmlObjectField("DisplayAs", XmlFieldNodeFlags.Optional)]
        private string displayAs;

        private string[] typeString = { "email1", "email2", "email3", "web" };

		private void MakeCompilerHappy()
		{
            this.type = this.type;
			this.href = this.href;
			this.displayAs = this.displayAs;
		}

        public Email(XmlNode node) : base(node)
        {
        }

		/// <summary>
		/// Maps the stored string to the enum by its position in typeString plus one: "email2" is
		/// index 1, giving Email2 (2). A string not in the table gives Unknown (0). Setting Unknown
		/// leaves the string unchanged; setting Web stores "web".
		/// </summary>
		public EmailType Type 
		{
			get {
				EmailType ret = EmailType.Unknown;
				for (int i =0 ; i < typeCounter; i++) {
					if (type == typeString[i]) {
						ret = (EmailType) (i + 1);
					}
				}
				return ret;
			}
			set {
				if (value != EmailType.Unknown) {
					type = typeString[(int)value-1];
				}
			}
		}

        public string Href
        {
            get { return href; }
			set { href = value; }
        }
        public string DisplayAs
        {
            get { return displayAs; }
            set { displayAs = value; }
        }

		public void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("Email");

			// The type is written as its enum number, for example 4 for Web and 0 for an
			// unrecognized string.
			writer.WriteElementString("EmailTypeID",  String.Format("{0}", (int)Type));

			writer.WriteElementString("Email", Href);

			// DisplayAs is left out when it is null or empty, while the address element is always
			// written.
			if (displayAs != null && DisplayAs.Length > 0) {
				writer.WriteElementString("DisplayAs", DisplayAs);
			}

			writer.WriteEndElement(); // Email
		}

        public override string ToString()
        {
            return String.Format("Email : {0} ({1})", DisplayAs, Href);
        }
	}
}
