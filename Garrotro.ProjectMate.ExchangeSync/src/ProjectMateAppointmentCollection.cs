/*
 * Builds a collection of appointments keyed by Id from an XML stream. It reads forward to a
 * TimeEntries element and builds one ProjectMateAppointment from the shared reader for each
 * TimeEntry child. If no TimeEntries element appears, the reader is read to its end and the result
 * is empty.
 */
using System.Collections.ObjectModel;
using System.Xml;


namespace Garrotro.ProjectMate.ExchangeSync
{
    public class ProjectMateAppointmentCollection : KeyedCollection<int, ProjectMateAppointment>
    {
        public ProjectMateAppointmentCollection()
            : base() { }

        protected override int GetKeyForItem( ProjectMateAppointment item )
        {
            return item.Id;
        }

        /// <summary>
        /// On this collection an int indexer looks an item up by its Id, so positional access goes
        /// through Items, with index in 0..Count-1.
        /// </summary>
        public ProjectMateAppointment GetAt( int index )
        {
            return Items[index];
        }

        public static ProjectMateAppointmentCollection CreateInstance( XmlReader reader )
        {
            var result = new ProjectMateAppointmentCollection();

            while ( reader.Read() )
            {
                if ( reader.NodeType == XmlNodeType.Element
                    && reader.LocalName == "TimeEntries" )
                {
                    reader.ReadStartElement();

                    // The check runs before each entry is read, so a TimeEntries element with no
                    // entries yields an empty result.
                    while ( reader.MoveToContent() == XmlNodeType.Element
                        && reader.LocalName == "TimeEntry" )
                    {
                        var item = new ProjectMateAppointment( reader );
                        // Add throws ArgumentException when two entries share an Id.
                        result.Add( item );

                    }

                    // A self-closing TimeEntries has no end tag, so this test fails and the outer
                    // loop keeps reading forward for another TimeEntries element.
                    if (reader.NodeType == XmlNodeType.EndElement
                        && reader.LocalName == "TimeEntries")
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
