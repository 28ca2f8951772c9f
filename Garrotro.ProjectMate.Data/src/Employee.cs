/*
 * Holds one employee of an imported company and writes it to the database. Save puts the person's
 * fields, the parent company's ID and the base class's writer output into one XML string. It then
 * calls a create stored command for a new employee or an update command for an existing one.
 * EmployeeCollection sets the parent when the employee is added, and Save reads its ID, so an
 * employee must belong to a company before it is saved.
 */
using System.Xml;
using System;
using System.IO;
using Garrotro.Adf.Data;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import
{
	public class Employee : BusinessCard
	{
        [XmlObjectField("FirstName", XmlFieldNodeFlags.Required)]
        private string firstName;
        [XmlObjectField("MiddleName", XmlFieldNodeFlags.Optional)]
        private string middleName;
        [XmlObjectField("LastName", XmlFieldNodeFlags.Required)]
        private string lastName;
        [XmlObjectField("Title", XmlFieldNodeFlags.Optional)]
        private string title;
        [XmlObjectField("Suffix", XmlFieldNodeFlags.Optional)]
        private string suffix;
		[XmlObjectField("LegalCode", XmlFieldNodeFlags.Optional)]
		private string legalCode;
		[XmlObjectField("BirthDate", XmlFieldNodeFlags.Optional)]
		private string birthDate;

		/// <summary>
		/// Only EmployeeCollection assigns or clears this, through ParentInternal; everyone else
		/// can only read it.
		/// </summary>
		private Company parent = null;

		private void MakeCompilerHappy()
		{
            this.firstName = this.firstName;
			this.middleName = this.middleName;
			this.lastName = this.lastName;
			this.title = this.title;
			this.suffix = this.suffix;
			this.legalCode = this.legalCode;
			this.birthDate = this.birthDate;
		}
		
		public Employee(string fileas) : base(fileas)
		{
		}
		
		public Employee(XmlNode node) : base(node)
		{
		}
		
		public Company Parent
		{
			get { return parent; }
		}
		
		internal Company ParentInternal
		{
			set { parent = value; }
		}

		/// <summary>
		/// The date is kept as an XML date string and the getter parses it in local time, so a null
		/// or malformed string makes XmlConvert throw.
		/// </summary>
		public DateTime BirthDate
		{
			get { return XmlConvert.ToDateTime(birthDate, XmlDateTimeSerializationMode.Local); }
			set { birthDate = XmlConvert.ToString(value, XmlDateTimeSerializationMode.Local); }
		}

		public string FirstName
		{
			get { return firstName; }
			set { firstName = value; }
		}

		public string MiddleName
		{
			get { return middleName; }
			set { middleName = value; }
		}

		public string LastName
		{
			get { return lastName; }
			set { lastName = value; }
		}

		public string Title
		{
			get { return title; }
			set { title = value; }
		}

		public string Suffix
		{
			get { return suffix; }
			set { suffix = value; }
		}

        /// <summary>
        /// Puts the name line first, then the base class's text after a newline.
        /// </summary>
        public override string ToString()
        {
            string s = String.Format("Employee : {0} {1} {2}\n", FirstName, MiddleName, LastName);
            s += base.ToString();
            return s;
        }

		/// <summary>
		/// Unlike Company.Save, an existing employee (ID other than -1) is updated whenever bUpdate
		/// is true, with no Outlook flag. The method returns Created, Updated, NoAction or Failed.
		/// </summary>
		public override ImportResult Save(bool bUpdate, int flag)
		{
			StringWriter stringWriter = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(stringWriter);
			writer.Indentation = 2;
			writer.WriteStartElement("adfEmployeeGet");
			writer.WriteStartElement("Employee");
			writer.WriteElementString("FileAs", FileAs);
			writer.WriteElementString("FirstName", FirstName);
			writer.WriteElementString("Flag", flag.ToString());
			// ID -1 marks an employee not yet stored, so no ID element is sent for it.
			if (ID != -1) {
				writer.WriteElementString("ID", ID.ToString());
			}
			if (ExternalID != null && ExternalID.Length > 0) {
				writer.WriteElementString("ExternalID", ExternalID);
			}
			if (middleName != null && MiddleName.Length > 0) {
				writer.WriteElementString("MiddleName", MiddleName);
			}
			writer.WriteElementString("LastName", LastName);
			if (title != null && title.Length > 0) {
				writer.WriteElementString("Title", title);
			}
			if (suffix != null && suffix.Length > 0) {
				writer.WriteElementString("Suffix", suffix);
			}
			if (legalCode != null && legalCode.Length > 0) {
				writer.WriteElementString("LegalCode", legalCode);
			}
			if (birthDate != null && birthDate.Length > 0) {
				// The stored string is parsed and written out again, so the value sent is in
				// XmlConvert's local-time form even if the source used another valid form. A
				// string that cannot be parsed throws here, before any database call.
				writer.WriteElementString("BirthDate", XmlConvert.ToString(BirthDate, XmlDateTimeSerializationMode.Local));
			}
			// Parent must already be set at this point. When Company.Save calls this after
			// creating its own row, Parent.ID holds the new company ID.
			writer.WriteElementString("CompanyID", string.Format("{0}", Parent.ID));
			if (Comments != null && Comments.Length > 0) {
				writer.WriteElementString("Comments", Comments);
			}
			writer.WriteEndElement(); // Employee
			
			WriteToXml(writer);
			
			writer.WriteEndElement(); // adfEmployeeGet
			writer.Flush();
            stringWriter.Flush();
            
			ImportResult ret = ImportResult.NoAction;
			
			// A new employee is created no matter what bUpdate is.
			if (ID == -1) {
				if (!CreateEmployeeEntry(stringWriter.ToString())) {
					return ImportResult.Failed;
				}
				ret = ImportResult.Created;
			}
			else if (bUpdate) {
				if (!UpdateEmployeeEntry(stringWriter.ToString())) {
					return ImportResult.Failed;
				}
				ret = ImportResult.Updated;
			}
			
			return ret;
		}



		/// <summary>
		/// Runs adfEmployeeCreate and stores the ID column of the first returned row. With no rows,
		/// ID stays -1 but true is still returned; any exception gives false.
		/// </summary>
		private bool CreateEmployeeEntry(string param)
		{
			bool bRet = true;
			
			try {
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					using (AdfCommand command = App.DataManager.GetCommand("adfEmployeeCreate"))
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
		/// Runs adfEmployeeUpdate without reading any result; any exception gives false.
		/// </summary>
		private bool UpdateEmployeeEntry(string param)
		{
			bool bRet = true;
			
			try {
				using (AdfConnection conn = App.Session.CreateConnection())
				{
					conn.Open();
					using (AdfCommand command = App.DataManager.GetCommand("adfEmployeeUpdate"))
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
