/*
 * Loads an XML contacts file, checks it against a schema embedded as a resource, and turns each
 * /Companies/Company node into a Company. DoImport then saves the companies one by one and reports
 * progress through the observers event after each one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Reflection;
using Garrotro.ProjectMate.Data.Properties;

namespace Garrotro.ProjectMate.Data.Import
{
	public class ImportContactService
	{
		const string schemeResourceName = "Garrotro.ProjectMate.Data.Import.Contacts.ImportContact.xsd";

		private ProgressImportEventHandler progress;
		public event ProgressImportEventHandler observers
		{
			add
			{
				progress = (ProgressImportEventHandler)Delegate.Combine(progress, value);
			}
			remove
			{
				progress = (ProgressImportEventHandler)Delegate.Remove(progress, value);
			}
		}

		private ArrayList companies = new ArrayList();

		public ImportContactService()
		{

		}

		public void Parse(string file)
		{
			string[] rr = Assembly.GetExecutingAssembly().GetManifestResourceNames();

			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(schemeResourceName);
			XmlTextReader schemaReader = new XmlTextReader(stream);
			XmlTextReader reader = new XmlTextReader(file);
			reader.XmlResolver = null;
			Parse(reader, schemaReader);
		}

		/// <summary>
		/// The validation handler throws, so the first schema error or warning stops Load and no
		/// companies are added from the file.
		/// </summary>
		private void Parse(XmlReader reader, XmlReader schema)
		{
			XmlReaderSettings settings = new XmlReaderSettings();
            settings.Schemas.Add(string.Empty, schema);
			settings.ValidationType = ValidationType.Schema;
			settings.ValidationEventHandler += new ValidationEventHandler(validReader_ValidationEventHandler);

			XmlDocument doc = new XmlDocument();
			using(XmlReader validReader = XmlReader.Create(reader, settings))
			{
				doc.Load(validReader);
			}

			foreach(XmlNode node in doc.SelectNodes("/Companies/Company"))
			{
				// A node that fails to become a Company is skipped without notice, so Count can be
				// lower than the number of nodes.
				try {
					companies.Add(new Company(node));
				} catch( Exception ) {
				}
			}
		}

		private void validReader_ValidationEventHandler(object sender, ValidationEventArgs e)
		{
			throw new ApplicationException(Resources.ImportValidationError);
		}


		public int Count
		{
			get { return companies.Count; }
		}

		/// <summary>
		/// Passes false for bUpdate, so companies and employees that already have an ID are left
		/// unchanged. Progress receives the running count, 1 after the first company, and the
		/// result of each Save is ignored.
		/// </summary>
		public void DoImport(int flag)
		{
			int counter = 0;
			foreach(Company c in companies)
			{
				c.Save(false, flag);
				counter++;
				if (progress != null) {
					progress(this, new ProgressImportEventArgs(counter));
				}
			}
		}
	}
}
