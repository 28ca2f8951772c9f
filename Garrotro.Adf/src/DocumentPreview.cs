/*
 * Turns a document's data item into HTML. GetXmlDataDocument fully opens the item through the
 * owning Document and serializes its DataSet to XML. Transform then runs that XML through an XSLT
 * stylesheet, which is resolved against the owner's document URI at construction and loaded on
 * first use.
 */
using System;
using System.Xml.Xsl;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.Adf.UI;
using System.Xml;
using System.IO;
using System.Data;

namespace Garrotro.Adf
{
	/// <summary>
	/// Provides conversion of a document to HTML file.
	/// </summary>
	public class DocumentPreview
	{
		private Document owner;
		private Uri xsltUri;
		/// <summary>
		/// Stays null until XslTransform is first read, then holds the compiled stylesheet for
		/// every later Transform call.
		/// </summary>
		private XslCompiledTransform xslt;

		public DocumentPreview(Document owner, string xsltFile)
		{
			this.owner = owner;
			this.xsltUri = Resolver.ResolveUri(owner.DocumentUri, xsltFile);
		}

        public XslCompiledTransform XslTransform
		{
			get
			{
				if (this.xslt == null)
				{
					XslCompiledTransform xslTransform = new XslCompiledTransform();
					xslTransform.Load(this.xsltUri.AbsoluteUri, null, Resolver.XmlResolver);
					// The field is set only after Load succeeds, so a failed load leaves it null
					// and the next read tries again.
					this.xslt = xslTransform;
				}

				return this.xslt;
			}
		}

	    /// <summary>
	    /// For each XPath, rewrites '&lt;' and '&gt;' in the node's text as the literal text
	    /// "&amp;#060;" and "&amp;#062;", so "a&lt;b" becomes "a&amp;#060;b". Paths that match
	    /// nothing are skipped.
	    /// </summary>
	    private string ReplaceEscapeCharsInXmlString(string xml, string[] nodes)
	    {
	        var xmlDocument = new XmlDocument();
	        xmlDocument.LoadXml(xml);
	        foreach (var node in nodes)
	        {
	            var documentNode = xmlDocument.SelectSingleNode(node);
	            if (documentNode != null)
	            {
	                documentNode.InnerText = documentNode.InnerText.Replace("<", "&#060;").Replace(">", "&#062;");
	            }
	        }
            
	        return xmlDocument.InnerXml;

	    }

		public XmlDocument GetXmlDataDocument(IDataItem dataItem)
		{
			var xmlDataDocument = new XmlDocument();

			// get fully loaded data item
			dataItem = this.owner.OpenDataItem(dataItem);

            // Only the pjm5IssueGet data set gets its Issue FileAs and Comments text rewritten;
            // every other data set is loaded as is.
            if (dataItem.DataSet.DataSetName != "pjm5IssueGet")
            {
                xmlDataDocument.LoadXml(dataItem.DataSet.GetXml());
                return xmlDataDocument;
            }
            var stream = new StringReader(ReplaceEscapeCharsInXmlString(dataItem.DataSet.GetXml(), new string[] { "/pjm5IssueGet/Issue/FileAs", "/pjm5IssueGet/Issue/Comments" }));
            // The rewritten XML is read into a fresh DataSet and serialized again before it is
            // loaded.
            var newData = new DataSet();
            newData.ReadXml(stream);

            xmlDataDocument.LoadXml(newData.GetXml());
            return xmlDataDocument;
		}
        
	    /// <summary>
		/// Applies XSLT transformation to given document.
		/// </summary>
		/// <param name="dataItem">given document to convert to HTML.</param>
		/// <returns></returns>
		public string Transform(IDataItem dataItem)
		{
			XslCompiledTransform transform = this.XslTransform;

			XsltArgumentList arguments = new XsltArgumentList();
            // The stylesheet must declare this namespace URI to call the extension object.
            arguments.AddExtensionObject("urn:seltatia-ru:adf-preview", new XsltExtension());
			XmlDocument xmlDataDocument = this.GetXmlDataDocument(dataItem);

			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();
			settings.ConformanceLevel = System.Xml.ConformanceLevel.Document;
			settings.Encoding = System.Text.Encoding.UTF8;
			settings.OmitXmlDeclaration = true;

			// Disposing the writer flushes all output into sb before ToString reads it.
			using (System.Xml.XmlWriter xmlWriter = System.Xml.XmlWriter.Create(sb, settings))
			{
				transform.Transform(xmlDataDocument, arguments, xmlWriter);
			}
			return sb.ToString();
		}
	}
}
