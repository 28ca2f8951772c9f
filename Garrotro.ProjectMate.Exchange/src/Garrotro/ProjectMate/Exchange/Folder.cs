/*
 * Represents one folder on an Exchange server reached over WebDAV, addressed by a path relative to
 * the server's Href. Constructing a folder issues a GET, which throws if the request fails, while
 * the static Exists turns any failure into false. Create issues MKCOL and then reopens the new
 * path. GetMessages and GetMeetingRequests run a SQL-style SEARCH over the folder's direct
 * contents and parse the response stream into collections.
 */
using System.Collections.Generic;
using System.IO;
using System.Web;
using System.Net;
using System.Xml;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// Folder.
	/// </summary>
	public class Folder
	{
		private Server server;
		private string path;

		/// <summary>
		/// Construction always performs a GET through Validate, so opening or creating a folder
		/// that cannot be fetched throws instead of returning an object.
		/// </summary>
		internal Folder(Server server,string path)
		{
			this.server=server;
			this.path=path;
			Validate();
		}

		/// <summary>
		/// Checks whether specified folder exists
		/// </summary>
		private void Validate()
		{
			// HttpWebRequest.GetResponse throws WebException for error status codes, which is how
			// a missing folder surfaces. The response is closed at once because only the status
			// matters.
			HttpWebRequest request = Server.CreateRequest(Href,"GET");
			HttpWebResponse response=(HttpWebResponse)request.GetResponse();
			response.Close();
		}

		/// <summary>
		/// Any exception yields false, so network or authentication failures also read as the
		/// folder not existing.
		/// </summary>
		public static bool Exists(Server server,string path)
		{
			try
			{
				string uri=string.Format("{0}/{1}",server.Href,path);
				HttpWebRequest request = server.CreateRequest(uri,"GET");
				HttpWebResponse response=(HttpWebResponse)request.GetResponse();
				response.Close();
				return true;
			}
			catch {return false;}
		}

		public bool Exists(string subfolder)
		{
			return Exists(Server,Path+"/"+subfolder);
		}
		
		public string Path
		{ get { return path;} }
		
		public Server Server
		{ get { return server; } }
		
		public string Href
		{ get { return string.Format("{0}/{1}",Server.Href,Path); } }
		
		/// <summary>
		/// Appends the subfolder to Path with a slash and validates the result through the
		/// constructor. For example, Path "Inbox" and subfolder "Bad" give "Inbox/Bad".
		/// </summary>
		public Folder Open(string subfolder)
		{
			return new Folder(Server,string.Format("{0}/{1}",Path,subfolder));
		}
		
		public Folder Create(string subfolder)
		{
			string uri=string.Format("{0}/{1}",Href,subfolder);
			// MKCOL is the WebDAV method for creating a collection. The response is closed unread,
			// and Open then confirms the new folder with a GET.
			HttpWebRequest request=Server.CreateRequest(uri,"MKCOL");
			request.ContentType="text/xml";
			HttpWebResponse response=(HttpWebResponse)request.GetResponse();
			response.Close();
			return Open(subfolder);
		}
		
		public MeetingRequestCollection GetMeetingRequests(MessageFilter filter,int from,int to)
		{
			// "Shallow traversal" limits the search to items directly in this folder, excluding
			// subfolders.
			string query=
				"select " + 
				"   \"DAV:href\", \"DAV:uid\", \"urn:schemas:calendar:dtstart\", \"urn:schemas:calendar:duration\", \"DAV:content-class\", " + 
				"   \"urn:schemas:httpmail:datereceived\", \"DAV:getcontentlength\", \"urn:schemas:httpmail:from\", \"urn:schemas:httpmail:to\", " + 
				"   \"urn:schemas:httpmail:subject\", \"urn:schemas:httpmail:normalizedsubject\", \"urn:schemas:httpmail:textdescription\", " + 
				"   \"urn:schemas:mailheader:importance\", \"urn:schemas:mailheader:from\", \"urn:schemas:mailheader:to\", \"urn:schemas:mailheader:x-message-flag\", " +
				"   \"urn:schemas:httpmail:hasattachment\", \"urn:schemas:httpmail:read\", \"urn:schemas:httpmail:reply-by\" "+
				"from " + 
				"   scope ('shallow traversal of \"" + Href + "\"') ";
			// A null or empty filter adds no WHERE clause; results always come newest first by
			// received date.
			if(filter!=null && filter.Count>0)
			{
				query+=" WHERE " + filter.ToString();
			}
			query+=" ORDER BY \"urn:schemas:httpmail:datereceived\" DESC";

			string body="<?xml version=\"1.0\"?>" + 
				"<D:searchrequest xmlns:D = \"DAV:\" >" +
				"<D:sql>" + query + "</D:sql>" +
				"</D:searchrequest>";

			XmlDocument xml = new XmlDocument();
			xml.LoadXml(body);

			HttpWebRequest request = Server.CreateRequest(Href,"SEARCH",xml);
			// Sends a Range header "rows=from-to" that is inclusive on both ends, so 0 and 9
			// request the first ten rows.
			request.AddRange("rows",from,to);
			HttpWebResponse response=(HttpWebResponse)request.GetResponse();
			Stream stream=response.GetResponseStream();
			MeetingRequestCollection result = new MeetingRequestCollection(this,stream);
			stream.Close();
			response.Close();
			return result;
		}

		public MessageCollection GetMessages(MessageFilter filter,int from,int to)
		{
			// Uses the same query as GetMeetingRequests plus the httpmail and mailheader cc
			// properties, and parses the result into a MessageCollection.
			string query=
				"select " + 
				"   \"DAV:href\", \"DAV:uid\", \"urn:schemas:calendar:dtstart\", \"urn:schemas:calendar:duration\", \"DAV:content-class\", " + 
				"   \"urn:schemas:httpmail:datereceived\", \"DAV:getcontentlength\", \"urn:schemas:httpmail:from\", \"urn:schemas:httpmail:to\", \"urn:schemas:httpmail:cc\", " + 
				"   \"urn:schemas:httpmail:subject\", \"urn:schemas:httpmail:normalizedsubject\", \"urn:schemas:httpmail:textdescription\", " + 
				"   \"urn:schemas:mailheader:importance\", \"urn:schemas:mailheader:from\", \"urn:schemas:mailheader:to\", \"urn:schemas:mailheader:cc\", \"urn:schemas:mailheader:x-message-flag\", " +
				"   \"urn:schemas:httpmail:hasattachment\", \"urn:schemas:httpmail:read\", \"urn:schemas:httpmail:reply-by\" "+
				"from " + 
				"   scope ('shallow traversal of \"" + Href + "\"') ";
			if(filter!=null && filter.Count>0)
			{
				query+=" WHERE " + filter.ToString();
			}
			query+=" ORDER BY \"urn:schemas:httpmail:datereceived\" DESC";

			string body="<?xml version=\"1.0\"?>" + 
				"<D:searchrequest xmlns:D = \"DAV:\" >" +
				"<D:sql>" + query + "</D:sql>" +
				"</D:searchrequest>";

			XmlDocument xml = new XmlDocument();
			xml.LoadXml(body);

			HttpWebRequest request = Server.CreateRequest(Href,"SEARCH",xml);
			request.AddRange("rows",from,to);
			HttpWebResponse response=(HttpWebResponse)request.GetResponse();
			Stream stream=response.GetResponseStream();
			MessageCollection result = new MessageCollection(this,stream);
			stream.Close();
			response.Close();
			return result;
		}
	}
}
