/*
 * Represents one court meeting that is read from, and written back to, a CourtMeeting XML element.
 * The reader constructor hands the shared XmlReader to Load, which takes the element's attributes
 * in ReadCourtMeetingAttributes and then walks its children in ReadContent. Among those children,
 * Reminder and LegalCaseParticipants fill the reminder and participant fields. ToXml goes the
 * other way and writes the same attribute names and those two children as a fragment. After
 * construction, only FileAs, Comments, Start, End, ExchangeId and the two reminder properties can
 * change from outside.
 */
using System;
using System.Xml;

namespace Garrotro.ProjectMate.ExchangeSync
{
    #region Public classes

    public class ProjectMateCourtMeetingInternal : ICommonAppointment, IItemWithCategories, IProjectMateCourtMeetingInternal
    {
        /// <summary>
        /// Declared here but not used; LegalCaseParticipants is stored and
        /// written as one undivided string.
        /// </summary>
        private const char LegalCaseParticipantsDelimiter = '*';
        
        #region Initialization and construction

        /// <summary>
        /// Every other property keeps its default: Id, RowVersion and CourtMeetingResultId are
        /// zero, and the nullable dates are null.
        /// </summary>
        public ProjectMateCourtMeetingInternal()
        {
            Categories = new ProjectMateCategories();
        }

        /// <summary>
        /// Categories starts empty, as with the parameterless constructor; the XML carries none.
        /// </summary>
        public ProjectMateCourtMeetingInternal( XmlReader reader )
        {
            Categories = new ProjectMateCategories();
            // Load expects a reader on a CourtMeeting element, or a fresh reader whose first node
            // is one; anywhere else nothing is read and the properties keep their defaults.
            Load( reader );
        }

        #endregion

        #region Public properties

        public CourtMeetingState State
        {
            get;
            private set;
        }

        /// <summary>
        /// Set only from the ID attribute; it stays zero when that attribute is absent.
        /// </summary>
        public int Id
        {
            get;
            private set;
        }

        public ICategoryList Categories
        {
            get;
            private set;
        }

        public string FileAs
        {
            get;
            set;
        }

        public string Comments
        {
            get;
            set;
        }

        /// <summary>
        /// Null means no reminder, and ToXml then writes no Reminder child.
        /// </summary>
        public DateTime? Reminder
        {
            get;
            set;
        }

        /// <summary>
        /// Read from and written to only as the NextInterval attribute of the Reminder child, so it
        /// is not written while Reminder is null.
        /// </summary>
        public int ReminderMinutesBeforeStart
        {
            get;
            set;
        }

        public DateTime Start
        {
            get;
            set;
        }

        public DateTime End
        {
            get;
            set;
        }

        /// <summary>
        /// Computed on each call and negative when End is earlier than Start; for example, Start
        /// 10:00 and End 11:30 give 1 hour 30 minutes.
        /// </summary>
        public TimeSpan Duration
        {
            get { return End - Start; }
        }

        public DateTime Created
        {
            get;
            private set;
        }

        public DateTime Modified
        {
            get;
            private set;
        }

        public DateTime? SyncTime
        {
            get;
            private set;
        }

        /// <summary>
        /// Parsed as a 64-bit integer and written back unchanged; nothing in this class alters it.
        /// </summary>
        public long RowVersion
        {
            get;
            private set;
        }

        #endregion

        #region ICommonAppointment

        public string ExchangeId
        {
            get;
            set;
        }

        #endregion

        #region IProjectMateCourtMeeting

        public string InstanceType
        {
            get;
            private set;
        }

        public string CourtInstitution
        {
            get;
            private set;
        }

        public string Code
        { get; private set; }

        public string VideoconferencingCourtInstitution
        {
            get;
            private set;
        }

        public string Room
        {
            get;
            private set;
        }

        public string Judge
        {
            get;
            private set;
        }

        public string Secretary
        {
            get;
            private set;
        }

        public string SecretaryPhone
        {
            get;
            private set;
        }

        public int CourtMeetingResultId
        {
            get;
            private set;
        }

        public string Result
        {
            get;
            private set;
        }

        public DateTime? NextCourtMeetingDate
        {
            get;
            private set;
        }

