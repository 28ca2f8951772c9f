/*
 * A presentation layout that renders an XML document to a string with an XSLT stylesheet. The
 * stylesheet location comes from the node's file attribute, relative to the node's base URI, and
 * the compiled transform is loaded on first use and reused by later calls.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Xsl;
using System.Text;

namespace Garrotro.Adf.UI.Layout
{
	public class XsltLayout: PresentationLayout
	{
		public XsltLayout(XmlNode node): base(node)
		{
			// The node must have a file attribute.
			baseURI = Resolver.ResolveUri(node.BaseURI, node.Attributes["file"].Value);
		}

		private Uri BaseURI
		{
			get
			{
				return baseURI;
			}
		}

		private XslCompiledTransform StyleSheet
		{
			get
			{
				if( styleSheet == null )
				{
					XslCompiledTransform compiledTransform = new XslCompiledTransform();
					using( XmlReader reader = XmlReader.Create(Resolver.GetStream(BaseURI)) )
					{
						compiledTransform.Load( reader );
						// Assigned only after Load succeeds, so a failed load is retried on the
						// next call.
						styleSheet = compiledTransform;
					}
				}

				return styleSheet;
			}
		}

		public string Transform(XmlDocument xmlDoc)
		{
			StringBuilder builder = new StringBuilder();
			
			using( XmlWriter writer = XmlWriter.Create(builder) )
			{
				XsltArgumentList argList = null;
				// No stylesheet parameters are passed.
				StyleSheet.Transform(xmlDoc, argList, writer);
				writer.Close();
			}
			
			return builder.ToString();
		}

		private Uri baseURI;
		private XslCompiledTransform styleSheet;
	}
}
