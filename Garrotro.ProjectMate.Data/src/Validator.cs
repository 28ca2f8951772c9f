/*
 * Finds the first payment schema under the application's Import/Payment location that an input XML
 * stream satisfies, then transforms the stream with the stylesheet that shares that schema's base
 * name. Schemas come from a catalog.xml listing when the location is served over HTTP or HTTPS,
 * and from every .xsd file in the folder otherwise. The same stream is read several times, so it
 * must be seekable. The validation handler passes each schema's result back to the loop through
 * _validate.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Xsl;

using Garrotro.Adf;

namespace Garrotro.ProjectMate.Data.Import
{
    class Validator
    {
        /// <summary>
        /// The validation handler clears this flag. It is reset before each schema so that one
        /// schema's failure does not carry over to the next.
        /// </summary>
        bool _validate = true;

        public Validator()
        {
        }

        public bool Validate(Stream input, XmlWriter writter)
        {
            // Get schemes
            Uri schemePath = Resolver.ResolveUri(App.BaseUri, "Import" + Path.DirectorySeparatorChar + "Payment");
            string[] schemeFiles = new string[0];
            string path = schemePath.LocalPath;
            if (schemePath.Scheme == Uri.UriSchemeHttps || schemePath.Scheme == Uri.UriSchemeHttp)
            {
                int nCounter = 0;
                Uri catalogLink = new Uri(schemePath.ToString() + Path.DirectorySeparatorChar + "catalog.xml");
                XmlDocument document = Resolver.GetXmlDocument(catalogLink);
                if (document != null)
                {
                    XmlNode node = document.DocumentElement;
                    if (node != null)
                    {
                        // Each paymentschema element's file attribute becomes a path under the
                        // schema location. A missing or rootless catalog leaves the list empty, so
                        // Validate returns false.
                        XmlNodeList schemaNodeList = node.SelectNodes(".//paymentschema");
                        schemeFiles = new string[schemaNodeList.Count];
                        foreach(XmlNode schemaElement in schemaNodeList)
                        {
                            XmlAttribute attr = schemaElement.Attributes["file"];
                            schemeFiles[nCounter] = schemePath.ToString() + Path.DirectorySeparatorChar + attr.Value;
                            ++nCounter;
                        }
                    }
                }
            }
            else
                schemeFiles = Directory.GetFiles(new Uri(path).LocalPath, "*.xsd");

            foreach (string schemeFile in schemeFiles)
            {
                // Each pass rewinds the stream. The reader created below does not close its input,
                // so the stream can be read again for the next schema or for the transform.
                input.Position = 0;
                _validate = true;
                using (Stream scheme = CreateFileStream(new Uri(schemeFile)))
                {
                    using (XmlTextReader xsd = new XmlTextReader(scheme))
                    {
                        XmlReaderSettings settings = new XmlReaderSettings();
                        settings.Schemas.Add(string.Empty, xsd);
                        settings.ValidationType = ValidationType.Schema;
                        // With no flags set, warnings are not reported, so only validation errors
                        // clear _validate.
                        settings.ValidationFlags = XmlSchemaValidationFlags.None;
                        settings.ValidationEventHandler += new ValidationEventHandler(Settings_ValidationEventHandler);
                        using (XmlReader validated = XmlReader.Create(input, settings))
                            while (validated.Read())
                                ;
                    }
                }
                if (_validate)
                {
                    input.Position = 0;
                    using (XmlReader xml = XmlReader.Create(input))
                    {
                        // The stylesheet is found by name, so schema A.xsd pairs with A.xslt in
                        // the same location. The first schema that passes wins, and later ones are
                        // not tried.
                        GetTransformedFile(xml, writter, schemePath.ToString() + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(schemeFile).TrimEnd() + ".xslt");
                        return true;
                    }
                }
            }

            return false;
        }

        private void GetTransformedFile(XmlReader input, XmlWriter output, string transformation)
        {
            XslCompiledTransform transform = new XslCompiledTransform();
            XsltArgumentList arguments = new XsltArgumentList();
            // Stylesheets reach PaymentXsltExtension.FormatDate through this namespace.
            arguments.AddExtensionObject("urn:projectmate-ru:pjm-payment", new PaymentXsltExtension());
            using (XmlReader xmlReader = XmlReader.Create(CreateFileStream(new Uri(transformation)), new XmlReaderSettings { CloseInput = true }))
            {
                transform.Load(xmlReader);
                transform.Transform(input, arguments, output);
            }
        }

        private void Settings_ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            _validate = false;
        }

        private Stream CreateFileStream(Uri path)
        {
            if (path.Scheme == System.Uri.UriSchemeHttps || path.Scheme == Uri.UriSchemeHttp)
                return Resolver.GetStream(path);
            else
                return File.Open(path.LocalPath, FileMode.Open, FileAccess.Read);
        }
    }
}
