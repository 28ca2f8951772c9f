using System.Collections.ObjectModel;
using System.Xml;

namespace Garrotro.ProjectMate.ExchangeSync
{
	public class ProjectMateCourtMeetingCollection : KeyedCollection<int, ProjectMateCourtMeeting>
	{
		/// <summary>
		/// Hearings are keyed by Id. A duplicate Id makes Add throw, which aborts the whole read.
		/// </summary>
		protected override int GetKeyForItem(ProjectMateCourtMeeting item)
		{
			return item.Id;
		}

		public static ProjectMateCourtMeetingCollection CreateInstance(XmlReader reader)
		{
			var result = new ProjectMateCourtMeetingCollection();

			while (reader.Read())
			{
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "CourtMeetings")
				{
					// Steps past the opening container tag so the reader sits on the first child.
					reader.ReadStartElement();

					// Reads items only while the reader sits on one, so an empty container yields
					// none. The loop relies on the item constructor leaving the reader on the next
					// sibling.
					while (reader.MoveToContent() == XmlNodeType.Element && reader.LocalName == "CourtMeeting")
					{
						var item = new ProjectMateCourtMeeting(new ProjectMateCourtMeetingInternal(reader));
						result.Add(item);
					}

					// Stops after the container closes. Otherwise scanning continues and could
					// pick up a later container.
					if (reader.NodeType == XmlNodeType.EndElement && reader.LocalName == "CourtMeetings")
					{
						reader.ReadEndElement();
						break;
					}
				}
			}

			return result;
		}
	}
}
