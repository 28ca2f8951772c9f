/*
 * Turns one imported contract record, read from XML fields, into a project row in the database.
 * Save looks up the supplier company ID by legal code and fails when none matches. It then builds
 * a pjm5ProjectGet/Project XML document from the fields and, only for a record whose ID is still
 * -1, passes that XML to CreateContract. CreateContract runs pjm5ProjectCreate and stores the
 * returned ID on the entity, so a later Save of the same object takes the Updated branch.
 */
using System;
using System.Data;
using System.IO;
using System.Xml;

using Garrotro.Adf;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.Data.Import
{
	/// <summary>
	/// Field values arrive as strings through the XmlObjectField bindings; the two dates stay in
	/// XML text form and are parsed only when the Date and EndDate properties are read.
	/// </summary>
	public class Contract : ImportEntity
	{
		[XmlObjectField("FileAs", XmlFieldNodeFlags.Required)]
		private string fileAs;
		[XmlObjectField("Date", XmlFieldNodeFlags.Required)]
		private string date;
		[XmlObjectField("EndDate", XmlFieldNodeFlags.Optional)]
		private string endDate;
		[XmlObjectField("Number", XmlFieldNodeFlags.Required)]
		private string number;
		[XmlObjectField("SupplierCompanyLegalCode", XmlFieldNodeFlags.Required)]
		private string supplier;
		[XmlObjectField("CustomerCompanyLegalCode", XmlFieldNodeFlags.Optional)]
		private string customer;
		[XmlObjectField("Currency", XmlFieldNodeFlags.Required)]
		private string currency;
		[XmlObjectField("ApplyVAT", "false")]
		private string applyVAT;
		[XmlObjectField("InvoiceExpirationPeriod", "5")]
		private string invoicePeriod;
		private void MakeCompilerHappy()
		{
			fileAs = fileAs;
			date = date;
			endDate = endDate;
			number = number;
			supplier = supplier;
			customer = customer;
			currency = currency;
			applyVAT = applyVAT;
			invoicePeriod = invoicePeriod;
		}
		public Contract(XmlNode node) : base(node)
		{}
		public string FileAs
		{
			get { return this.fileAs; }
			set { this.fileAs = value; }
		}
		/// <summary>
		/// Reading parses the stored text with XmlConvert in local mode, so a missing or malformed
		/// Date string makes the getter throw; the setter writes the same local-mode format back.
		/// </summary>
		public DateTime Date
		{
			get {
				return XmlConvert.ToDateTime(this.date, XmlDateTimeSerializationMode.Local);
			}
			set 
			{
				this.date = XmlConvert.ToString(value, XmlDateTimeSerializationMode.Local);
			}
		}
		/// <summary>
		/// Same conversion as Date; Save reads this property only when the optional EndDate text is
		/// non-null.
		/// </summary>
		public DateTime EndDate
		{
			get 
			{
				return XmlConvert.ToDateTime(this.endDate, XmlDateTimeSerializationMode.Local);
			}
			set 
			{
				this.endDate = XmlConvert.ToString(value, XmlDateTimeSerializationMode.Local);
			}
		}
		#region Overrides for ImportEntity

		public override void WriteToXml(XmlTextWriter writer)
		{}
		/// <summary>
		/// The flag argument is written into the XML as the Flag element; each date, number and
		/// subject value is emitted under two element names.
		/// </summary>
		public override ImportResult Save(bool bUpdate, int flag)
		{
			// Get Supplier ID and return failure if it does not exists in DB
			object supplierID = App.ComboDataSources.LookUp(
					"Company",
					"ID",
					string.Format("[LegalCode]={0}", QuoteFilterValue(this.supplier)));
			// DBNull.Value from the lookup means no company has that legal code, and the contract
			// is then not written at all.
			if (supplierID == DBNull.Value)
				return ImportResult.Failed;

			StringWriter sw = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);
			writer.Indentation = 2;

			writer.WriteStartElement("pjm5ProjectGet");
			writer.WriteStartElement("Project");

			{
				writer.WriteElementString("Flag", flag.ToString());

				writer.WriteElementString("FileAs", this.FileAs);
				writer.WriteElementString("ContractSubject", this.FileAs);
				// ID -1 marks a record not yet in the database, so the ID element is left out and
				// the XML describes a new project.
				if (this.ID != -1)
					writer.WriteElementString("ID", this.ID.ToString());
				writer.WriteElementString("PriorityID", "500");
				writer.WriteElementString("ProjectTypeID", "1");
				
				writer.WriteElementString("Date", XmlConvert.ToString(this.Date, XmlDateTimeSerializationMode.Local));
				writer.WriteElementString("ContractDate", XmlConvert.ToString(this.Date, XmlDateTimeSerializationMode.Local));
				if (this.endDate != null)
				{
					writer.WriteElementString("EndDate", XmlConvert.ToString(this.EndDate, XmlDateTimeSerializationMode.Local));
					writer.WriteElementString("ContractEndDate", XmlConvert.ToString(this.EndDate, XmlDateTimeSerializationMode.Local));
				}
				writer.WriteElementString("Number", this.number);
				writer.WriteElementString("ContractNumber", this.number);
				writer.WriteElementString("CurrencyCode", this.currency);
				writer.WriteElementString("SupplierCompanyID", supplierID.ToString());
				// The customer is optional: if its legal code is absent or matches no company,
				// CustomerCompanyID is omitted and the import goes on.
				if (this.customer != null)
				{
					object customerID = App.ComboDataSources.LookUp(
						"Company",
						"ID",
						string.Format("[LegalCode]={0}", QuoteFilterValue(this.customer)));
					if (customerID != DBNull.Value)
						writer.WriteElementString("CustomerCompanyID", customerID.ToString());
				}

				writer.WriteElementString("ApplyVAT", this.applyVAT);
				writer.WriteElementString("InvoiceExpirationPeriod", this.invoicePeriod);
			}

			writer.WriteEndElement();
			writer.WriteEndElement();

			writer.Flush();
			sw.Flush();

			// Only a new record reaches the database; for an existing ID the XML is built but
			// Updated is returned without running a command.
			if (this.ID == -1)
			{
				CreateContract(sw.ToString());
				return ImportResult.Created;
			}
			return ImportResult.Updated;
		}
		#endregion

		/// <summary>
		/// Builds a quoted literal for the LookUp filter: embedded single quotes are doubled and
		/// null becomes empty, so O'Neil gives 'O''Neil' and null gives ''.
		/// </summary>
		private static string QuoteFilterValue(string value)
		{
			return "'" + (value ?? string.Empty).Replace("'", "''") + "'";
		}

		private void CreateContract(string param)
		{
			using( AdfConnection conn = App.Session.CreateConnection() )
			{
				conn.Open();
				// Get data
				using( AdfCommand cmd = App.DataManager.GetCommand("pjm5ProjectCreate") )
				{
					cmd.Connection = conn;
					cmd.Parameters["@Xml"].Value = param;

					DataTable dt = new DataTable();
					AdfDataAdapter da = new AdfDataAdapter(cmd);
					da.Fill(dt);
					if (dt.Rows.Count > 0)
						this.ID = Convert.ToInt32(dt.Rows[0]["ID"]);
				}
			}
		}
	}
}
