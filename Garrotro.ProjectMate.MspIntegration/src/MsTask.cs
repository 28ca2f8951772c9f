/*
 * Models one scheduled task, with its dates, durations, work and cost totals, completion figures,
 * WBS and resource assignments. ReadXml fills it from a Task element, creating an MsAssignment for
 * each Assignment child, and takes the owning MsProject from the reader's Context. Save serializes
 * the task with WriteXml, runs pjm6MsTaskUpdate, stores the returned task id and collects ids from
 * the procedure's second result table into OldAssignmentsId, then reports progress through the
 * project. SyncWriteXml writes a short form carrying priority, the time-entry count and each
 * assignment's own sync output.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Garrotro.Adf.Data;
using Garrotro.Adf;
using Garrotro.ProjectMate.MspIntegration.Properties;
using System.Text;
using System.Data;

namespace Garrotro.ProjectMate.MspIntegration {
    public class MsTask {
        /// <summary>
        /// Assigned at the end of ReadXml; WriteXml and Save dereference it.
        /// </summary>
        private MsProject _project;
        /// <summary>
        /// Database id, null until Save assigns it; WriteXml emits it as ID only when it has a
        /// value.
        /// </summary>
        private int? _id;
        private int _uniqueId;
        private Guid _guid;
        private Guid _parentGuid;
        private int _priorityId;
        private string _name;
        private string _notes;
        private DateTime _start;
        private DateTime _finish;
        private int _duration;
        private DateTime? _actualStart;
        private DateTime? _actualFinish;
        private double _work;
        private double _cost;
        private double _overtimeWork;
        private double _overtimeCost;
        private double _actualWork;
        private double _actualCost;
        private int _actualDuration;
        private double _actualOvertimeWork;
        private double _actualOvertimeCost;
        private double _remainingWork;
        private double _remainingCost;
        private int _remainingDuration;
        private double _remainingOvertimeWork;
        private double _remainingOvertimeCost;
        private decimal _percentComplete;
        private decimal _percentWorkComplete;
        private bool _milestone;
        private bool _estimated;
        private int _taskId;
        /// <summary>
        /// ReadXml and WriteXml neither read nor write this value; it appears only in SyncWriteXml,
        /// so callers must set it.
        /// </summary>
        private int _timeEntriesCount;
        private string _wbs;
        /// <summary>
        /// Filled from every ID element in ReadXml and written back by WriteXml as the final ID
        /// element.
        /// </summary>
        private int _index;

        public MsTask() {
        }

        public int TimeEntriesCount {
            get { return _timeEntriesCount; }
            set { _timeEntriesCount = value; }
        }

        public MsProject Project {
            get { return _project; }
        }

        public int? Id {
            get { return _id; }
            set { _id = value; }
        }

        public int PriorityId {
            get { return _priorityId; }
            set { _priorityId = value; }
        }

        public int UniqueId {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        public void Save() {
            StringBuilder paramBuilder = new StringBuilder();
            // The writer is disposed before the builder is read, which flushes all of the XML into
            // paramBuilder.
            using (XmlWriter writer = XmlWriter.Create(paramBuilder)) {
                this.WriteXml(writer);
            }

            TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsTaskUpdate", paramBuilder));
            // The procedure must return at least two tables. Row 0, column 0 of the first table is
            // unboxed as int, which throws if that row is missing or the value is DBNull or not an
            // int.
            DataSet dataSet = App.DataManager.ExecuteDataSet("pjm6MsTaskUpdate", paramBuilder.ToString());
            this.Id = (int)dataSet.Tables[0].Rows[0][0];

            DataTable dt = dataSet.Tables[1];

            // Ids are appended without clearing the list, so calling Save twice on the same
            // instance keeps ids from both calls unless OldAssignmentsId is replaced in between.
            foreach (DataRow row in dt.Rows) {
                _oldAssignmentsId.Add((int)row[0]);
            }

            // Progress uses Project.ItemsCount as the total, so the task must have been read first
            // to have a project.
            Project.NotifyProgress(this, new NotifyProgressArgs(Resources.PjmUpdateData, Project.ItemsCount));
        }


        public List<int> OldAssignmentsId {
            get { return _oldAssignmentsId; }
            set { _oldAssignmentsId = value; }
        }


        private MsAssignmentCollection _assignments;
        private List<int> _oldAssignmentsId = new List<int>();

        /// <summary>
        /// Created on first access, so tasks without assignments allocate nothing until ReadXml,
        /// SyncWriteXml or a caller touches the collection.
        /// </summary>
        public MsAssignmentCollection Assignments {
            get {
                if ((_assignments == null)) {
                    _assignments = new MsAssignmentCollection();
                }
                return _assignments;
            }
        }

        public int TaskId {
            get { return _taskId; }
            set { _taskId = value; }
        }

        public string Name {
            get { return _name; }
        }

        public Guid Guid {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// Writes the Task element that Save sends as the procedure parameter. ReadXml accepts
        /// Priority rather than the PriorityID written here, and it rejects ProjectID and
        /// ProjectGuid, so this output is not the format ReadXml parses.
        /// </summary>
        public void WriteXml(XmlWriter writer) {
            writer.WriteStartElement("Task");
            if (_id.HasValue) {
                writer.WriteElementString("ID", XmlConvert.ToString(_id.Value));
            }
            writer.WriteElementString("UniqueID", XmlConvert.ToString(_uniqueId));
            // Id.Value throws InvalidOperationException when the project has no Id yet.
            writer.WriteElementString("ProjectID", XmlConvert.ToString(_project.Id.Value));
            writer.WriteElementString("ProjectGuid", XmlConvert.ToString(_project.Guid));
            writer.WriteElementString("Guid", XmlConvert.ToString(_guid));
            writer.WriteElementString("ParentGuid", XmlConvert.ToString(_parentGuid));
            writer.WriteElementString("PriorityID", XmlConvert.ToString(_priorityId));
            writer.WriteElementString("Name", _name);
            if (!string.IsNullOrEmpty(_notes)) {
                writer.WriteElementString("Notes", _notes);
            }
            // Unspecified mode writes the clock time with no offset, so the value is sent exactly
            // as stored.
            writer.WriteElementString("Start", XmlConvert.ToString(_start, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("Finish", XmlConvert.ToString(_finish, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("Duration", XmlConvert.ToString(_duration));
            // ActualStart and ActualFinish are left out entirely when they have no value.
            if (_actualStart.HasValue) {
                writer.WriteElementString("ActualStart", XmlConvert.ToString(_actualStart.Value, XmlDateTimeSerializationMode.Unspecified));
            }
            if (_actualFinish.HasValue) {
                writer.WriteElementString("ActualFinish", XmlConvert.ToString(_actualFinish.Value, XmlDateTimeSerializationMode.Unspecified));
            }
            writer.WriteElementString("Work", XmlConvert.ToString(_work));
            writer.WriteElementString("Cost", XmlConvert.ToString(_cost));
            writer.WriteElementString("OvertimeWork", XmlConvert.ToString(_overtimeWork));
            writer.WriteElementString("OvertimeCost", XmlConvert.ToString(_overtimeCost));
            writer.WriteElementString("ActualWork", XmlConvert.ToString(_actualWork));
            writer.WriteElementString("ActualCost", XmlConvert.ToString(_actualCost));
            writer.WriteElementString("ActualDuration", XmlConvert.ToString(_actualDuration));
            writer.WriteElementString("ActualOvertimeWork", XmlConvert.ToString(_actualOvertimeWork));
            writer.WriteElementString("ActualOvertimeCost", XmlConvert.ToString(_actualOvertimeCost));
            writer.WriteElementString("RemainingWork", XmlConvert.ToString(_remainingWork));
            writer.WriteElementString("RemainingCost", XmlConvert.ToString(_remainingCost));
            writer.WriteElementString("RemainingDuration", XmlConvert.ToString(_remainingDuration));
            writer.WriteElementString("RemainingOvertimeWork", XmlConvert.ToString(_remainingOvertimeWork));
            writer.WriteElementString("RemainingOvertimeCost", XmlConvert.ToString(_remainingOvertimeCost));
            writer.WriteElementString("PercentComplete", XmlConvert.ToString(_percentComplete));
            writer.WriteElementString("PercentWorkComplete", XmlConvert.ToString(_percentWorkComplete));
            writer.WriteElementString("Milestone", XmlConvert.ToString(_milestone));
            writer.WriteElementString("Estimated", XmlConvert.ToString(_estimated));
            writer.WriteElementString("WBS", _wbs);
            // _index is also written under the name ID, so when _id has a value the element
            // contains two ID elements: the database id first and _index last.
            writer.WriteElementString("ID", XmlConvert.ToString(_index));
            writer.WriteEndElement();
        }

        /// <summary>
        /// Registers the task in the reader's Context for the duration of the read, so lookups of
        /// MsTask in that Context, including those made while Assignment children are parsed,
        /// return this instance. The finally block removes the registration even when parsing
        /// throws. Any child name not listed below throws InvalidOperationException.
        /// </summary>
        public void ReadXml(XmlReader reader) {
            Context.Add<MsTask>(reader, this);
            try {
                reader.MoveToContent();
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Task") {
                    throw new InvalidOperationException("unknown tag");
                }

                reader.ReadStartElement();
                reader.MoveToContent();
                while ((reader.NodeType == XmlNodeType.Element)) {
                    switch ((reader.LocalName)) {
                        case "UniqueID":
                            this._uniqueId = global::System.Xml.XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "Guid":
                            this._guid = global::System.Xml.XmlConvert.ToGuid(reader.ReadElementString());
                            break;
                        case "ParentGuid":
                            this._parentGuid = global::System.Xml.XmlConvert.ToGuid(reader.ReadElementString());
                            break;
                        case "Name":
                            this._name = reader.ReadElementString();
                            break;
                        case "Notes":
                            this._notes = reader.ReadElementString();
                            break;
                        case "Start":
                            // Local mode gives DateTime values of Local kind. A text that carries
                            // an offset is converted to local time; one without an offset is taken
                            // as local.
                            this._start = global::System.Xml.XmlConvert.ToDateTime(reader.ReadElementString(), global::System.Xml.XmlDateTimeSerializationMode.Local);
                            break;
                        case "Finish":
                            this._finish = global::System.Xml.XmlConvert.ToDateTime(reader.ReadElementString(), global::System.Xml.XmlDateTimeSerializationMode.Local);
                            break;
                        case "Duration":
                            this._duration = global::System.Xml.XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        // The input calls this element Priority, while WriteXml and SyncWriteXml
                        // emit it as PriorityID.
                        case "Priority":
                            this._priorityId = global::System.Xml.XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "ActualStart":
                            this._actualStart = global::System.Xml.XmlConvert.ToDateTime(reader.ReadElementString(), global::System.Xml.XmlDateTimeSerializationMode.Local);
                            break;
                        case "ActualFinish":
                            this._actualFinish = global::System.Xml.XmlConvert.ToDateTime(reader.ReadElementString(), global::System.Xml.XmlDateTimeSerializationMode.Local);
                            break;
                        case "Work":
                            this._work = global::System.Xml.XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "Cost":
                            this._cost = global::System.Xml.XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "OvertimeWork":
                            this._overtimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "OvertimeCost":
                            this._overtimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "ActualWork":
                            this._actualWork = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "ActualCost":
                            this._actualCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "ActualDuration":
                            this._actualDuration = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "ActualOvertimeWork":
                            this._actualOvertimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "ActualOvertimeCost":
                            this._actualOvertimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "RemainingWork":
                            this._remainingWork = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "RemainingCost":
                            this._remainingCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "RemainingDuration":
                            this._remainingDuration = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "RemainingOvertimeWork":
                            this._remainingOvertimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "RemainingOvertimeCost":
                            this._remainingOvertimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "PercentComplete":
                            this._percentComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                            break;
                        case "PercentWorkComplete":
                            this._percentWorkComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                            break;
                        case "Milestone":
                            this._milestone = XmlConvert.ToBoolean(reader.ReadElementString());
                            break;
                        case "Estimated":
                            this._estimated = XmlConvert.ToBoolean(reader.ReadElementString());
                            break;
                        case "WBS":
                            this._wbs = reader.ReadElementString();
                            break;
                        // Every ID element is assigned to _index, so when several appear the last
                        // one wins; Id itself is never set from XML.
                        case "ID":
                            this._index = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        // Each Assignment child is parsed by a new MsAssignment at the reader's
                        // current position and then appended, so assignments keep their document
                        // order.
                        case "Assignment":
                            var assignment = new MsAssignment();
                            assignment.ReadXml(reader);
                            this.Assignments.Add(assignment);
                            break;
                        default:
                            throw new InvalidOperationException("unknown tag");
                    }

                    reader.MoveToContent();
                }
                reader.ReadEndElement();
                // Taken only after the whole element has been consumed; it needs an MsProject
                // registered for this reader.
                _project = Context.Get<MsProject>(reader);
            }
            finally {
                Context.Remove<MsTask>(reader, this);
            }
        }

        public override string ToString() {
            return string.Format("Task: '{0}' - {1}", Name, Guid);
        }


        /// <summary>
        /// The element is named after the runtime type, with the Guid as an attribute. Reading
        /// Assignments here creates an empty collection when there is none, so a task without
        /// assignments writes no assignment children.
        /// </summary>
        public void SyncWriteXml(XmlWriter writer) {
            writer.WriteStartElement(GetType().Name);
            writer.WriteAttributeString("Guid", XmlConvert.ToString(_guid));
            writer.WriteElementString("PriorityID", XmlConvert.ToString(_priorityId));
            writer.WriteElementString("TimeEntriesCount", XmlConvert.ToString(_timeEntriesCount));
            foreach (MsAssignment assignment in Assignments) {
                assignment.SyncWriteXml(writer);
            }
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// The constructor is internal, so only this assembly creates instances; no lookups are added
    /// beyond those of Collection&lt;T&gt;.
    /// </summary>
    public class MsTaskCollection : System.Collections.ObjectModel.Collection<MsTask> {
        internal MsTaskCollection() {
        }
    }
}
