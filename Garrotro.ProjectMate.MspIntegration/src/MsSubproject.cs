/*
 * Represents a subproject entry read from a Subproject XML element: its path, the Guid of the
 * summary task that inserted it, and the linked project id and database Guid taken from a nested
 * DocumentProperty block. ReadXml registers the instance in the reader's Context while it reads
 * and takes the owning MsProject from that Context at the end. SyncWriteXml writes back only the
 * summary Guid and the path.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf;
using Garrotro.ProjectMate.MspIntegration.Properties;

namespace Garrotro.ProjectMate.MspIntegration {
    public class MsSubproject {
        private string _path;
        private Guid _insertedProjectSummaryGuid;
        private int? _subprojectId;
        private IDataItem _documentItem;
        private int _msProjectId;
        private Guid _databaseGuid;

        /// <summary>
        /// Starts as a fresh MsProject so that Project is non-null before ReadXml runs; ReadXml
        /// replaces it with the project found in the reader's Context.
        /// </summary>
        private MsProject _project = new MsProject();

        public MsProject Project {
            get { return _project; }
        }

        public Guid DatabaseGuid {
            get { return _databaseGuid; }
            set { _databaseGuid = value; }
        }

        /// <summary>
        /// ReadXml does not set this value; it stays 0 unless a caller assigns it. The same holds
        /// for DocumentItem.
        /// </summary>
        public int MsProjectId {
            get { return _msProjectId; }
            set { _msProjectId = value; }
        }

        public IDataItem DocumentItem {
            get { return _documentItem; }
            set { _documentItem = value; }
        }

        public int? SubprojectId {
            get { return _subprojectId; }
            set { _subprojectId = value; }
        }

        public Guid InsertedProjectSummaryGuid {
            get { return _insertedProjectSummaryGuid; }
            set { _insertedProjectSummaryGuid = value; }
        }

        public string Path {
            get { return _path; }
            set { _path = value; }
        }

        public void ReadXml(XmlReader reader) {
            // Registered for the length of the read, so lookups of MsSubproject in this reader's
            // Context return this instance. The finally block removes it even when parsing throws.
            Context.Add<MsSubproject>(reader, this);
            try {
                reader.MoveToContent();
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Subproject") {
                    throw new InvalidOperationException("unknown tag");
                }

                reader.ReadStartElement();
                reader.MoveToContent();
                while ((reader.NodeType == XmlNodeType.Element)) {
                    switch (reader.LocalName) {
                        case "Path":
                            _path = reader.ReadElementString();
                            break;
                        case "Guid":
                            // Parsed with the Guid constructor, so malformed text throws
                            // FormatException.
                            _insertedProjectSummaryGuid = new Guid(reader.ReadElementString());
                            break;
                        // DocumentProperty runs its own child loop that accepts only ProjectID and
                        // DatabaseGuid. It ends with ReadEndElement, which leaves the reader
                        // positioned after the block for the outer loop.
                        case "DocumentProperty":
                            reader.ReadStartElement();
                            reader.MoveToContent();
                            while ((reader.NodeType == XmlNodeType.Element)) {
                                switch (reader.LocalName) {
                                    case "ProjectID":
                                        _subprojectId = XmlConvert.ToInt32(reader.ReadElementString());
                                        break;
                                    case "DatabaseGuid":
                                        _databaseGuid = XmlConvert.ToGuid(reader.ReadElementString());
                                        break;
                                    default:
                                        throw new InvalidOperationException("unknown tag");
                                }
                                reader.MoveToContent();
                            }
                            reader.ReadEndElement();
                            break;
                        default:
                            throw new InvalidOperationException("unknown tag");
                    }

                    reader.MoveToContent();
                }
                reader.ReadEndElement();
                // Assigned once after the whole element has been consumed, and it needs an
                // MsProject registered for this reader.
                _project = Context.Get<MsProject>(reader);
            }
            finally {
                Context.Remove<MsSubproject>(reader, this);
            }
        }

        public override string ToString() {
            return string.Format("Subproject: {0}", this.Path);
        }

        /// <summary>
        /// Emits the element name of the runtime type with only the summary Guid and Path; the ids
        /// and the DatabaseGuid are not written.
        /// </summary>
        internal void SyncWriteXml(XmlWriter writer) {
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("InsertedProjectSummaryGuid", XmlConvert.ToString(this.InsertedProjectSummaryGuid));
            writer.WriteElementString("Path", this.Path);
            writer.WriteEndElement();
        }
    }

    public class MsSubprojectCollection : System.Collections.ObjectModel.Collection<MsSubproject> {
        internal MsSubprojectCollection() {
        }
    }
}