        public DateTime? TermOfAppeal
        {
            get;
            private set;
        }

        public string LegalCaseSubject
        {
            get;
            private set;
        }

        public string LegalCaseNumber
        {
            get;
            private set;
        }

        public string LegalCaseSide
        {
            get;
            private set;
        }

        public string LegalCaseWebPageLink
        {
            get;
            private set;
        }

        public string ProjectNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// An empty Companies attribute leaves this unchanged, and ToXml writes no
        /// LegalCaseParticipants child when this is null or empty.
        /// </summary>
        public string LegalCaseParticipants
        {
            get;
            private set;
        }

        public string CourtInstitutionShortName
        {
            get;
            private set;
        }

        /// <summary>
        /// XmlConvert.ToBoolean accepts true, false, 1 or 0, and throws FormatException for
        /// anything else.
        /// </summary>
        public bool IsSynchronizedWithKadArbitr
        {
            get;
            private set;
        }

        #endregion

        /// <summary>
        /// The XmlWriter is disposed before the StringWriter is read, which pushes its buffered
        /// output, closing tags included, into the string. OmitXmlDeclaration makes the result a
        /// bare CourtMeeting element.
        /// </summary>
        public string ToXml()
        {
            using ( System.IO.StringWriter writer = new System.IO.StringWriter() )
            {
                var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
                using ( XmlWriter xmlWriter = XmlWriter.Create( writer, settings ) )
                {
                    WriteXml( xmlWriter );
                }

                writer.Flush();

                return writer.ToString();
            }
        }

        #region Private helpers

        /// <summary>
        /// Every scalar property is written as an attribute of one CourtMeeting element, and each
        /// name has a matching case in ReadCourtMeetingAttributes. Categories is not written.
        /// </summary>
        private void WriteXml( XmlWriter writer )
        {
            writer.WriteStartElement( "CourtMeeting" );

            #region Attributes

            writer.WriteAttribute( "ID", Id );
            // State is written as its integer value, the same form the reader casts back.
            writer.WriteAttribute( "State", (int) State );
            writer.WriteAttribute( "FileAs", FileAs );
            // The non-nullable dates are cast to DateTime? so they are passed the same way as the
            // nullable ones such as SyncTime.
            writer.WriteAttribute( "Start", (DateTime?) Start );
            writer.WriteAttribute( "End", (DateTime?) End );
            writer.WriteAttribute( "Comments", Comments );
            writer.WriteAttribute( "Created", (DateTime?) Created );
            writer.WriteAttribute( "Modified", (DateTime?) Modified );
            writer.WriteAttribute( "RowVersion", RowVersion );
            writer.WriteAttribute( "ExchangeID", ExchangeId );
            writer.WriteAttribute( "SyncTime", SyncTime );

            writer.WriteAttribute("InstanceType", InstanceType);
            writer.WriteAttribute("CourtInstitution", CourtInstitution);
            writer.WriteAttribute("Code", Code);
            writer.WriteAttribute("CourtInstitutionShortName", CourtInstitutionShortName);

            writer.WriteAttribute("VideoconferencingCourtInstitution", VideoconferencingCourtInstitution);
            writer.WriteAttribute("Room", Room);
            writer.WriteAttribute("Judge", Judge);
            writer.WriteAttribute("Secretary", Secretary);
            writer.WriteAttribute("SecretaryPhone", SecretaryPhone);
            writer.WriteAttribute("CourtMeetingResultID", CourtMeetingResultId);
            writer.WriteAttribute("Result", Result);
            writer.WriteAttribute("NextCourtMeetingDate", NextCourtMeetingDate);
            writer.WriteAttribute("TermOfAppeal", TermOfAppeal);
            writer.WriteAttribute("LegalCaseSubject", LegalCaseSubject);
            writer.WriteAttribute("LegalCaseNumber", LegalCaseNumber);
            writer.WriteAttribute("LegalCaseSide", LegalCaseSide);
            writer.WriteAttribute("LegalCaseWebPageLink", LegalCaseWebPageLink);
            writer.WriteAttribute("ProjectNumber", ProjectNumber);
            writer.WriteAttribute("IsSynchronizedWithKadArbitr", IsSynchronizedWithKadArbitr);
            
            if ( Reminder.HasValue )
            {
                writer.WriteStartElement( "Reminder" );

                writer.WriteAttribute( "EventTime", Reminder );
                writer.WriteAttribute( "NextInterval", ReminderMinutesBeforeStart );

                writer.WriteEndElement();
            }

            if ( !string.IsNullOrEmpty( LegalCaseParticipants ) )
            {
                writer.WriteStartElement( "LegalCaseParticipants" );

                writer.WriteAttribute("Companies", LegalCaseParticipants );

                writer.WriteEndElement();
            }

            #endregion

            writer.WriteEndElement();
        }


