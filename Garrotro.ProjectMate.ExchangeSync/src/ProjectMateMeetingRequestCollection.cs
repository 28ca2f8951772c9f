/*
 * Builds a collection of meeting requests keyed by Id from XML. It reads forward to a
 * MeetingRequests element and builds one ProjectMateMeetingRequest from the shared reader for each
 * MeetingRequest child. Reading stops after that element's end tag; if none is found, the reader
 * is read to its end and the result is empty.
 */
using System.Collections.ObjectModel;
using System.Xml;

namespace Garrotro.ProjectMate.ExchangeSync
{
    #region Public classes

    public class ProjectMateMeetingRequestCollection : KeyedCollection<int, ProjectMateMeetingRequest>
    {
        #region Initialization and construction
        
        public ProjectMateMeetingRequestCollection()
            : base() { }
        #endregion


        /// <summary>
        /// Id serves as the key for lookups and duplicate detection, so a second request with the
        /// same Id makes Add throw ArgumentException.
        /// </summary>
        protected override int GetKeyForItem( ProjectMateMeetingRequest item )
        {
            return item.Id;
        }

        #region Save/load xml

        #region Load xml

        public static ProjectMateMeetingRequestCollection CreateInstance( XmlReader reader )
        {
            var result = new ProjectMateMeetingRequestCollection();

            while ( reader.Read() )
            {
                if ( reader.NodeType == XmlNodeType.Element
                    && reader.LocalName == "MeetingRequests" )
                {
                    reader.ReadStartElement();

                    // A MeetingRequests element may contain no entries. Each constructor must
                    // leave the reader on the next sibling node.
                    while ( reader.NodeType == XmlNodeType.Element
                        && reader.LocalName == "MeetingRequest" )
                    {
                        var item = new ProjectMateMeetingRequest( reader );
                        result.Add( item );

                    }

                    // If the loop stopped on anything other than the closing MeetingRequests tag,
                    // the outer loop keeps reading forward.
                    if (reader.NodeType == XmlNodeType.EndElement
                        && reader.LocalName == "MeetingRequests")
                    {
                        reader.ReadEndElement();

                        break;
                    }
                }
            }

            return result;
        }
        #endregion

        #endregion
    }

    #endregion
}
