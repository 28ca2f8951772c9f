/*
 * Reads contacts from an Outlook folder the user picks, groups them into Company objects with
 * Employee children, and saves them to the database. ImportContactFolder must run before DoImport:
 * it resets counters, reloads the known employee and company IDs keyed by FileAs, and fills the
 * companies table through late-bound COM calls in EnumFolderItems. Each contact's comments,
 * e-mails, web page, addresses and phones are copied onto either the company card or the employee
 * card. DoImport then saves each company, totals created and updated records in the shared status
 * object, and raises progress after each company.
 */
using System;
using System.Collections;
using System.DirectoryServices;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data.Import
{
	public class OutlookContactService
	{
		#region Private fields

		private const string mapiNamespace = "MAPI";
		/// <summary>
		/// Companies found in the current folder, keyed by Outlook company name; Count and DoImport
		/// work from this table.
		/// </summary>
		private Hashtable companies;
		/// <summary>
		/// Existing employee IDs from the database keyed by FileAs, used to give matching imported
		/// employees an ID.
		/// </summary>
		private Hashtable employees; 
		/// <summary>
		/// Existing company IDs keyed by FileAs; unlike the other two tables it is not cleared
		/// between imports, and later loads never replace an ID already held for a name.
		/// </summary>
		private Hashtable cacheCompanies;

		private OutlookImportStatus status;

		private ProgressImportEventHandler progressObservers;
		/// <summary>
		/// Ordered so that index (int)Phone.PhoneType - 1 picks the property for that type; for
		/// example Work (1) reads BusinessTelephoneNumber and Basic (11) reads
		/// PrimaryTelephoneNumber.
		/// </summary>
		private string[] phoneProps =
			{
				"BusinessTelephoneNumber",
				"HomeTelephoneNumber",
				"MobileTelephoneNumber",
				"OtherTelephoneNumber",
				"AssistantTelephoneNumber",
				"Business2TelephoneNumber",
				"CompanyMainTelephoneNumber",
				"BusinessFaxNumber",
				"HomeFaxNumber",
				"OtherFaxNumber",
				"PrimaryTelephoneNumber"
			};
		/// <summary>
		/// Each row holds the address, address type and display name properties of one e-mail slot;
		/// AddEmail picks the row with (int)type - 1.
		/// </summary>
		private string[,] emailProps = 
			{
				{"Email1Address", "Email1AddressType", "Email1DisplayName"},
				{"Email2Address", "Email2AddressType", "Email2DisplayName"},
				{"Email3Address", "Email3AddressType", "Email3DisplayName"}
			};
		/// <summary>
		/// Rows are the home, business and other address properties, and each row's columns are
		/// state, country, city, postal code and street in that order.
		/// </summary>
		private string[,] addrProps = 
			{
				{"HomeAddressState", "HomeAddressCountry", "HomeAddressCity", "HomeAddressPostalCode", "HomeAddressStreet"},
				{"BusinessAddressState", "BusinessAddressCountry", "BusinessAddressCity", "BusinessAddressPostalCode", "BusinessAddressStreet"},
				{"OtherAddressState", "OtherAddressCountry", "OtherAddressCity", "OtherAddressPostalCode", "OtherAddressStreet"}
			};
		#endregion

		public OutlookContactService()
		{
			this.companies = new Hashtable();
			this.employees = new Hashtable();
			this.cacheCompanies = new Hashtable();
			
			this.status = new OutlookImportStatus();
		}

		#region Outlook functions

		/// <summary>
		/// Reuses a running instance when one is registered; any failure there is swallowed and a
		/// new instance is created from the ProgID instead. When ProgID lookup is not implemented,
		/// the type name is built from the ProgID and its first segment, so Outlook.Application
		/// resolves as Outlook.Application, Outlook.
		/// </summary>
		private object GetObject(string progID)
		{
			try
			{
				// Return object if exist activated copy
				return Marshal.GetActiveObject(progID);
			}
			catch
			{}

			// Create copy of object
			Type type;
			try
			{
				type = Type.GetTypeFromProgID(progID);
			}
			catch (NotImplementedException)
			{
				// No COM activation (Mono): the host's stand-in, type Library.Class of assembly Library.
				type = Type.GetType(progID + ", " + progID.Substring(0, progID.IndexOf('.')));
			}
			// A null type means nothing is registered for the ProgID.
			if ( type == null )
				throw new ApplicationException("ApplicationNotInstalled");
			
			// Return object
			return Activator.CreateInstance(type);
		}

		/// <summary>
		/// Releases repeatedly until the wrapper's reference count reaches zero, so every reference
		/// held through it is dropped; null and non-COM objects are ignored.
		/// </summary>
		private void FreeComObject(object obj)
		{
			if ( obj != null && Marshal.IsComObject(obj) )
			{
				while(Marshal.ReleaseComObject(obj) > 0);
			}
		}

		/// <summary>
		/// Escapes the characters that carry meaning in an LDAP filter as a backslash plus two hex
		/// digits, so a*b becomes a\2ab; null passes through unchanged.
		/// </summary>
		private static string EscapeLdapFilterValue(string value)
		{
			if (value == null)
				return value;

			StringBuilder sb = new StringBuilder();
			foreach (char ch in value)
			{
				switch (ch)
				{
					case '\\': sb.Append("\\5c"); break;
					case '*': sb.Append("\\2a"); break;
					case '(': sb.Append("\\28"); break;
					case ')': sb.Append("\\29"); break;
					case '\0': sb.Append("\\00"); break;
					default: sb.Append(ch); break;
				}
			}
			return sb.ToString();
		}

		private string GetSmtpAddress(string ex)
		{
			string emailAddress = string.Empty;

			DirectorySearcher dsearch = new DirectorySearcher();

			dsearch.ReferralChasing = ReferralChasingOption.All;
			dsearch.Filter = string.Format("(&(objectCategory=person)(legacyexchangedn={0}))", EscapeLdapFilterValue(ex));
			
			SearchResultCollection AllResults = dsearch.FindAll();

			foreach(SearchResult result in AllResults)
			{
				ResultPropertyValueCollection props = result.Properties["proxyaddresses"];
				foreach(Object property in props)
				{
					if ( property.ToString().IndexOf("SMTP") != -1 )
					{
						emailAddress =  property.ToString().Substring(5);
					}
				}
			}

			return emailAddress;
		}
		#endregion

		#region Public functions

		/// <summary>
		/// Subscribers receive the running count of saved companies.
		/// </summary>
		public event ProgressImportEventHandler observers
		{
			add { this.progressObservers += value; }
			remove { this.progressObservers -= value; }
		}

		public int Count
		{
			get { return this.companies.Count; }
		}

		/// <summary>
		/// Companies must already be collected by ImportContactFolder. Created and updated company
		/// counters follow each Save result, and the company's added and updated employee counts
		/// are folded in for every result other than Failed.
		/// </summary>
		public void DoImport(bool bUpdate, int flag)
		{
			int i = 0;
			foreach (Company company in companies.Values)
			{
				ImportResult result = company.Save(bUpdate, flag);
				if (result == ImportResult.Created) this.status.addCompanyContacts++;
				if (result == ImportResult.Updated) this.status.updateCompanyContacts++;
				if (result != ImportResult.Failed || result == ImportResult.NoAction)
				{
					this.status.addEmployeeContacts += company.EmployeeAdded;
					this.status.updateEmployeeContacts += company.EmployeeUpdated;
				}
				++i;
				// The handler is invoked directly after each company, so a subscriber must be
				// attached before this runs.
				this.progressObservers(this, new ProgressImportEventArgs(i));
			}
		}
		public string ResultImportStatus
		{
			get { return this.status.ToString(); }
		}
		/// <summary>
		/// Loads the external employee list; when FileAs values repeat, the first row's ID is kept.
		/// </summary>
		private void InitEmployees()
		{
			using (AdfConnection conn = App.Session.CreateConnection())
			{
				conn.Open();
				using (AdfCommand cmd = App.DataManager.GetCommand("pjm5GetEmployeeExternal"))
				{
					cmd.Connection = conn;
					DataTable dt = new DataTable();
					AdfDataAdapter da = new AdfDataAdapter(cmd);
					da.Fill(dt);
					for (int i=0; i<dt.Rows.Count; ++i)
					{
						object id = Convert.ToInt32(dt.Rows[i]["ID"]);
						string fileAs = Convert.ToString(dt.Rows[i]["FileAs"]);
						if (!this.employees.ContainsKey(fileAs))
							this.employees.Add(fileAs, id);
					}
				}
			}
		}
		/// <summary>
		/// Adds only names not yet in cacheCompanies, so a repeated FileAs keeps its first ID, also
		/// across imports.
		/// </summary>
		private void InitCompanies()
		{
			using (AdfConnection conn = App.Session.CreateConnection())
			{
				conn.Open();
				using (AdfCommand cmd = App.DataManager.GetCommand("pjm5GetCompanyExternal"))
				{
					cmd.Connection = conn;
					DataTable dt = new DataTable();
					AdfDataAdapter da = new AdfDataAdapter(cmd);
					da.Fill(dt);
					for (int i=0; i<dt.Rows.Count; ++i)
					{
						int id = Convert.ToInt32(dt.Rows[i]["ID"]);
						string fileAs = Convert.ToString(dt.Rows[i]["FileAs"]);
						if (!this.cacheCompanies.ContainsKey(fileAs))
							this.cacheCompanies.Add(fileAs, id);
					}
				}
			}
		}
		/// <summary>
		/// Must run before a folder is read: it empties the per-run tables, refreshes the ID
		/// lookups from the database and zeroes the counters.
		/// </summary>
		private void ResetImport()
		{
			this.companies.Clear();
			this.employees.Clear();
			this.InitEmployees();
			this.InitCompanies();
			this.status.Reset();
		}
		/// <summary>
		/// Returns the chosen folder's name, or an empty string when PickFolder yields null.
		/// Outlook members are called by name through InvokeMember, and all three COM references
		/// are released in the finally block even when enumeration throws.
		/// </summary>
		public string ImportContactFolder()
		{
			string folderName = string.Empty;

			object oApp = null,
				oOutlookNS = null,
				oContactFolder = null;
			try
			{
				this.ResetImport();

				oApp = this.GetObject("Outlook.Application");
				oOutlookNS = oApp.GetType().InvokeMember(
					"GetNamespace",
					System.Reflection.BindingFlags.InvokeMethod,
					null,
					oApp,
					new object[] { OutlookContactService.mapiNamespace });
				oContactFolder = oOutlookNS.GetType().InvokeMember(
					"PickFolder",
					System.Reflection.BindingFlags.InvokeMethod,
					null,
					oOutlookNS,
					new object[] { });
				if (oContactFolder != null)
				{
					int nFolderItemType = (int)OutlookContactService.GetPropertyValue(oContactFolder, "DefaultItemType");
					// A folder whose DefaultItemType is not 2 is rejected with the contact-folder
					// error before any item is read.
					if (nFolderItemType != 2)
					{
						throw new ApplicationException(Properties.Resources.OutlookContactFolderError);
					}
					folderName = (string)OutlookContactService.GetPropertyValue(oContactFolder, "Name");
					this.EnumFolderItems(oContactFolder);
				}
			}
			finally
			{
				this.FreeComObject(oContactFolder);
				this.FreeComObject(oOutlookNS);
				this.FreeComObject(oApp);
			}

			return folderName;
		}

		/// <summary>
		/// Joins a two-line FileAs into one line: Acme\r\nJane Doe becomes Acme (Jane Doe); parts
		/// after the second are dropped, and a value without the break comes back unchanged.
		/// </summary>
		private string GetFixedFileAs(string fileAs)
		{
			string result = fileAs;
			// Some FileAs in outlook is like 
			// "company name\r\nemployee name"
			string partition = "\r\n";

			int stringPos = fileAs.IndexOf(partition);
			if (stringPos != -1)
			{
				string[] split = { partition };
				string[] items = fileAs.Split(split, StringSplitOptions.RemoveEmptyEntries);
				if (items.Length > 1)
					result = string.Format("{0} ({1})", items[0], items[1]);
			}
			return result;
		}
		/// <summary>
		/// Files each item either as the company's own card or as an employee under the company
		/// named by CompanyName. A company is created on first sight and takes a stored ID when its
		/// name is in cacheCompanies; an employee takes a stored ID when its FileAs is already
		/// known.
		/// </summary>
		private void EnumFolderItems(object oFolder)
		{
			if ( oFolder == null ) return;

			object oItems = null;
			try
			{
				oItems = OutlookContactService.GetPropertyValue(oFolder, "Items");
				int itemCount = (int)OutlookContactService.GetPropertyValue(oItems, "Count");
				this.status.allContacts = itemCount;
				
				// Outlook item collections are indexed from 1, so the loop runs from 1 through
				// itemCount.
				for (int i = 1; i < itemCount+1; ++i)
				{
					object oContactItem = oItems.GetType().InvokeMember(
						"Item",
						System.Reflection.BindingFlags.InvokeMethod,
						null,
						oItems,
						new object[] { i });
					
					string fileAs = (string)OutlookContactService.GetPropertyValue(oContactItem, "FileAs");
					fileAs = this.GetFixedFileAs(fileAs);

					string fullName = (string)OutlookContactService.GetPropertyValue(oContactItem, "FullName");
					string companyName = (string)OutlookContactService.GetPropertyValue(oContactItem, "CompanyName");

					if ((companyName == null || companyName.Length == 0) && (fullName.Length != 0))
						this.status.employeeContacts++;

					// A contact with no full name, or whose FileAs equals its company name, is
					// treated as the company itself rather than as a person.
					bool forceCompany = false;
					if (fullName == string.Empty || fileAs == companyName)
					{
						forceCompany = true;
						this.status.companyContacts++;
					}
					if (!forceCompany && fullName == string.Empty)
						this.status.errNoFileAsContacts++;

					Company company = null;
					// Create company
					if (!this.companies.ContainsKey(companyName))
					{
						company = new Company(companyName);

						this.companies.Add(companyName, company);
						if (this.cacheCompanies.ContainsKey(companyName))
							company.ID = (int)(this.cacheCompanies[companyName]);
					}
					else
						company = (Company)this.companies[companyName];

					if (forceCompany)
						company.OutlookCompanyContact = true;

					// card ends up as the company for a company contact or as the new employee
					// otherwise, so the details copied below land on the right record.
					BusinessCard card = company;
					if (!forceCompany)
					{
						Employee employee = this.CreateEmployee(oContactItem);
						// A contact with no usable name is skipped before any details are copied.
						if (employee == null)
						{
							continue;
						}
						employee.ParentInternal = company;

						this.status.employeeContacts++;
						company.Employees.Add(employee);
						if (this.employees.ContainsKey(employee.FileAs))
							employee.ID = (int)(this.employees[employee.FileAs]);

						card = employee;
					}

					// Comments
					string strComment = (string)OutlookContactService.GetPropertyValue(oContactItem, "Body");
					card.Comments = strComment;

					// Email
					AddEmail(oContactItem, card, Email.EmailType.Email1);
					AddEmail(oContactItem, card, Email.EmailType.Email2);
					AddEmail(oContactItem, card, Email.EmailType.Email3);
					AddEmail(oContactItem, card, Email.EmailType.Web);

					// Address
					AddAddress(oContactItem, card, Address.AddressType.Register);
					AddAddress(oContactItem, card, Address.AddressType.Legal);
					AddAddress(oContactItem, card, Address.AddressType.Other);

					// Phone
					AddPhone(oContactItem, card, Phone.PhoneType.Work);
					AddPhone(oContactItem, card, Phone.PhoneType.Work2);
					AddPhone(oContactItem, card, Phone.PhoneType.Other);
					AddPhone(oContactItem, card, Phone.PhoneType.Org);
					AddPhone(oContactItem, card, Phone.PhoneType.Mobile);
					AddPhone(oContactItem, card, Phone.PhoneType.Home);
					AddPhone(oContactItem, card, Phone.PhoneType.FaxWork);
					AddPhone(oContactItem, card, Phone.PhoneType.FaxOther);
					AddPhone(oContactItem, card, Phone.PhoneType.FaxHome);
					AddPhone(oContactItem, card, Phone.PhoneType.Basic);
					AddPhone(oContactItem, card, Phone.PhoneType.Assistant);

					this.FreeComObject(oContactItem);
				}
			}
			finally
			{				
				this.FreeComObject(oItems);
				this.FreeComObject(oFolder);
			}
		}

		/// <summary>
		/// Names the employee from the fixed FileAs, falling back to first plus last name when
		/// FileAs is empty, and returns null only when that name is still null or empty. Name parts
		/// and title are copied as read, and the birthday is kept only when it differs from
		/// Outlook's empty value.
		/// </summary>
		private Employee CreateEmployee(object contactItem)
		{
			string fileAs = (string)OutlookContactService.GetPropertyValue(contactItem, "FileAs");
			fileAs = this.GetFixedFileAs(fileAs);
			if (fileAs == null || fileAs == string.Empty)
			{
				// get some properties for contact
				string firstName = (string)OutlookContactService.GetPropertyValue(contactItem, "FirstName");
				string lastName = (string)OutlookContactService.GetPropertyValue(contactItem, "LastName");
				fileAs = firstName + " " + lastName;
			}
			if (string.IsNullOrEmpty(fileAs))
				return null;

			Employee employee = new Employee(fileAs);

			// some must have fields
			{
				string firstName = (string)OutlookContactService.GetPropertyValue(contactItem, "FirstName");
				string middleName = (string)OutlookContactService.GetPropertyValue(contactItem, "MiddleName");
				string lastName = (string)OutlookContactService.GetPropertyValue(contactItem, "LastName");
				string suffix = (string)OutlookContactService.GetPropertyValue(contactItem, "Suffix");
				string title = (string)OutlookContactService.GetPropertyValue(contactItem, "Title");

				employee.FirstName = firstName;
				employee.MiddleName = middleName;
				employee.LastName = lastName;
				employee.Suffix = suffix;
				employee.Title = title;
			}

			// try to load birthday
			{
				DateTime birthDay = (DateTime)OutlookContactService.GetPropertyValue(contactItem, "BirthDay");
				// outlook default birthday is 01/01/4501
				DateTime emptyBirthDay = new DateTime(4501, 1, 1);
				if (birthDay != emptyBirthDay)
					employee.BirthDate = birthDay;
			}
			return employee;
		}

		/// <summary>
		/// Reads the property for the given type from phoneProps and adds a phone only when the
		/// value is non-empty; Unknown has no entry and is skipped.
		/// </summary>
		private void AddPhone(object contactItem, BusinessCard card, Phone.PhoneType type)
		{
			if (type == Phone.PhoneType.Unknown)
				return;
			string phone = (string)OutlookContactService.GetPropertyValue(contactItem, this.phoneProps[(int)type - 1]);
			if (!string.IsNullOrEmpty(phone))
			{
				Phone p = new Phone(null);
				p.Type = type;
				p.Number = phone;
				card.AddPhone(p);
			}
		}
		/// <summary>
		/// Web reads WebPage and uses it as both link and display text. Other types read the
		/// address from emailProps; an address of type EX is replaced by its SMTP form, and if the
		/// directory lookup throws, the error is logged and the original address is kept.
		/// </summary>
		private void AddEmail(object contactItem, BusinessCard card, Email.EmailType type)
		{
			if (type == Email.EmailType.Unknown)
				return;
			if (type == Email.EmailType.Web)
			{
				// load web page
				string webPageAddress = (string)OutlookContactService.GetPropertyValue(contactItem, "WebPage");
				if (!string.IsNullOrEmpty(webPageAddress))
				{
					Email e = new Email(null);
					e.Type = type;
					e.Href = webPageAddress;
					e.DisplayAs = webPageAddress;
					card.AddEmail(e);
				}
			}
			else
			{
				// load email
				string emailAddress = (string)OutlookContactService.GetPropertyValue(contactItem, this.emailProps[(int)type - 1, 0]);
				if (!string.IsNullOrEmpty(emailAddress))
				{
					string emailAddresType = (string)OutlookContactService.GetPropertyValue(contactItem, this.emailProps[(int)type - 1, 1]);
					string emailDispName = (string)OutlookContactService.GetPropertyValue(contactItem, this.emailProps[(int)type - 1, 2]);
				
					if (emailAddresType == "EX")
					{
						try
						{
							emailAddress = this.GetSmtpAddress(emailAddress);
						}
						catch (Exception ex)
						{
							App.LogError(ex);
						}
					}

					Email e = new Email(null);
					e.Type = type;
					e.Href = emailAddress;
					e.DisplayAs = emailDispName;
					card.AddEmail(e);
				}
			}
		}
		/// <summary>
		/// Legal reads row 1, Other reads row 2 and any other type reads row 0; an address is added
		/// when at least one of its five parts is non-empty.
		/// </summary>
		private void AddAddress(object contactItem, BusinessCard card, Address.AddressType type)
		{
			if (type == Address.AddressType.Unknown)
				return;

			int pos = 0;
			if (type == Address.AddressType.Legal)
				pos = 1;
			if (type == Address.AddressType.Other)
				pos = 2;

			string state = (string)OutlookContactService.GetPropertyValue(contactItem, this.addrProps[pos, 0]);
			string country = (string)OutlookContactService.GetPropertyValue(contactItem, this.addrProps[pos, 1]);
			string city = (string)OutlookContactService.GetPropertyValue(contactItem, this.addrProps[pos, 2]);
			string postalCode = (string)OutlookContactService.GetPropertyValue(contactItem, this.addrProps[pos, 3]);
			string street = (string)OutlookContactService.GetPropertyValue(contactItem, this.addrProps[pos, 4]);

			if (!string.IsNullOrEmpty(state) || !string.IsNullOrEmpty(country) ||
				!string.IsNullOrEmpty(city) || !string.IsNullOrEmpty(postalCode) ||
				!string.IsNullOrEmpty(street))
			{
				Address a = new Address(null);
				a.Type = type;
				a.Region = state;
				a.Country = country;
				a.City = city;
				a.PostalCode = postalCode;
				a.Street = street;
				card.AddAddress(a);
			}
		}


		/// <summary>
		/// Reads a property by name through late binding; any failure, including a missing
		/// property, yields null, so callers see absent Outlook values as null.
		/// </summary>
		static private object GetPropertyValue(object component, string propertyName)
		{
			try
			{
				return component.GetType().InvokeMember(
					propertyName,
					System.Reflection.BindingFlags.GetProperty,
					null,
					component,
					new object[] { });
			}
			catch { return null; }
		}
		#endregion
	}
}
