/*
 * Holds one project resource: its identifiers, rates, and work and cost totals. ReadXml fills it
 * from XML and Save writes it to the database. Save serializes the resource with WriteXml into a
 * string, passes that string to the pjm6MsResourceUpdate procedure, stores the returned id and
 * then reports progress through the owning MsProject. ReadXml and ReadRate both take the MsProject
 * from the reader's Context, so one must be registered for that reader before reading. ReadRate
 * also depends on the resource type having been read first. MsResourceCollection adds lookups by
 * Guid and by UniqueId on top of the standard collection.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Garrotro.ProjectMate.MspIntegration.Properties;
using Garrotro.Adf;
using System.Text;

namespace Garrotro.ProjectMate.MspIntegration {
    public class MsResource {
        /// <summary>
        /// Assigned from the reader's Context during ReadXml. Save and WriteXml dereference it, so
        /// they need a resource that has already been read.
        /// </summary>
        private MsProject _project;
        /// <summary>
        /// Null until Save stores the value returned by the update procedure; WriteXml emits the ID
        /// element only when this has a value.
        /// </summary>
        private int? _id;
        private int _uniqueId;
        private Guid _guid;
        private string _name;
        private string _notes;
        private string _initials;
        /// <summary>
        /// ReadRate checks this value: when it is 0, every rate is cut at its first slash before
        /// parsing.
        /// </summary>
        private int _type;
        private decimal _standardRate;
        private decimal _overtimeRate;
        private double _work;
        private double _cost;
        private double _costPerUse;
        private double _overtimeWork;
        private double _overtimeCost;
        private double _actualWork;
        private double _actualCost;
        private double _actualOvertimeWork;
        private double _actualOvertimeCost;
        private double _remainingWork;
        private double _remainingCost;
        private double _remainingOvertimeWork;
        private double _remainingOvertimeCost;
        private decimal _percentWorkComplete;
        private string _code;
        private int _resourceId;

        public MsResource() {
        }

        public MsProject Project {
            get { return _project; }
        }

        public int ResourceId {
            get { return _resourceId; }
            set { _resourceId = value; }
        }

        public int? Id {
            get { return _id; }
            set { _id = value; }
        }

        public string Name {
            get { return _name; }
            set { _name = value; }
        }

        public Guid Guid {
            get { return _guid; }
            set { _guid = value; }
        }

        public string Code {
            get { return _code; }
        }

        public int Type {
            get { return _type; }
        }

        public int UniqueId {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        public void Save() {
            StringBuilder paramBuilder = new StringBuilder();
            // Disposing the writer flushes any buffered output into paramBuilder, so the builder
            // is read only after the using block has closed.
            using (XmlWriter writer = XmlWriter.Create(paramBuilder)) {
                this.WriteXml(writer);
            }

            TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsResourceUpdate", paramBuilder));
            // The scalar result is cast to int?, so a null reference leaves Id null, while a
            // non-int object throws InvalidCastException.
            this.Id = (int?)App.DataManager.ExecuteScalar("pjm6MsResourceUpdate", paramBuilder.ToString());
            // Uses Project.ItemsCount as the progress total, so Project must already be set by
            // ReadXml.
            Project.NotifyProgress(this, new NotifyProgressArgs(Resources.PjmUpdateData, Project.ItemsCount));
        }

        /// <summary>
        /// Writes the Resource element that Save sends as the procedure parameter, with XmlConvert
        /// keeping numbers and Guids culture-invariant. The output includes ProjectID and
        /// ProjectGuid, which ReadXml rejects, and its rates are plain numbers without a currency
        /// symbol, so it is not the format ReadXml parses.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement("Resource");
            if (_id.HasValue) {
                writer.WriteElementString("ID", XmlConvert.ToString(_id.Value));
            }
            writer.WriteElementString("UniqueID", XmlConvert.ToString(_uniqueId));
            // Id.Value throws InvalidOperationException when the project has no Id, so the project
            // needs an Id before any of its resources are written.
            writer.WriteElementString("ProjectID", XmlConvert.ToString(_project.Id.Value));
            writer.WriteElementString("ProjectGuid", XmlConvert.ToString(_project.Guid));
            writer.WriteElementString("Guid", XmlConvert.ToString(_guid));
            writer.WriteElementString("Code", _code);
            writer.WriteElementString("Name", _name);
            // Notes is left out when null or empty, while Code, Name and Initials are always
            // written.
            if (!string.IsNullOrEmpty(_notes)) {
                writer.WriteElementString("Notes", _notes);
            }
            writer.WriteElementString("Initials", _initials);
            writer.WriteElementString("Type", XmlConvert.ToString(_type));
            writer.WriteElementString("StandardRate", XmlConvert.ToString(_standardRate));
            writer.WriteElementString("OvertimeRate", XmlConvert.ToString(_overtimeRate));
            writer.WriteElementString("Work", XmlConvert.ToString(_work));
            writer.WriteElementString("Cost", XmlConvert.ToString(_cost));
            writer.WriteElementString("CostPerUse", XmlConvert.ToString(_costPerUse));
            writer.WriteElementString("OvertimeWork", XmlConvert.ToString(_overtimeWork));
            writer.WriteElementString("OvertimeCost", XmlConvert.ToString(_overtimeCost));
            writer.WriteElementString("ActualWork", XmlConvert.ToString(_actualWork));
            writer.WriteElementString("ActualCost", XmlConvert.ToString(_actualCost));
            writer.WriteElementString("ActualOvertimeWork", XmlConvert.ToString(_actualOvertimeWork));
            writer.WriteElementString("ActualOvertimeCost", XmlConvert.ToString(_actualOvertimeCost));
            writer.WriteElementString("RemainingWork", XmlConvert.ToString(_remainingWork));
            writer.WriteElementString("RemainingCost", XmlConvert.ToString(_remainingCost));
            writer.WriteElementString("RemainingOvertimeWork", XmlConvert.ToString(_remainingOvertimeWork));
            writer.WriteElementString("RemainingOvertimeCost", XmlConvert.ToString(_remainingOvertimeCost));
            writer.WriteElementString("PercentWorkComplete", XmlConvert.ToString(_percentWorkComplete));

            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads one Resource element whose children may come in any order. Any child name not
        /// listed below throws InvalidOperationException.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            reader.MoveToContent();
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Resource") {
                throw new InvalidOperationException("unknown tag");
            }

            reader.ReadStartElement();
            reader.MoveToContent();
            while ((reader.NodeType == XmlNodeType.Element)) {
                switch (reader.LocalName) {
                    // The ID element is consumed but its value is discarded, so Id is set only by
                    // Save.
                    case "ID":
                        reader.ReadElementString();
                        break;
                    case "UniqueID":
                        _uniqueId = XmlConvert.ToInt32(reader.ReadElementString());
                        break;
                    case "Guid":
                        _guid = XmlConvert.ToGuid(reader.ReadElementString());
                        break;
                    case "Name":
                        _name = reader.ReadElementString();
                        break;
                    case "Notes":
                        _notes = reader.ReadElementString();
                        break;
                    case "Initials":
                        _initials = reader.ReadElementString();
                        break;
                    case "Type":
                        _type = XmlConvert.ToInt32(reader.ReadElementString());
                        break;
                    case "StandardRate":
                        // ReadRate checks _type, so Type must come before StandardRate and
                        // OvertimeRate. If Type comes later, _type still holds its earlier value
                        // (0 on a new instance) and the rate is cut at a slash as it would be for
                        // type 0.
                        _standardRate = ReadRate(reader);
                        break;
                    case "OvertimeRate":
                        _overtimeRate = ReadRate(reader);
                        break;
                    case "Work":
                        _work = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "Cost":
                        _cost = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "CostPerUse":
                        _costPerUse = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "OvertimeWork":
                        _overtimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "OvertimeCost":
                        _overtimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "ActualWork":
                        _actualWork = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "ActualCost":
                        _actualCost = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "ActualOvertimeWork":
                        _actualOvertimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "ActualOvertimeCost":
                        _actualOvertimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "RemainingWork":
                        _remainingWork = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "RemainingCost":
                        _remainingCost = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "RemainingOvertimeWork":
                        _remainingOvertimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "RemainingOvertimeCost":
                        _remainingOvertimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "PercentWorkComplete":
                        _percentWorkComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                        break;
                    case "Code":
                        _code = reader.ReadElementString();
                        break;
                    default:
                        throw new InvalidOperationException("unknown tag");
                }

                reader.MoveToContent();
                // _project is reassigned after each child element inside the loop, so a Resource
                // element with no children leaves it unset.
                _project = Context.Get<MsProject>(reader);
            }
            reader.ReadEndElement();
        }

        /// <summary>
        /// Short form whose element is named after the runtime type (MsResource for this class),
        /// with the Guid as an attribute and Name as the only child.
        /// </summary>
        public void SyncWriteXml(XmlWriter writer) {
            writer.WriteStartElement(GetType().Name);
            writer.WriteAttributeString("Guid", XmlConvert.ToString(_guid));
            writer.WriteElementString("Name", Name);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Parses a rate string that is formatted with the project's currency symbol. Spaces are
        /// removed first, so the WithSpace placements are matched the same way as their plain
        /// counterparts. Example: symbol "$" with a Before placement and type 0 turns "$ 25.50/h"
        /// into "$25.50/h", then into "25.50/h" after removing the symbol at index 0, then into
        /// "25.50", which parses to 25.50. If the symbol or the slash is absent, IndexOf returns -1
        /// and Remove throws ArgumentOutOfRangeException.
        /// </summary>
        private decimal ReadRate(XmlReader reader) {
            // The project comes from the reader's Context rather than from _project, which is not
            // yet assigned while the first child elements are being read.
            MsProject project = Context.Get<MsProject>(reader);
            string value = reader.ReadElementString();
            value = value.Replace(" ", string.Empty);

            int index = 0;
            if (!string.IsNullOrEmpty(project.CurrencySymbol)) {
                // After-placements remove the last occurrence of the symbol and Before-placements
                // remove the first; any other CurrencySymbolPosition value throws.
                switch ((Placement)project.CurrencySymbolPosition) {
                    case Placement.After:
                    case Placement.AfterWithSpace:
                        index = value.LastIndexOf(project.CurrencySymbol);
                        break;
                    case Placement.Before:
                    case Placement.BeforeWithSpace:
                        index = value.IndexOf(project.CurrencySymbol);
                        break;
                    default:
                        throw new InvalidOperationException("unnknown place");
                }
                value = value.Remove(index, project.CurrencySymbol.Length);
            }
            // Everything from the first slash onward is dropped, e.g. "40/h" becomes "40".
            if (_type == 0) {
                index = value.IndexOf("/");
                value = value.Remove(index);
            }
            // decimal.Parse uses the current thread culture, so the decimal and group separators
            // in the text must match that culture.
            return decimal.Parse(value);
        }

        public override string ToString() {
            return string.Format("Resource: '{0}' - {1}", Name, Guid);
        }
    }

    /// <summary>
    /// The constructor is internal, so only this assembly creates instances; both indexers scan the
    /// items linearly.
    /// </summary>
    public class MsResourceCollection : System.Collections.ObjectModel.Collection<MsResource> {
        internal MsResourceCollection() {
        }

        /// <summary>
        /// Returns the first resource whose Guid equals the key and throws ArgumentException when
        /// none matches.
        /// </summary>
        public MsResource this[Guid key] {
            get {
                foreach (MsResource r in this) {
                    if (r.Guid == key) {
                        return r;
                    }
                }
                throw new ArgumentException("invalid key");
            }
        }

        //UniqId
        public MsResource this[int key] {
            // This indexer hides the positional indexer of Collection<T> when the variable is
            // typed as MsResourceCollection: the int is compared with UniqueId, not used as a
            // position. Code that holds the object as Collection<MsResource> or IList still
            // indexes by position. When no resource matches, it throws ArgumentException.
            get {
                foreach (MsResource r in this) {
                    if (r.UniqueId == key) {
                        return r;
                    }
                }
                throw new ArgumentException("invalid key");
            }
        }
    }
}
