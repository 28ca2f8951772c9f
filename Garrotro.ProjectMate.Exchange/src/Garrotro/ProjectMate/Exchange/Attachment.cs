using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Security;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// An attachment to a message on the exchange server
	/// </summary>
	public class Attachment
	{
		private Message parent;
		private string href;
		private string status;
		private string displayName;
		private string extension;
		private string fileName;
		private int method;
		private string longFileName;
		private int renderingPosition;
		private string mime;
		private string contentLocation;
		private int flags;
		private string disposition;
		private int size;
		private int index;

		internal Attachment( Message parent, XmlNode root )
		{
			this.parent = parent;

			XmlNamespaceManager nm = new XmlNamespaceManager( root.OwnerDocument.NameTable );
			nm.AddNamespace( "dav", "DAV:" );
			
			// Both the href and the status must be present with a text child, or this throws a
			// NullReferenceException.
			XmlNode node = root.SelectSingleNode( "dav:href", nm );
			href = node.FirstChild.Value;

			node = root.SelectSingleNode( "dav:propstat/dav:status", nm );
			status = node.FirstChild.Value;

			node = root.SelectSingleNode( "dav:propstat/dav:prop", nm );
			// Every child under the prop element is offered to ParseNode; unrecognised properties
			// are ignored and keep their default values.
			foreach(XmlNode child in node.ChildNodes)
				ParseNode(child);
		}

		/// <summary>
		/// Returns the parent of this attachment (ie, the message whos attachment this is)
		/// </summary>
		public Message Parent
		{
			get { return parent; }
		}

		/// <summary>
		/// Returns the href for this attachment
		/// </summary>
		public string Href
		{
			get { return href; }
		}

		/// <summary>
		/// Returns the status of this attachment
		/// </summary>
		public string Status
		{
			get { return status; }
		}

		/// <summary>
		/// Returns the display name (in urn:schemas:contacts: namespace)
		/// </summary>
		public string DisplayName
		{
			get { return displayName; }
		}

		/// <summary>
		/// Returns the extension (in 3703:001F)
		/// </summary>
		public string Extension
		{
			get { return extension; }
		}

		/// <summary>
		/// Returns the filename (in 3704:001F)
		/// </summary>
		public string FileName
		{
			get { return fileName; }
		}

		/// <summary>
		/// Returns the long filename (in urn:schemas:httpmail: namespace)
		/// </summary>
		public string LongFileName
		{
			get { return longFileName; }
		}

		/// <summary>
		/// Returns the mime-type (in 370E:001F)
		/// </summary>
		public string Mime
		{
			get { return mime; }
		}

		/// <summary>
		/// Returns the size in bytes (in 0E20:0003)
		/// </summary>
		public int Size
		{
			get { return size; }
		}

		/// <summary>
		/// Returns the index (in 0E21:0003)
		/// </summary>
		public int Index
		{
			get { return index; }
		}

		/// <summary>
		/// Content Location (in 3713:001F)
		/// </summary>
		public string ContentLocation
		{
			get { return contentLocation; }
		}

		/// <summary>
		/// Content Disposition (in 3716:001F)
		/// </summary>
		public string Disposition
		{
			get { return disposition; }
		}

		/// <summary>
		/// Flags (in 3714:0003)
		/// </summary>
		public int Flags
		{
			get { return flags; }
		}

		/// <summary>
		/// Returns the attachment method (in 3705:0003)
		/// </summary>
		public int Method
		{
			get { return method; }
		}

		/// <summary>
		/// Retrieves a blob containing the data for this attachment
		/// </summary>
		public Blob GetData()
		{
			HttpWebRequest req = Parent.Server.CreateRequest(Href, "GET");
			req.ContentType = "text/xml";
			req.MediaType = "text/xml";

			// Throws WebException on a failing HTTP status; the response is handed to the blob,
			// which owns it from here on.
			HttpWebResponse resp = (HttpWebResponse)req.GetResponse();

			return new ExchangeBlob( this, resp );
		}

		private void ParseNode(XmlNode node)
		{
			switch( node.NamespaceURI )
			{
				case "http://schemas.microsoft.com/mapi/proptag/":
					// Property tag names are compared uppercased, so the hex digits match in
					// either case, e.g. "x3703001f" equals "X3703001F".
					switch( node.LocalName.ToUpper() )
					{
						case "X3703001F": // Extension
							extension = GetNodeText(node);
							break;
						case "X3704001F": // Filename
							// A filename element with no content leaves fileName null, whereas
							// other string properties become an empty string.
							if(node.FirstChild != null)
								fileName = GetNodeText(node);
							break;
						case "X37050003":
							// XmlConvert throws FormatException on empty or non-numeric text, so
							// an empty integer property fails the whole parse.
							method = System.Xml.XmlConvert.ToInt32( GetNodeText(node) );
							break;
						case "X370B0003":
							renderingPosition = System.Xml.XmlConvert.ToInt32( GetNodeText(node) );
							break;
						case "X370E001F":
							mime = GetNodeText(node);
							break;
						case "X3713001F":
							contentLocation = GetNodeText(node);
							break;
						case "X37140003":
							flags = System.Xml.XmlConvert.ToInt32( GetNodeText(node) );
							break;
						case "X3716001F":
							disposition = GetNodeText(node);
							break;
						case "X0E200003":
							size = System.Xml.XmlConvert.ToInt32( GetNodeText(node) );
							break;
						case "X0E210003":
							index = System.Xml.XmlConvert.ToInt32( GetNodeText(node) );
							break;
					}
					break;
				// These namespaces are matched by exact local name, unlike the case-insensitive
				// proptag names above.
				case "urn:schemas:httpmail:":
					switch( node.LocalName )
					{
						case "attachmentfilename":
							longFileName = GetNodeText(node);
							break;
					}
					break;
				case "urn:schemas:contacts:":
					switch( node.LocalName )
					{
						case "cn":
							displayName = GetNodeText(node);
							break;
					}
					break;
				case "DAV:":
					break;
			}
		}

		private static string GetNodeText(XmlNode node)
		{
			if(node == null)
				throw new ArgumentNullException("node");

			// Only the first child's value is returned, so text split across several child nodes
			// is cut short.
			if(node.FirstChild == null)
				return String.Empty;

			return node.FirstChild.Value;
		}

		/// <summary>
		/// Saves this attachment to the specified filename
		/// </summary>
		public void Save(string path)
		{
			Blob b = GetData();
			byte[] buffer = new byte[4096];
			int bytesRead = 0;
			Stream s = File.Create(path);
			// Copies in 4096-byte chunks until Read returns 0; a partial read writes only the
			// bytes actually received.
			while( (bytesRead = b.Read(buffer, 0, buffer.Length)) != 0 )
				s.Write(buffer, 0, bytesRead);
			// The file is closed before the blob; neither is closed if a read or write throws
			// partway through.
			s.Close();
			b.Close();
		}
	}
}
