/*
 * Holds one company parsed from import XML, together with its employees, and writes them to the
 * database. Save puts the company's fields and the base class's writer output into one XML string.
 * It passes that string to a create or update stored command, then saves each employee in turn and
 * counts how many were created or updated. Employees are saved after the company, so an ID
 * assigned by the create call is already on the company when each employee writes its CompanyID.
 */
using System.Xml;
using System;
using System.IO;
using Garrotro.Adf.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import
{
	public class Company : BusinessCard
	{
        [XmlObjectField("LegalName", XmlFieldNodeFlags.Optional)]
		private string legalName;
		[XmlObjectField("KPP", XmlFieldNodeFlags.Optional)]
		private string kpp;
		[XmlObjectField("LegalCode", XmlFieldNodeFlags.Optional)]
		private string legalCode;
        [XmlObjectField("Own", "false")]
		private string own;

		/// <summary>
		/// Created lazily by the Employees getter; while it is null, Save skips the employee pass
		/// entirely.
		/// </summary>
		private EmployeeCollection employeeList;
		/// <summary>
		/// Save fills these counters and resets them at its start, so they describe only the most
		/// recent call.
		/// </summary>
		private int employeeAdded = 0;
		private int employeeUpdated = 0;
		/// <summary>
		/// Gates updates: Save sends an existing company (ID other than -1) to the update command
		/// only when this flag and bUpdate are both true. It is set only through the write-only
		/// OutlookCompanyContact property.
		/// </summary>
		private bool IsOutlookCompanyContact = false;
        
        private void MakeCompilerHappy()
		{
            this.legalName = this.legalName;
			this.employeeList = this.employeeList;
			this.kpp = this.kpp;
			this.legalCode = this.legalCode;
            this.own = this.own;
			IsOutlookCompanyContact = IsOutlookCompanyContact;
		}

		/// <summary>
		/// Builds a company from a display name alone; LegalName starts equal to that name and Own
		/// starts as false.
		/// </summary>
		public Company(string fileas) : base(fileas)
		{
            this.legalName = fileas;
            this.own = "false";
			IsOutlookCompanyContact = false;
		}
		
		public Company(XmlNode node) : base(node)
		{
			employeeAdded = 0;
			employeeUpdated = 0;
			IsOutlookCompanyContact = false;
		}
		
		[XmlCollectionItem("Employee", typeof(Employee))]
		public EmployeeCollection Employees
		{
			get
			{
				if (employeeList == null)
				{
					employeeList = new EmployeeCollection(this);
				}
				return employeeList;
			}
		}
                
        public string LegalName
        {
            get { return legalName; }
            set { legalName = value; }
        }
        
        public int EmployeeAdded
        {
        	get { return employeeAdded; }
        }

        public int EmployeeUpdated
        {
        	get { return employeeUpdated; }
        }

		public bool OutlookCompanyContact
		{
			set { this.IsOutlookCompanyContact = value; }
		}
		
		private void ResetStatus()
		{
			employeeAdded = 0;
			employeeUpdated = 0;
		}

		/// <summary>
		/// Returns Failed, Created, Updated or NoAction for the company row alone; employee
		/// outcomes show only in EmployeeAdded and EmployeeUpdated. A company with ID -1 is
		/// created. One with an ID is updated only when bUpdate and the Outlook flag are both true;
		/// otherwise the company is left as is, but its employees are still saved.
		/// </summary>
		public override ImportResult Save(bool bUpdate, int flag)
		{
			ResetStatus();

			StringWriter stringWriter = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(stringWriter);
			writer.Indentation = 2;
			writer.WriteStartElement("adfCompanyGet");
			writer.WriteStartElement("Company");
			writer.WriteElementString("FileAs", this.FileAs);
			writer.WriteElementString("LegalName", this.LegalName);
			writer.WriteElementString("Flag", flag.ToString());
			// ID -1 marks a company not yet stored, so no ID element is sent for it.
			if (ID != -1) {
				writer.WriteElementString("ID", ID.ToString());
			}
			if (ExternalID != null && ExternalID.Length > 0) {
				writer.WriteElementString("ExternalID", ExternalID);
			}
			if (kpp != null && kpp.Length > 0) {
				writer.WriteElementString("KPP", kpp);
			}
			if (legalCode != null && legalCode.Length > 0) {
				writer.WriteElementString("LegalCode", legalCode);
			}
			if (Comments != null && Comments.Length > 0) {
				writer.WriteElementString("Comments", Comments);
			}
            writer.WriteElementString("Own", own);
			writer.WriteEndElement(); // Company

			// The base class appends its own elements inside the root element, after the Company
			// element.
			WriteToXml(writer);

			writer.WriteEndElement(); // adfCompanyGet
			writer.Flush();
			stringWriter.Flush();

			ImportResult ret = ImportResult.NoAction;

			if (ID == -1) {
				// A failed company write returns at once, so none of its employees are saved.
				if (!CreateCompanyEntry(stringWriter.ToString())) {
					return ImportResult.Failed;
				}
				ret = ImportResult.Created;
			}
			else if (bUpdate && IsOutlookCompanyContact) {
				if (!UpdateCompanyEntry(stringWriter.ToString())) {
					return ImportResult.Failed;
				}
				ret = ImportResult.Updated;
			}

			if (employeeList != null)
			{
				// Runs after the create call, so each employee's CompanyID sees the newly assigned
				// company ID. An employee result of Failed or NoAction is not counted.
				foreach(Employee e in employeeList)
				{
					ImportResult r = e.Save(bUpdate, flag);
					if (r == ImportResult.Created) {
						employeeAdded++;
					}
					if (r == ImportResult.Updated) {
						employeeUpdated++;
					}
				}
			}
			return ret;
		}

		
		/// <summary>
		/// Runs adfCompanyCreate with the XML and copies the ID column of the first returned row
		/// into ID. If no row comes back, ID stays -1 but true is still returned; any exception
		/// gives false.
		/// </summary>
		private bool CreateCompanyEntry(string param)
		{
			bool bRet = true;
			
			try {
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					using (AdfCommand command = App.DataManager.GetCommand("adfCompanyCreate"))
					{
						command.Connection = conn;
						command.Parameters["@Xml"].Value = param;
						command.Parameters["@ExtendedProperties"].Value = string.Empty;
						System.Data.DataTable dt = new System.Data.DataTable();
						AdfDataAdapter da = new AdfDataAdapter(command);
						da.Fill( dt);
						if  (dt.Rows.Count > 0) {
							ID = Convert.ToInt32(dt.Rows[0]["ID"]);
						}
					}
				}		
			} catch (Exception) {
				bRet = false;
			}

			return bRet;

		}

		/// <summary>
		/// Runs adfCompanyUpdate with the XML and reads no result; any exception gives false.
		/// </summary>
		private bool UpdateCompanyEntry(string param)
		{
			bool bRet = true;
			
			try {
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					using (AdfCommand command = App.DataManager.GetCommand("adfCompanyUpdate"))
					{
						command.Connection = conn;
						command.Parameters["@Xml"].Value = param;
						command.Parameters["@ExtendedProperties"].Value = string.Empty;
						command.ExecuteNonQuery();
					}
				}		
			} catch (Exception) {
        		bRet = false;
			}

			return bRet;
		}
	}
}
