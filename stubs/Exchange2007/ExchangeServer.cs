// Stand-in for Microsoft Exchange Server 2007 Web Services (the SOAP service EWS/Exchange.asmx), for one mailbox:
// answers FindItem, GetItem, GetAttachment, UpdateItem, CreateItem, MoveItem, FindFolder and CreateFolder from a
// folder on disk. Each mail folder is a directory (inbox, sentitems, inbox/Bad Mail...) and each item a .xml file
// holding its t:Message element; an item's id is its path in the store, an attachment's the item's id, '#' and its
// place. Mail sent through CreateItem is filed in SavedItemFolderId, else in sentitems. No sign-in is asked for.
// Usage: Exchange2007 [port (8031)] [store folder (mailbox)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace Exchange2007
{
	public static class ExchangeServer
	{
		static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/";
		static readonly XNamespace M = "http://schemas.microsoft.com/exchange/services/2006/messages";
		static readonly XNamespace T = "http://schemas.microsoft.com/exchange/services/2006/types";

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8031;
			string store = Path.GetFullPath(args.Length > 1 ? args[1] : "mailbox");
			Start(port, store);
			Console.WriteLine("Exchange 2007 stand-in on http://127.0.0.1:{0}/EWS/Exchange.asmx, mailbox {1}", port, store);
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port, string store)
		{
			Directory.CreateDirectory(Path.Combine(store, "inbox"));
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (Exception) { return; }
					Answer(context, store);
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Answer(HttpListenerContext context, string store)
		{
			XElement body;
			try
			{
				XElement request = XDocument.Load(context.Request.InputStream).Root.Element(S + "Body").Elements().First();
				string operation = request.Name.LocalName;
				body = new XElement(M + (operation + "Response"), new XElement(M + "ResponseMessages",
					Run(store, operation, request).Select(x => new XElement(M + (operation + "ResponseMessage"),
						new XAttribute("ResponseClass", "Success"), new XElement(M + "ResponseCode", "NoError"), x))));
			}
			catch (Exception ex)
			{
				context.Response.StatusCode = 500;
				body = new XElement(S + "Fault", new XElement("faultcode", "s:Client"), new XElement("faultstring", ex.Message));
			}
			context.Response.ContentType = "text/xml; charset=utf-8";
			using (XmlWriter writer = XmlWriter.Create(context.Response.OutputStream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
				new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XElement(S + "Body", body)).Save(writer);
			context.Response.Close();
		}

		// The contents of one response message for each item, attachment or folder of the request.
		static IEnumerable<XElement> Run(string store, string operation, XElement request)
		{
			switch (operation)
			{
				case "FindItem":
					string folder = Path.Combine(store, Id(request.Element(M + "ParentFolderIds").Elements().First()));
					return new[] { new XElement(M + "RootFolder", new XElement(T + "Items",
						Directory.GetFiles(folder, "*.xml").OrderBy(f => f).Select(f => Item(store, Relative(store, f), false)))) };
				case "GetItem":
					return Ids(request, "ItemIds").Select(id => new XElement(M + "Items", Item(store, id, false)));
				case "GetAttachment":
					return Ids(request, "AttachmentIds").Select(id => new XElement(M + "Attachments",
						Item(store, id.Substring(0, id.LastIndexOf('#')), true).Element(T + "Attachments").Elements()
							.ElementAt(int.Parse(id.Substring(id.LastIndexOf('#') + 1)))));
				case "UpdateItem":
					return request.Element(M + "ItemChanges").Elements(T + "ItemChange").Select(change =>
					{
						string id = Id(change.Element(T + "ItemId"));
						XElement item = XElement.Load(Path.Combine(store, id));
						foreach (XElement field in change.Descendants(T + "SetItemField").Elements(T + "Message").Elements())
						{
							item.Elements(field.Name).Remove();
							item.Add(field);
						}
						item.Save(Path.Combine(store, id));
						return ItemId(id);
					}).ToList();
				case "CreateItem":
					XElement saveIn = request.Element(M + "SavedItemFolderId");
					string to = saveIn == null ? "sentitems" : Id(saveIn.Elements().First());
					Directory.CreateDirectory(Path.Combine(store, to));
					return request.Element(M + "Items").Elements().Select(item =>
					{
						string id = to + "/" + Guid.NewGuid().ToString("N") + ".xml";
						item.Save(Path.Combine(store, id));
						return ItemId(id);
					}).ToList();
				case "MoveItem":
					string target = Id(request.Element(M + "ToFolderId").Elements().First());
					return Ids(request, "ItemIds").Select(id =>
					{
						string moved = target + "/" + Path.GetFileName(id);
						File.Move(Path.Combine(store, id), Path.Combine(store, moved));
						return ItemId(moved);
					}).ToList();
				case "FindFolder":
					string parent = Id(request.Element(M + "ParentFolderIds").Elements().First());
					return new[] { new XElement(M + "RootFolder", new XElement(T + "Folders",
						Directory.GetDirectories(Path.Combine(store, parent)).Select(d => Folder(parent + "/" + Path.GetFileName(d))))) };
				case "CreateFolder":
					string under = Id(request.Element(M + "ParentFolderId").Elements().First());
					return request.Element(M + "Folders").Elements().Select(f =>
					{
						string id = under + "/" + (string)f.Element(T + "DisplayName");
						Directory.CreateDirectory(Path.Combine(store, id));
						return new XElement(M + "Folders", Folder(id));
					}).ToList();
			}
			throw new NotSupportedException(operation + " is not an operation of this Exchange 2007 stand-in.");
		}

		// A stored item with its id (and Normal importance unless it has one); attachments with their ids, and without
		// their content unless asked for.
		static XElement Item(string store, string id, bool content)
		{
			XElement item = XElement.Load(Path.Combine(store, id));
			item.Elements(T + "ItemId").Remove();
			item.AddFirst(new XElement(T + "ItemId", new XAttribute("Id", id)));
			if (item.Element(T + "Importance") == null)
				item.Add(new XElement(T + "Importance", "Normal"));
			XElement attachments = item.Element(T + "Attachments");
			if (attachments != null)
				attachments.ReplaceNodes(attachments.Elements().Select((a, n) => new XElement(a.Name,
					new XElement(T + "AttachmentId", new XAttribute("Id", id + "#" + n)),
					content ? a.Elements() : a.Elements(T + "Name"))));
			return item;
		}

		static XElement ItemId(string id)
		{
			return new XElement(M + "Items", new XElement(T + "Message", new XElement(T + "ItemId", new XAttribute("Id", id))));
		}

		static XElement Folder(string id)
		{
			return new XElement(T + "Folder", new XElement(T + "FolderId", new XAttribute("Id", id)),
				new XElement(T + "DisplayName", Path.GetFileName(id)));
		}

		static IEnumerable<string> Ids(XElement request, string list)
		{
			return request.Element(M + list).Elements().Select(Id).ToList();
		}

		static string Id(XElement element)
		{
			return (string)element.Attribute("Id");
		}

		static string Relative(string store, string path)
		{
			return path.Substring(store.Length + 1).Replace('\\', '/');
		}
	}
}