        private void Load( XmlReader reader )
        {
            // A freshly created reader sits on no node, so one Read moves it to the first node. A
            // source with no nodes at all throws InvalidOperationException.
            if ( reader.NodeType == XmlNodeType.None )
            {
                if ( !reader.Read() )
                {
                    throw new InvalidOperationException();
                }
            }

            if (reader.NodeType == XmlNodeType.Element 
                && reader.LocalName == "CourtMeeting")
            {
                // This must be captured now, because once ReadCourtMeetingAttributes leaves the
                // reader on an attribute, IsEmptyElement reports false and an empty element would
                // look as if it had content.
                bool isEmpty = reader.IsEmptyElement;

                ReadCourtMeetingAttributes( reader );

                if ( !isEmpty )
                {
                    // ReadContent's first Read moves off the attribute the reader is on, past the
                    // start tag, into the children.
                    ReadContent( reader );
                    
                    if (reader.NodeType == XmlNodeType.EndElement 
                        && reader.LocalName == "CourtMeeting")
                    {
                        // Consuming the closing tag leaves the reader on the node after this
                        // meeting. A caller reading a sequence of CourtMeeting elements can then
                        // continue from there.
                        reader.ReadEndElement();
                    }
                }
                else
                {
                    // For a self-closing element, ReadStartElement first moves back from the last
                    // attribute to the element and then consumes it, leaving the reader on the
                    // following node.
                    reader.ReadStartElement();
                }
            }
        }

        /// <summary>
        /// Reads forward until the reader is on a CourtMeeting end tag or the input ends, and
        /// passes over any child other than Reminder and LegalCaseParticipants.
        /// </summary>
        private void ReadContent( XmlReader reader )
        {
            while ( reader.Read() )
            {
                if ( ( reader.NodeType == XmlNodeType.Element ) )
                {
                    switch ( reader.LocalName )
                    {
                        case "Reminder":
                            // Each helper leaves the reader on one of the child's attributes, and
                            // the loop's next Read resumes from there.
                            ReadReminderAttributes( reader );
                            break;

                        case "LegalCaseParticipants":
                            ReadLegalCaseParticipants( reader );
                            break;
                    }
                }

                if ( reader.NodeType == XmlNodeType.EndElement 
                    && reader.LocalName == "CourtMeeting" )
                {
                    break;
                }
            }
        }

        private void ReadLegalCaseParticipants( XmlReader reader )
        {
            if ( reader.HasAttributes )
            {
                while ( reader.MoveToNextAttribute() )
                {
                    var attribute = reader.LocalName;

                    // Only Companies is taken, and all other attributes on this child are ignored.
                    if ( attribute == "Companies" && !string.IsNullOrEmpty( reader.Value ) )
                    {
                        LegalCaseParticipants = reader.Value;
                    }
                }
            }
        }

