using System.Xml;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A <MeetingRequest> element of the meeting request sync, which is not written here: only its id is read.
    /// </summary>
    public class ProjectMateMeetingRequest
    {
        public ProjectMateMeetingRequest(XmlReader reader)
        {
            Id = XmlConvert.ToInt32(reader.GetAttribute("ID"));
            reader.Skip();
        }

        public int Id { get; }
    }
}
