/*
 * Holds one resource-to-task assignment with its work, cost and timephased values. ReadXml fills
 * the fields from an Assignment element and takes its owning task from Context, which needs an
 * MsTask registered for the same reader. WriteXml serializes the fields and timephased lists, and
 * Save sends that XML to the pjm6MsAssignmentUpdate procedure and keeps the returned ID.
 * SyncWriteXml writes a smaller element identified by Guid. Resource lookups go through the owning
 * task's project, so WriteXml, Save and ToString need the task set.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Garrotro.Adf;

namespace Garrotro.ProjectMate.MspIntegration
{
    public class MsAssignment
    {
        /// <summary>
        /// Set only at the end of ReadXml, from the MsTask registered in Context for the same
        /// reader. Task has no setter.
        /// </summary>
        MsTask _task;
        /// <summary>
        /// Null until Save gets an ID back or Id is assigned. WriteXml leaves out the ID element
        /// while it is null.
        /// </summary>
        int? _id;
        int _uniqueId;
        /// <summary>
        /// Stays Guid.Empty until the Guid element is read or the property is set.
        /// </summary>
        Guid _guid = Guid.Empty;
        double _units;
        double _work;
        double _cost;
        double _overtimeWork;
        double _overtimeCost;
        double _actualWork;
        double _actualCost;
        double _actualOvertimeWork;
        double _actualOvertimeCost;
        double _remainingCost;
        double _remainingWork;
        double _remainingOvertimeWork;
        double _remainingOvertimeCost;
        decimal _percentWorkComplete;

        /// <summary>
        /// Holds the kind of the last Work or OvertimeWork wrapper entered in ReadTimephasedData,
        /// exposed internally through TimeScaleValueType. It keeps the last value after reading
        /// ends.
        /// </summary>
        TimeScaleValueType _timeScaleValueType;

        /// <summary>
        /// Values are grouped by each value's own ValueType as they are read. A type's list exists
        /// only after a value of that type has been read.
        /// </summary>
        Dictionary<TimeScaleValueType, List<MsTimeScaleValue>> _timephasedData =
            new Dictionary<TimeScaleValueType, List<MsTimeScaleValue>>();

        /// <summary>
        /// Set only through the ActualStart and ActualFinish properties; neither XML method reads
        /// or writes these fields.
        /// </summary>
        DateTime _actualStart;
        DateTime _actualFinish;

        int _assignmetId;

        string _name;
        /// <summary>
        /// Filled from the ResourceUniqueID element. Resource, ResourceByUniqueID and WriteXml use
        /// it as the key into the project's Resources.
        /// </summary>
        int _resourceUniqueId;
        int _taskState;
        int _resourceType;

        /// <summary>
        /// Constructor
        /// </summary>
        public MsAssignment()
        {
        }

        /// <summary>
        /// Serializes through WriteXml into a string, logs the call, then passes that string as the
        /// only argument of pjm6MsAssignmentUpdate. WriteXml dereferences the task and its project,
        /// so calling Save with no task throws before the database is reached.
        /// </summary>
        public void Save()
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                WriteXml(writer);
            }
            // The log line carries the whole XML sent, so every value passed to the procedure can
            // be traced from the log.
            TextLog.LogMessage(String.Format("exec {0} params {1}", "pjm6MsAssignmentUpdate", sb));
            object reader = App.DataManager.ExecuteScalar("pjm6MsAssignmentUpdate", new Object[] { sb.ToString() });
            // A DBNull result leaves _id unchanged. Any other result is unboxed as int, so the
            // procedure must return an int.
            if (reader != DBNull.Value)
            {
                _id = (int)reader;
            }
        }

        #region Properties

        /// <summary>
        /// Replacing the dictionary also changes what TimeScaleWork, TimeScaleOvertimeWork and both
        /// writers read.
        /// </summary>
        public Dictionary<TimeScaleValueType, List<MsTimeScaleValue>> TimephasedData
        {
            get { return _timephasedData; }
            set { _timephasedData = value; }
        }

        /// <summary>
        /// Only SyncWriteXml writes Name, and ReadXml never sets it.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public int UniqueId
        {
            get { return _uniqueId; }
            set { _uniqueId = value; }
        }

        /// <summary>
        /// Only SyncWriteXml writes TaskPercentComplete; ReadXml and WriteXml do not touch it.
        /// </summary>
        public Decimal TaskPercentComplete { get; set; }

        public int TaskState
        {
            get { return _taskState; }
            set { _taskState = value; }
        }

        public int AssignmentId
        {
            get { return _assignmetId; }
            set { _assignmetId = value; }
        }

        public double ActualWork
        {
            get { return _actualWork; }
            set { _actualWork = value; }
        }
        
        /// <summary>
        /// Has no setter. Only ReadXml fills it, from the ResourceType element, and WriteXml does
        /// not write it back.
        /// </summary>
        public int ResourceType
        {
            get { return _resourceType; }
        }

        /// <summary>
        /// Current value of actual overtime work that has been performed 
        /// by the resource assigned to the task.
        /// </summary>
        public double ActualOvertimeWork
        {
            get { return _actualOvertimeWork; }
            set { _actualOvertimeWork = value; }
        }

        /// <summary>
        /// Current value of costs that have been incurred for work on the
        /// task to date by the resource assigned to the task.
        /// </summary>
        public double ActualCost
        {
            get { return _actualCost; }
            set { _actualCost = value; }
        }

        /// <summary>
        /// Current value of overtime costs that have been incurred for 
        /// work on the task to date by the resource assigned to the task.
        /// </summary>
        public double ActualOvertimeCost
        {
            get { return _actualOvertimeCost; }
            set { _actualOvertimeCost = value; }
        }

        /// <summary>
        /// For a completed task, the date on which the assigned resource actually started work on the task. 
        /// For a task in progress, the date on which the assigned resource actually started or is scheduled to start work on the task.
        /// </summary>
        public DateTime ActualStart
        {
            get { return _actualStart; }
            set { _actualStart = value; }
        }

        public DateTime ActualFinish
        {
            get { return _actualFinish; }
            set { _actualFinish = value; }
        }

        /// <summary>
        /// Current value of amount of work remaining after the resource's 
        /// latest timesheet or progress update is applied to the task.
        /// </summary>
        public double RemainingWork
        {
            get { return _remainingWork; }
            set { _remainingWork = value; }
        }

        /// <summary>
        /// Amount of overtime work remaining after the resource's latest 
        /// timesheet or progress update is applied to the task.
        /// </summary>
        public double RemainingOvertimeWork
        {
            get { return _remainingOvertimeWork; }
            set { _remainingOvertimeWork = value; }
        }

        /// <summary>
        /// Unlike Project, this dereferences Task without a null check, so it needs the assignment
        /// attached to a task. ResourceByUniqueID does the same lookup.
        /// </summary>
        public MsResource Resource
        {
            // This looks up the resource referenced by this assignment.
            get { return Task.Project.Resources[_resourceUniqueId]; }
        }

        public MsResource ResourceByUniqueID
        {
            get { return Task.Project.Resources[_resourceUniqueId]; }
        }

        public MsProject Project
        {
            get { return Task == null ? null : Task.Project; }
        }

        public MsTask Task
        {
            get { return _task; }
        }

        internal TimeScaleValueType TimeScaleValueType
        {
            get { return _timeScaleValueType; }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        /// <summary>
        /// ID (existing in ProjectMate)
        /// </summary>
        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }

        public double Work
        {
            get { return _work; }
            set { _work = value; }
        }

        public double OvertimeWork
        {
            get { return _overtimeWork; }
            set { _overtimeWork = value; }
        }

        /// <summary>
        /// Returns the live list when one exists, so changes to it change the assignment. Otherwise
        /// it returns a new empty array whose IList is fixed-size, so Add throws and nothing is
        /// stored.
        /// </summary>
        public IList<MsTimeScaleValue> TimeScaleWork
        {
            get
            {
                List<MsTimeScaleValue> list;
                if (_timephasedData.TryGetValue(TimeScaleValueType.Work, out list))
                    return list;
                else return new MsTimeScaleValue[0];
            }
        }

        public IList<MsTimeScaleValue> TimeScaleOvertimeWork
        {
            get
            {
                List<MsTimeScaleValue> list;
                if (_timephasedData.TryGetValue(TimeScaleValueType.OvertimeWork, out list))
                    return list;
                else return new MsTimeScaleValue[0];
            }
        }
        #endregion

        #region ReadWrite Methods
        /// <summary>
        /// Writes the fields in a fixed order. Inside TimephasedData the work values come before
        /// the overtime values, and each MsTimeScaleValue writes its own element. Name, TaskState,
        /// ResourceType and the actual dates are not written.
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Assignment");
            writer.WriteElementString("ProjectID", XmlConvert.ToString(_task.Project.Id.Value));
            writer.WriteElementString("ProjectGuid", XmlConvert.ToString(Project.Guid));
            writer.WriteElementString("TaskGuid", XmlConvert.ToString(Task.Guid));
            writer.WriteElementString("ResourceUnigueID", XmlConvert.ToString(_resourceUniqueId));
            writer.WriteElementString("ResourceGuid", XmlConvert.ToString(ResourceByUniqueID.Guid));
            if (_id != null)
                writer.WriteElementString("ID", XmlConvert.ToString(_id.Value));
            writer.WriteElementString("UniqueID", XmlConvert.ToString(_uniqueId));
            writer.WriteElementString("Guid", XmlConvert.ToString(_guid));
			writer.WriteElementString("Units", XmlConvert.ToString(_units));
            writer.WriteElementString("Work", XmlConvert.ToString(_work));
            writer.WriteElementString("Cost", XmlConvert.ToString(_cost));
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
            // XmlConvert produces culture-independent text; for example 12.5 becomes "12.5"
            // whatever the machine's decimal separator.
            writer.WriteElementString("PercentWorkComplete", XmlConvert.ToString(_percentWorkComplete));
			
            #region Timephased Data
            writer.WriteStartElement("TimephasedData");
            foreach (MsTimeScaleValue timephased in TimeScaleWork)
            {
                timephased.WriteXml(writer);
            }
            foreach (MsTimeScaleValue timephased in TimeScaleOvertimeWork)
            {
                timephased.WriteXml(writer);
            }
            writer.WriteEndElement();
            #endregion

            writer.WriteEndElement();
        }

        /// <summary>
        /// Registers this object in Context before parsing and removes it in finally, so code run
        /// during parsing can find it with Context.Get&lt;MsAssignment&gt;. The entry is removed
        /// even when the read fails. Child elements may appear in any order, a repeated element
        /// overwrites the earlier value, and any unlisted element throws.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            Context.Add(reader, this);
            try
            {
                reader.MoveToContent();
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Assignment")
                    throw new InvalidOperationException("unknown tag");
                reader.ReadStartElement();
                // MoveToContent skips whitespace and comments, so the loop test sees either the
                // next child element or the closing tag.
                reader.MoveToContent();
                while (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "UniqueID":
                            _uniqueId = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "Guid":
                            _guid = XmlConvert.ToGuid(reader.ReadElementString());
                            break;
						case "ResourceUniqueID":
							_resourceUniqueId = XmlConvert.ToInt32(reader.ReadElementString());
							break;
						case "Units":
							_units = XmlConvert.ToDouble(reader.ReadElementString());
							break;
						case "ResourceType":
							_resourceType = XmlConvert.ToInt32(reader.ReadElementString());
							break;
						case "Work":
							_work = XmlConvert.ToDouble(reader.ReadElementString());
							break;
						case "Cost":
							_cost = XmlConvert.ToDouble(reader.ReadElementString());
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
                            // PercentWorkComplete is parsed as decimal to match its field; the
                            // other amounts are doubles.
                            _percentWorkComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                            break;
                        case "TimephasedData":
                            ReadTimephasedData(reader);
                            break;
                        default:
                            throw new InvalidOperationException("unknown tag");
                    }
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
                // Needs an MsTask registered for this same reader. If none is registered Get
                // throws, and the finally still unregisters this assignment.
                _task = Context.Get<MsTask>(reader);
            } finally
            {
                Context.Remove(reader, this);
            }
        }

        /// <summary>
        /// Reads the TimephasedData element. Any child other than Work or OvertimeWork throws
        /// InvalidOperationException.
        /// </summary>
        private void ReadTimephasedData(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "TimephasedData")
                throw new InvalidOperationException("unknown tag");
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                // work/overtimework
                if (reader.LocalName == "Work") _timeScaleValueType = TimeScaleValueType.Work;
                else if (reader.LocalName == "OvertimeWork") _timeScaleValueType = TimeScaleValueType.OvertimeWork;
                else throw new InvalidOperationException();
                // IsEmptyElement must be captured before ReadStartElement. For an empty wrapper
                // such as <Work/>, ReadStartElement consumes the whole element, so its end tag is
                // read only when the wrapper is not empty.
                bool isEmptyElement = reader.IsEmptyElement;
                // чтение
                reader.ReadStartElement();
                // чтение списка
                if (!isEmptyElement)
                {
                    // ReadTimeScaleValues stops at the first node that is not an element, which
                    // here is the wrapper's end tag.
                    ReadTimeScaleValues(reader);
                    reader.MoveToContent();
                    // закрытие work/overtimework
                    reader.ReadEndElement();
                }
                // следующая итерация
                reader.MoveToContent();
            }
            // закрытие собственного имени
            reader.ReadEndElement();
        }

        /// <summary>
        /// Needs at least one child element, and each must be TimeScaleValue. Values are filed by
        /// the ValueType each MsTimeScaleValue reports after its ReadXml, not by the enclosing
        /// wrapper. A list is created the first time a type appears.
        /// </summary>
        private void ReadTimeScaleValues(XmlReader reader)
        {
            reader.MoveToContent();
            if (reader.NodeType != XmlNodeType.Element)
                throw new InvalidOperationException("unknown tag");
            while (reader.NodeType == XmlNodeType.Element)
            {
                if (reader.LocalName == "TimeScaleValue")
                {
                    MsTimeScaleValue obj = new MsTimeScaleValue();
                    obj.ReadXml(reader);
                    List<MsTimeScaleValue> list;
                    if (!_timephasedData.TryGetValue(obj.ValueType, out list))
                    {
                        list = new List<MsTimeScaleValue>();
                        _timephasedData.Add(obj.ValueType, list);
                    }
                    list.Add(obj);
                }
                else
                {
                    throw new InvalidOperationException("unknow tag");
                }
                reader.MoveToContent();
            }
        }
        #endregion

        /// <summary>
        /// Resource dereferences Task.Project, so this needs the task set.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Assignment: {0} - {1}", Task, Resource);
        }

        #region Синхронизация
        /// <summary>
        /// Uses the runtime type name as the element name, so a derived class writes its own name,
        /// and puts the identity in a Guid attribute. Unlike WriteXml, overtime values come before
        /// work values, values are not wrapped in TimephasedData, and task state and task percent
        /// are included.
        /// </summary>
        public void SyncWriteXml(XmlWriter writer)
        {
            writer.WriteStartElement(GetType().Name);
            writer.WriteAttributeString("Guid", XmlConvert.ToString(_guid));

            // записываем собственное имя
            writer.WriteElementString("Name", _name);

            #region Timephased Data
            // ContainsKey guards the indexer, which would throw KeyNotFoundException for a type
            // with no list.
            if (_timephasedData.ContainsKey(TimeScaleValueType.OvertimeWork))
            {
                foreach (MsTimeScaleValue timephased in _timephasedData[TimeScaleValueType.OvertimeWork])
                {
                    timephased.WriteXml(writer);
                }
            }
            if (_timephasedData.ContainsKey(TimeScaleValueType.Work))
            {
                foreach (MsTimeScaleValue timephased in _timephasedData[TimeScaleValueType.Work])
                {
                    timephased.WriteXml(writer);
                }
            }
            writer.WriteElementString("Work", XmlConvert.ToString(_work));
            writer.WriteElementString("OvertimeWork", XmlConvert.ToString(_overtimeWork));
            #endregion
            writer.WriteElementString("TaskState", XmlConvert.ToString(_taskState));
            writer.WriteElementString("ActualWork", XmlConvert.ToString(_actualWork));
            writer.WriteElementString("ActualOvertimeWork", XmlConvert.ToString(_actualOvertimeWork));
            // TaskPercentComplete is written under the name TaskPercentWorkComplete and is
            // separate from _percentWorkComplete.
            writer.WriteElementString("TaskPercentWorkComplete", XmlConvert.ToString(TaskPercentComplete));
            writer.WriteElementString("RemainingWork", XmlConvert.ToString(_remainingWork));
            writer.WriteElementString("RemainingOvertimeWork", XmlConvert.ToString(_remainingOvertimeWork));

            writer.WriteEndElement();
        }
        #endregion
    }
}