        private void ReadReminderAttributes( XmlReader reader )
        {
            if ( reader.HasAttributes )
            {
                while ( reader.MoveToNextAttribute() )
                {
                    switch ( reader.LocalName )
                    {
                        case "EventTime":
                            // RoundtripKind keeps the zone given in the text: a trailing Z gives a
                            // Utc value, an offset gives a Local value converted from it, and no
                            // zone gives Unspecified.
                            Reminder = XmlConvert.ToDateTime( reader.Value,
                                                              XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        case "NextInterval":
                            // A value that is not an integer throws FormatException, or
                            // OverflowException if it is too large, and the exception leaves the
                            // constructor.
                            ReminderMinutesBeforeStart = XmlConvert.ToInt32( reader.Value );
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Visits each attribute of the CourtMeeting element and leaves the reader on the last one.
        /// Names with no case are ignored, and an absent attribute leaves its property unchanged.
        /// </summary>
        private void ReadCourtMeetingAttributes( XmlReader reader )
        {
            if ( reader.HasAttributes )
            {
                while ( reader.MoveToNextAttribute() )
                {
                    switch ( reader.LocalName )
                    {
                        case "ID":
                            Id = XmlConvert.ToInt32( reader.Value );
                            break;

                        case "State":
                            // The cast accepts any integer, including one with no named
                            // CourtMeetingState member.
                            State = (CourtMeetingState) XmlConvert.ToInt32( reader.Value );
                            break;

                        case "FileAs":
                            FileAs = reader.Value;
                            break;

                        case "Comments":
                            Comments = reader.Value;
                            break;

                        case "Start":
                            // Start, End and the other dates here are parsed with the same
                            // RoundtripKind rule as the reminder time.
                            Start = XmlConvert.ToDateTime( reader.Value, XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        case "End":
                            End = XmlConvert.ToDateTime( reader.Value, XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        // Reminder can also arrive as an attribute. ReadContent reads the child
                        // element afterwards, so the child's EventTime replaces this value when
                        // both are present.
                        case "Reminder":
                            Reminder = XmlConvert.ToDateTime( reader.Value,
                                                              XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        case "Created":
                            Created = XmlConvert.ToDateTime( reader.Value, XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        case "Modified":
                            Modified = XmlConvert.ToDateTime( reader.Value, XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        case "RowVersion":
                            // RowVersion is parsed as a 64-bit integer, so values beyond the Int32
                            // range are kept.
                            RowVersion = XmlConvert.ToInt64( reader.Value );
                            break;

                        case "ExchangeID":
                            ExchangeId = reader.Value;
                            break;

                        case "SyncTime":
                            SyncTime = XmlConvert.ToDateTime( reader.Value, XmlDateTimeSerializationMode.RoundtripKind );
                            break;

                        case "InstanceType":
                            InstanceType = reader.Value;
                            break;
                        
                        case "CourtInstitution":
                            CourtInstitution = reader.Value;
                            break;

                        case "Code":
                            Code = reader.Value;
                            break;
                        
                        case "VideoconferencingCourtInstitution":
                            VideoconferencingCourtInstitution = reader.Value;
                            break;

                        case "Room":
                            Room = reader.Value;
                            break;

                        case "Judge":
                            Judge = reader.Value;
                            break;

                        case "Secretary":
                            Secretary = reader.Value;
                            break;

                        case "SecretaryPhone":
                            SecretaryPhone = reader.Value;
                            break;

                        case "CourtMeetingResultID":
                            CourtMeetingResultId = XmlConvert.ToInt32(reader.Value);
                            break;

                        case "Result":
                            Result = reader.Value;
                            break;

                        case "NextCourtMeetingDate":
                            NextCourtMeetingDate = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.RoundtripKind);
                            break;

                        case "TermOfAppeal":
                            TermOfAppeal = XmlConvert.ToDateTime(reader.Value, XmlDateTimeSerializationMode.RoundtripKind);
                            break;

                        case "LegalCaseSubject":
                            LegalCaseSubject = reader.Value;
                            break;

                        case "LegalCaseNumber":
                            LegalCaseNumber = reader.Value;
                            break;

                        case "LegalCaseSide":
                            LegalCaseSide = reader.Value;
                            break;

                        case "LegalCaseWebPageLink":
                            LegalCaseWebPageLink = reader.Value;
                            break;

                        case "ProjectNumber":
                            ProjectNumber = reader.Value;
                            break;

                        case "CourtInstitutionShortName":
                            CourtInstitutionShortName = reader.Value;
                            break;

                        case "IsSynchronizedWithKadArbitr":
                            IsSynchronizedWithKadArbitr = XmlConvert.ToBoolean(reader.Value);
                            break;
                    }
                }
            }
        }

        #endregion

    }

    #endregion

}
