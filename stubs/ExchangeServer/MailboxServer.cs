// Stand-in for Microsoft Exchange Server as the EWS managed API stand-in (stubs/ExchangeWebServices) calls it, on
// http://127.0.0.1:port/ (any path). Each mailbox is a folder of the store named by its SMTP address, each mail folder a
// subfolder (calendar, inbox, deleteditems), each item an .xml file named by its id. The server sets Id,
// DateTimeCreated and LastModifiedTime (local time, whole seconds). Every change is a line of the mailbox's journal
// ("folder<TAB>Create|Update|Delete<TAB>id"); a sync state is the number of journal lines already seen. Delete moves
// the item to deleteditems; Send files a copy in the inbox of each recipient. No sign-in is asked for.
// Usage: ExchangeServer [port (8014)] [store folder (exchange)]
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;

namespace ExchangeServerStandIn
{
	public static class MailboxServer
	{
		static readonly object sync = new object();

		public static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8014;
			string store = Path.GetFullPath(args.Length > 1 ? args[1] : "exchange");
			Start(port, store);
			Console.WriteLine("Exchange stand-in on http://127.0.0.1:{0}/EWS/Exchange.asmx, mailboxes in {1}", port, store);
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port, string store)
		{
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
			string answer;
			try
			{
				XElement request = XElement.Load(context.Request.InputStream);
				lock (sync)
					answer = Run(Path.Combine(store, ((string)request.Attribute("Mailbox")).ToLowerInvariant()), request).ToString();
			}
			catch (Exception ex)
			{
				context.Response.StatusCode = 500;
				answer = ex.Message;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(answer);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		static XElement Run(string mailbox, XElement request)
		{
			string id = (string)request.Attribute("Id");
			string folder = ((string)request.Attribute("Folder") ?? "").ToLowerInvariant();
			XElement item = request.Element("Item");
			switch ((string)request.Attribute("Operation"))
			{
				case "Get":
					return new XElement("Response", XElement.Load(Find(mailbox, id)));
				case "Find":
					string property = (string)request.Attribute("Property"), value = (string)request.Attribute("Value");
					XElement[] items = Items(mailbox, folder).Where(i => property == null || (string)i.Element(property) == value).ToArray();
					int offset = (int)request.Attribute("Offset"), size = (int)request.Attribute("PageSize");
					return new XElement("Response", new XAttribute("MoreAvailable", offset + size < items.Length), items.Skip(offset).Take(size));
				case "Save":
					return new XElement("Response", new XAttribute("Id", Save(mailbox, folder, item)));
				case "Update":
					string path = Find(mailbox, id);
					XElement stored = XElement.Load(path);
					foreach (XElement field in item.Elements())
					{
						stored.Elements(field.Name).Remove();
						stored.Add(field);
					}
					stored.SetElementValue("LastModifiedTime", Now());
					stored.Save(path);
					Journal(mailbox, Path.GetFileName(Path.GetDirectoryName(path)), "Update", id);
					return new XElement("Response");
				case "Delete":
					string from = Find(mailbox, id);
					Directory.CreateDirectory(Path.Combine(mailbox, "deleteditems"));
					File.Move(from, Path.Combine(mailbox, "deleteditems", Path.GetFileName(from)));
					Journal(mailbox, Path.GetFileName(Path.GetDirectoryName(from)), "Delete", id);
					return new XElement("Response");
				case "Send":
					foreach (string recipient in item.Element("ToRecipients").Elements().Select(e => e.Value))
						Save(Path.Combine(Path.GetDirectoryName(mailbox), recipient.ToLowerInvariant()), "inbox", new XElement(item));
					return new XElement("Response");
				case "Sync":
					string[] journal = File.Exists(Path.Combine(mailbox, "journal")) ? File.ReadAllLines(Path.Combine(mailbox, "journal")) : new string[0];
					int state = int.Parse((string)request.Attribute("State"));
					var changes = journal.Select((line, n) => new { n = n + 1, f = line.Split('\t') }).Skip(state).Where(c => c.f[0] == folder).ToArray();
					var taken = changes.Take((int)request.Attribute("Max")).ToArray();
					bool more = taken.Length < changes.Length;
					return new XElement("Response", new XAttribute("State", more ? taken.Last().n : Math.Max(state, journal.Length)),
						new XAttribute("MoreAvailable", more),
						taken.Select(c => new XElement("Change", new XAttribute("Type", c.f[1]), new XAttribute("Id", c.f[2]))));
			}
			throw new NotSupportedException((string)request.Attribute("Operation") + " is not an operation of this Exchange stand-in.");
		}

		static string Save(string mailbox, string folder, XElement item)
		{
			string id = Guid.NewGuid().ToString("N");
			item.SetElementValue("Id", id);
			item.SetElementValue("DateTimeCreated", Now());
			item.SetElementValue("LastModifiedTime", Now());
			Directory.CreateDirectory(Path.Combine(mailbox, folder));
			item.Save(Path.Combine(mailbox, folder, id + ".xml"));
			Journal(mailbox, folder, "Create", id);
			return id;
		}

		static XElement[] Items(string mailbox, string folder)
		{
			string path = Path.Combine(mailbox, folder);
			return Directory.Exists(path) ? Directory.GetFiles(path, "*.xml").OrderBy(f => f).Select(XElement.Load).ToArray() : new XElement[0];
		}

		static string Find(string mailbox, string id)
		{
			string path = Directory.Exists(mailbox) ? Directory.GetFiles(mailbox, id + ".xml", SearchOption.AllDirectories).FirstOrDefault() : null;
			if (path == null)
				throw new FileNotFoundException("The specified object was not found in the store.");
			return path;
		}

		static void Journal(string mailbox, string folder, string change, string id)
		{
			File.AppendAllText(Path.Combine(mailbox, "journal"), folder + "\t" + change + "\t" + id + "\n");
		}

		static string Now()
		{
			DateTime now = DateTime.Now;
			return XmlConvert.ToString(now.AddTicks(-(now.Ticks % TimeSpan.TicksPerSecond)), XmlDateTimeSerializationMode.Unspecified);
		}
	}
}
