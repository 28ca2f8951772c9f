/*
 * Holds one phone number bound to XML fields, storing its type as a lowercase keyword and exposing
 * it as the PhoneType enum.
 */
using System;
using System.Xml;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import
{
	public class Phone : XmlObject
	{
		public enum PhoneType
		{
			Unknown = 0,
			Work = 1,
			Home = 2,
			Mobile = 3,
			Other = 4,
			Assistant = 5,
			Work2 = 6,
			Org = 7,
			FaxWork = 8,
			FaxHome = 9,
			FaxOther = 10,
			Basic = 11
		}

		/// <summary>
		/// Count of named types; it has to match both the last enum value and the length of
		/// typeString.
		/// </summary>
		private const int typeCounter = 11;

		[XmlObjectField("Type", XmlFieldNodeFlags.Required)]
		private string type;
		[XmlObjectField("PhoneNumber", XmlFieldNodeFlags.Required)]
		private string number;

		private void MakeCompilerHappy()
		{
			this.type = this.type;
			this.number = this.number;
		}

		/// <summary>
		/// Index i holds the keyword for PhoneType i + 1, so Work (1) is work and Basic (11) is
		/// basic.
		/// </summary>
		private string[] typeString = 
			{
				"work",
				"home",
				"mobile",
				"other",
				"assistance",
				"work2",
				"org",
				"faxwork",
				"faxhome",
				"faxother",
				"basic"
			};

		public Phone(XmlNode node) : base(node)
		{}

		#region Public properties

		/// <summary>
		/// The getter scans every keyword and returns Unknown when the stored text matches none;
		/// the setter ignores Unknown and leaves the previous keyword in place.
		/// </summary>
		public PhoneType Type
		{
			get
			{
				PhoneType result = PhoneType.Unknown;
				for (int i = 0; i < Phone.typeCounter; ++i)
				{
					if (this.type == this.typeString[i])
						result = (PhoneType)(i+1);
				}
				return result;
			}
			set
			{
				if (value != PhoneType.Unknown)
					this.type = this.typeString[(int)value - 1];
			}
		}

		public string Number
		{
			get { return this.number; }
			set { this.number = value; }
		}


		
		#endregion

		#region Public functions
		
		/// <summary>
		/// Writes the type as its numeric enum value, so an unrecognized keyword is written as 0.
		/// </summary>
		public void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("Phone");
			writer.WriteElementString("PhoneTypeID", string.Format("{0}", (int)this.Type));
			writer.WriteElementString("Phone", this.Number);
			writer.WriteEndElement();
		}
		#endregion
				
		public override string ToString()
		{
			return string.Format("Phone : {0} ({1})", this.Number, this.type);
		}
	}
}
