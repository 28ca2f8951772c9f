// Stand-in for Outlook's ContactItem (see Application.cs): the properties the contact import reads, from the lines
// Property=Value of a contact file; a property not given is empty, BirthDay 4501-01-01 (Outlook's "none").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Outlook
{
	public class ContactItem
	{
		private readonly Dictionary<string, string> values = new Dictionary<string, string>();

		public ContactItem(string file)
		{
			foreach (string line in File.ReadAllLines(file))
			{
				int i = line.IndexOf('=');
				if (i > 0)
					values[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim().Replace("\\n", "\r\n");
			}
		}

		private string Get(string name)
		{
			string value;
			return values.TryGetValue(name, out value) ? value : string.Empty;
		}

		public string FileAs { get { return Get("FileAs"); } }
		public string FullName { get { return Get("FullName"); } }
		public string CompanyName { get { return Get("CompanyName"); } }
		public string FirstName { get { return Get("FirstName"); } }
		public string MiddleName { get { return Get("MiddleName"); } }
		public string LastName { get { return Get("LastName"); } }
		public string Suffix { get { return Get("Suffix"); } }
		public string Title { get { return Get("Title"); } }
		public string Body { get { return Get("Body"); } }
		public string WebPage { get { return Get("WebPage"); } }

		public DateTime BirthDay
		{
			get { return Get("BirthDay").Length > 0 ? DateTime.Parse(Get("BirthDay"), CultureInfo.InvariantCulture) : new DateTime(4501, 1, 1); }
		}

		public string Email1Address { get { return Get("Email1Address"); } }
		public string Email1AddressType { get { return Get("Email1AddressType"); } }
		public string Email1DisplayName { get { return Get("Email1DisplayName"); } }
		public string Email2Address { get { return Get("Email2Address"); } }
		public string Email2AddressType { get { return Get("Email2AddressType"); } }
		public string Email2DisplayName { get { return Get("Email2DisplayName"); } }
		public string Email3Address { get { return Get("Email3Address"); } }
		public string Email3AddressType { get { return Get("Email3AddressType"); } }
		public string Email3DisplayName { get { return Get("Email3DisplayName"); } }

		public string HomeAddressState { get { return Get("HomeAddressState"); } }
		public string HomeAddressCountry { get { return Get("HomeAddressCountry"); } }
		public string HomeAddressCity { get { return Get("HomeAddressCity"); } }
		public string HomeAddressPostalCode { get { return Get("HomeAddressPostalCode"); } }
		public string HomeAddressStreet { get { return Get("HomeAddressStreet"); } }
		public string BusinessAddressState { get { return Get("BusinessAddressState"); } }
		public string BusinessAddressCountry { get { return Get("BusinessAddressCountry"); } }
		public string BusinessAddressCity { get { return Get("BusinessAddressCity"); } }
		public string BusinessAddressPostalCode { get { return Get("BusinessAddressPostalCode"); } }
		public string BusinessAddressStreet { get { return Get("BusinessAddressStreet"); } }
		public string OtherAddressState { get { return Get("OtherAddressState"); } }
		public string OtherAddressCountry { get { return Get("OtherAddressCountry"); } }
		public string OtherAddressCity { get { return Get("OtherAddressCity"); } }
		public string OtherAddressPostalCode { get { return Get("OtherAddressPostalCode"); } }
		public string OtherAddressStreet { get { return Get("OtherAddressStreet"); } }

		public string BusinessTelephoneNumber { get { return Get("BusinessTelephoneNumber"); } }
		public string HomeTelephoneNumber { get { return Get("HomeTelephoneNumber"); } }
		public string MobileTelephoneNumber { get { return Get("MobileTelephoneNumber"); } }
		public string OtherTelephoneNumber { get { return Get("OtherTelephoneNumber"); } }
		public string AssistantTelephoneNumber { get { return Get("AssistantTelephoneNumber"); } }
		public string Business2TelephoneNumber { get { return Get("Business2TelephoneNumber"); } }
		public string CompanyMainTelephoneNumber { get { return Get("CompanyMainTelephoneNumber"); } }
		public string BusinessFaxNumber { get { return Get("BusinessFaxNumber"); } }
		public string HomeFaxNumber { get { return Get("HomeFaxNumber"); } }
		public string OtherFaxNumber { get { return Get("OtherFaxNumber"); } }
		public string PrimaryTelephoneNumber { get { return Get("PrimaryTelephoneNumber"); } }
	}
}
