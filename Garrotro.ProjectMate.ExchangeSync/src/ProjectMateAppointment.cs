using System.Xml;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// A <TimeEntry> element of the time-entry sync, which is not written here: only its id is read.
    /// </summary>
    public class ProjectMateAppointment
    {
        public ProjectMateAppointment(XmlReader reader)
        {
            Id = XmlConvert.ToInt32(reader.GetAttribute("ID"));
            reader.Skip();
        }

        public int Id { get; }
    }
}
