// Stand-in for the Exchange Web Services managed API (Microsoft.Exchange.WebServices assembly), written from the project's callers.
// Each request is a small XML document posted to Url, which the mailbox server stand-in (stubs/ExchangeServer) answers:
// <Request Operation="Get|Find|Save|Update|Delete|Send|Sync" Mailbox="smtp address" ...><Item>...</Item></Request>.
// The mailbox is the impersonated user's, else the signed-in account's.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace Microsoft.Exchange.WebServices.Data
{
	public class ExchangeService
	{
		public ExchangeService(ExchangeVersion requestedServerVersion, TimeZoneInfo timeZone)
		{
			RequestedServerVersion = requestedServerVersion;
			TimeZone = timeZone;
		}

		public ExchangeVersion RequestedServerVersion { get; }

		/// <summary>The zone in which the times of items are given.</summary>
		public TimeZoneInfo TimeZone { get; }

		public Uri Url { get; set; }

		public ExchangeCredentials Credentials { get; set; }

		public ImpersonatedUserId ImpersonatedUserId { get; set; }

		public FindItemsResults<Item> FindItems(WellKnownFolderName parentFolderName, SearchFilter searchFilter, ItemView view)
		{
			XElement response = Call("Find", new XAttribute("Folder", parentFolderName), new XAttribute("Offset", view.Offset),
				new XAttribute("PageSize", view.PageSize), searchFilter.ToXml());
			List<Item> items = response.Elements("Item").Select(x =>
			{
				Item item = new Appointment(this);
				item.Read(x, view.PropertySet ?? PropertySet.IdOnly);
				return item;
			}).ToList();
			return new FindItemsResults<Item>(items, (bool)response.Attribute("MoreAvailable"));
		}

		/// <summary>
		/// The changes of the folder after syncState (all of them when it is null), at most maxChangesReturned.
		/// </summary>
		public ChangeCollection<ItemChange> SyncFolderItems(FolderId syncFolderId, PropertySet propertySet, IEnumerable<ItemId> ignoredItemIds,
			int maxChangesReturned, SyncFolderItemsScope syncScope, string syncState)
		{
			XElement response = Call("Sync", new XAttribute("Folder", syncFolderId.FolderName), new XAttribute("State", syncState ?? "0"),
				new XAttribute("Max", maxChangesReturned));
			List<ItemChange> changes = response.Elements("Change").Select(x =>
				new ItemChange((ChangeType)Enum.Parse(typeof(ChangeType), (string)x.Attribute("Type")), new ItemId((string)x.Attribute("Id")))).ToList();
			return new ChangeCollection<ItemChange>(changes, (string)response.Attribute("State"), (bool)response.Attribute("MoreAvailable"));
		}

		internal XElement Call(string operation, params object[] content)
		{
			ICredentials credentials = Credentials == null ? null : Credentials.Credentials;
			string mailbox = ImpersonatedUserId != null ? ImpersonatedUserId.Id
				: credentials == null ? null : credentials.GetCredential(Url, "Basic").UserName;
			XElement request = new XElement("Request", new XAttribute("Operation", operation), new XAttribute("Mailbox", mailbox ?? ""), content);
			using (WebClient client = new WebClient { Credentials = credentials, Encoding = Encoding.UTF8 })
			{
				try
				{
					return XElement.Parse(client.UploadString(Url, request.ToString()));
				}
				catch (WebException ex) when (ex.Response != null)
				{
					using (StreamReader reader = new StreamReader(ex.Response.GetResponseStream()))
						throw new InvalidOperationException(reader.ReadToEnd(), ex);
				}
			}
		}
	}
}
