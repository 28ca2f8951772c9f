/*
 * Holds one Microsoft Project project in memory: its scheduling, cost and currency settings plus
 * its tasks, resources and subprojects. ReadXml fills the object from a Project XML element and
 * hands nested Resource, Task and Subproject elements to their own readers. Save writes the
 * project back out through WriteXml and sends it to the pjm6MsProjectUpdate stored procedure. It
 * then stores the IDs the database returns, passes document properties to the provider and links a
 * document item. SyncWriteData and CheckOutWriteData write a shorter form, and all of these raise
 * the SyncProgress event with ItemsCount as the total.
 */
using System;
using System.Xml.XPath;
using System.Xml;
using System.IO;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.Text;
using Garrotro.Adf;
using Garrotro.Adf.Data;
using Garrotro.ProjectMate.MspIntegration.Properties;
using Garrotro.ProjectMate.Folder;

namespace Garrotro.ProjectMate.MspIntegration
{
    /// <summary>
    /// Values are filled by ReadXml or by the property setters. Save and SyncWriteData need
    /// ProjectId to be set (by Save itself or by a DocumentProperty element), because they read
    /// _projectId.Value.
    /// </summary>
    public class MsProject
    {
        // сообщение о ходе работы
        private  NotiryProgressHandler _syncProgress;
        /// <summary>
        /// Handlers are added and removed without a lock, by a compare-and-swap loop on
        /// _syncProgress, so subscribers on different threads do not overwrite each other's
        /// changes.
        /// </summary>
        public event NotiryProgressHandler SyncProgress
        {
            add
            {
                NotiryProgressHandler expected;
                NotiryProgressHandler handler = _syncProgress;
                // Delegate.Combine builds a new invocation list and leaves the old one unchanged.
                // If another thread replaced _syncProgress after it was read, CompareExchange
                // returns that newer value, which differs from expected, and the loop retries on
                // top of it.
                do
                {
                    expected = handler;
                    NotiryProgressHandler combined = (NotiryProgressHandler)
                        Delegate.Combine(expected, value);
                    handler = Interlocked.CompareExchange<NotiryProgressHandler>
                                (ref _syncProgress, combined, expected);
                }
                while (handler != expected);
            }
            remove
            {
                NotiryProgressHandler expected;
                NotiryProgressHandler handler = _syncProgress;
                do
                {
                    expected = handler;
                    // Delegate.Remove returns the list unchanged when value is not in it, and null
                    // when value was the only handler, which leaves the event with no subscribers.
                    // The loop then retries exactly as in add.
                    NotiryProgressHandler remaining = (NotiryProgressHandler)
                        Delegate.Remove(expected, value);
                    handler = Interlocked.CompareExchange<NotiryProgressHandler>
                                (ref _syncProgress, remaining, expected);
                }
                while (handler != expected);
            }
        }

        /// <summary>
        /// The sender argument is not passed on; subscribers always receive this project as the
        /// sender. With no subscribers, nothing happens.
        /// </summary>
        public void NotifyProgress(object sender, NotifyProgressArgs e)
        {

            if (_syncProgress != null)
            {
                _syncProgress(this, e);
            }
        }

        /// <summary>
        /// Sends a message-only progress notice, with no total and no operation set.
        /// </summary>
        public void NotifyProgress(string text)
        {
            NotifyProgress(this, new NotifyProgressArgs(text));
        }

        /// <summary>
        /// Save appends the IDs from the second and third result tables to the resource and task
        /// lists without clearing them first, so each call to Save adds its rows after the ones
        /// already there.
        /// </summary>
        private List<int> _oldResourcesId = new List<int>();
        private List<int> _oldTasksId = new List<int>();
        private List<int> _oldSubprojectsId = new List<int>();
        public List<int> OldResourcesId
        {
            get { return _oldResourcesId; }
        }
        public List<int> OldTasksId
        {
            get { return _oldTasksId; }
        }
        public List<int> OldSubprojectsId
        {
            get { return _oldSubprojectsId; }
        }
        private int? _id;
        public int? Id
        {
            get { return _id; }
            set { _id = value; }
        }
        private Guid _guid;
        private int _uniqueId;
        /// <summary>
        /// Static, so one list is shared by every MsProject instance rather than held per project.
        /// </summary>
        public static List<int> ProjectsId = new List<int>();
        private int _priorityId;
        private string _currencyCode;
        private string _name;
        private string _fullName;
        private string _notes;
        private string _currencySymbol;
        private short _currencyDigits;
        private int _currencySymbolPosition;
        private int _startWeekOn;
        private int _startYearIn;
        private short _daysPerMonth;
        private double _hoursPerDay;
        private double _hoursPerWeek;
        private double _fixedCost;
        private bool _fixedDuration;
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
        private DateTime _fileCreateDate;
        private MsTaskCollection _tasks;
        private MsResourceCollection _resources;
        private MsSubprojectCollection _subprojects;
        private int? _projectId;
        private int? _parentId;
        private IDataItem _documentItem;
        public IDataItem DocumentItem
        {
            get { return _documentItem; }
            set { _documentItem = value; }
        }

        private Guid _databaseGuid;
        private Guid? _parentSummaryGuid;
        private string _folderName;
        public string FolderName
        {
            get { return _folderName; }
            set { _folderName = value; }
        }
        public int PriorityId
        {
            get { return _priorityId; }
            set { _priorityId = value; }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        public string FullName
        {
            get { return _fullName; }
            set { _fullName = value; }
        }

        public Guid DatabaseGuid
        {
            get { return _databaseGuid; }
            set { _databaseGuid = value; }
        }
        /// <summary>
        /// Gives the total number of progress steps that the writers report against. Outside
        /// CheckOut mode it is one step per resource, task and subproject, for example 3 + 10 + 2 =
        /// 15. In CheckOut mode only subprojects count, with a minimum of 1 so the total is never
        /// zero. Reading it creates the collections if they do not exist yet.
        /// </summary>
        public int ItemsCount
        {
            get {
                if (ProjectProvider.OperationMode != OperationMode.CheckOut)
                    return Resources.Count + Tasks.Count + Subprojects.Count;
                else
                    return Subprojects.Count > 0 ? Subprojects.Count : 1; ;
            }
        }
       

        /// <summary>
        /// The order of steps matters: the database call assigns _projectId, _id and _databaseGuid.
        /// PrepareDocumentProperties and the pjm6UpdateDocumentItemID call then rely on those
        /// values.
        /// </summary>
        public void Save(ProjectProvider provider)
        {
            // Applies the same RUR-to-RUB mapping that ReadXml applies to CurrencyCode, so the
            // symbol and the code can be compared.
            string currencyCode = _currencySymbol == "RUR" ? "RUB" : _currencySymbol;
            // The currency lookup runs only when the mapped symbol equals the stored currency
            // code; otherwise Save goes on without checking.
            if (currencyCode == _currencyCode)
            {
                
                // Single quotes are doubled before the code is placed in the filter string, so a
                // code such as O'X becomes O''X and cannot end the quoted literal early. A DBNull
                // result means no active currency row matched, and Save stops with an exception
                // before anything is written.
                object currency = App.ComboDataSources.LookUp("Currency", "Code",
                    string.Format("State = 1 AND Code ='{0}'", (currencyCode ?? string.Empty).Replace("'", "''")));
                if (currency == DBNull.Value)
                {
                    throw new InvalidOperationException(Properties.Resources.CurrencySumbolBad);
                }
            }
            StringBuilder sb = new StringBuilder();
            // The writer is disposed before sb is read, which flushes all of the XML into the
            // builder.
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                WriteXml(writer);
            }
           
            // The Init notice starts the progress display with ItemsCount as its total.
            NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmUpdateData, ItemsCount,
                NotifyProgressArgs.ProgressOperation.Init));
            // The full XML parameter goes to the text log, so the log grows with the size of the
            // project.
            TextLog.LogMessage(string.Format("exec {0} params {1}", "pjm6MsProjectUpdate", sb));
            // The code expects at least three result tables. Table 0 has a first row with
            // ProjectID, ID, Instance, Number and DocumentItemID; tables 1 and 2 hold resource and
            // task IDs in their first column. The int and Guid casts below throw if those cells
            // are DBNull.
            DataSet ds = App.DataManager.ExecuteDataSet("pjm6MsProjectUpdate", sb.ToString());
            _projectId = (int)ds.Tables[0].Rows[0]["ProjectID"];
            _id = (int)ds.Tables[0].Rows[0]["ID"];
            _databaseGuid = (Guid)ds.Tables[0].Rows[0]["Instance"];
            // The project name is replaced by the Number value the database returns.
            _name = ds.Tables[0].Rows[0]["Number"].ToString();
            object documentItemId = ds.Tables[0].Rows[0]["DocumentItemID"];
            NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmUpdateData, ItemsCount));
            // This step must come after _projectId is set above, because PrepareDocumentProperties
            // reads _projectId.Value.
            StringBuilder sbd = PrepareDocumentProperties();
            using (TextReader textReader = new StringReader(sbd.ToString()))
            using (XmlReader reader = XmlReader.Create(textReader))
            {
                provider.ReadDocumentProperties(reader);
            }
            // When the project has no document item yet, a file is created from FullName and its
            // ID is stored against this project's ID. After that, the lookup below finds the new
            // item.
            if (documentItemId == DBNull.Value)
            {
                documentItemId = GarbageCollection.CreateFile(FullName);
                App.DataManager.ExecuteNonQuery("pjm6UpdateDocumentItemID", Id, documentItemId);
            }

            _documentItem = App.DocumentManager.Documents["Pjm5.DocumentItem"].GetByID(documentItemId);
            DataTable resources = ds.Tables[1];
            // Only column 0 of each row is read, and it must hold an int.
            foreach (DataRow resource in resources.Rows)
            	OldResourcesId.Add((int)resource[0]);
			DataTable tasks = ds.Tables[2];
            foreach (DataRow task in tasks.Rows)
                OldTasksId.Add((int)task[0]);
        }

        /// <summary>
        /// Builds a small DocumentProperties element holding ProjectID and DatabaseGuid for the
        /// provider to read. It throws InvalidOperationException if _projectId is still null.
        /// </summary>
        private StringBuilder PrepareDocumentProperties()
        {
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb))
            {
                writer.WriteStartElement("DocumentProperties");
                    writer.WriteElementString("ProjectID", XmlConvert.ToString(_projectId.Value));
                    writer.WriteElementString("DatabaseGuid", XmlConvert.ToString(_databaseGuid));  
                writer.WriteEndElement();
            }
            return sb;
        }
        public DateTime FileCreateDate
        {
            get { return _fileCreateDate; }
            set { _fileCreateDate = value; }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string CurrencySymbol
        {
            get { return _currencySymbol; }
        }
        public int CurrencySymbolPosition
        {
            get { return _currencySymbolPosition; }
        }
        public int CurrencyDigits
        {
            get { return _currencyDigits;}
        }
        public string CurrencyCode
        {
            get { return _currencyCode;}
            set { _currencyCode = value;}
        }
        public int? ParentId
        {
            get { return _parentId; }
            set { _parentId = value; }
        }
        public Guid? ParentSummaryGuid
        {
            get { return _parentSummaryGuid; }
            set { _parentSummaryGuid = value; }
        }
        public int? ProjectId
        {
            get { return _projectId; }
            set { _projectId = value; }
        }
        /// <summary>
        /// The three collections are created on first access, so callers never get null and ReadXml
        /// can add to them directly.
        /// </summary>
        public MsTaskCollection Tasks
        {
            get {
                if (_tasks == null)
                    _tasks = new MsTaskCollection();
                return _tasks;
            }
        }

        public MsResourceCollection Resources
        {
            get {
                if (_resources == null)
                    _resources = new MsResourceCollection();
                return _resources;
            }
        }
        public MsSubprojectCollection Subprojects
        {
            get {
                if (_subprojects == null)
                    _subprojects = new MsSubprojectCollection();
                return _subprojects;
            }
        }

        /// <summary>
        /// Writes a Project element for the update procedure. Doubles, integers and decimals go
        /// through XmlConvert, so they are written in invariant format whatever the current
        /// culture. ProjectID, ParentID, ParentSummaryGuid, Notes, ActualStart and ActualFinish are
        /// left out when they are null (or, for Notes, empty).
        /// </summary>
        public void WriteXml(XmlWriter writer)
        {
            writer.WriteStartElement("Project");
            // UniqueID is written as the value read from the file, so the database receives
            // Project's own identifier next to the Guid.
            writer.WriteElementString("UniqueID", XmlConvert.ToString(_uniqueId));
            writer.WriteElementString("Guid", XmlConvert.ToString(_guid));
            writer.WriteElementString("PriorityID", XmlConvert.ToString(_priorityId));
            if (ProjectId != null)
                writer.WriteElementString("ProjectID", XmlConvert.ToString(ProjectId.Value));
            if (DatabaseGuid != null)
                writer.WriteElementString("DatabaseGuid", XmlConvert.ToString(_databaseGuid));
            if (_parentId != null)
                writer.WriteElementString("ParentID", XmlConvert.ToString(_parentId.Value));
            if (_parentSummaryGuid != null)
                writer.WriteElementString("ParentSummaryGuid", XmlConvert.ToString(_parentSummaryGuid.Value));
            writer.WriteElementString("CurrencyCode", _currencyCode);
            writer.WriteElementString("Name", _name);
            writer.WriteElementString("FullName", _fullName);
            if (!string.IsNullOrEmpty(_notes))
            writer.WriteElementString("Notes", _notes);
            writer.WriteElementString("CurrencySymbol", _currencySymbol);
            writer.WriteElementString("CurrencyDigits", XmlConvert.ToString(_currencyDigits));
            writer.WriteElementString("CurrencySymbolPosition", XmlConvert.ToString(_currencySymbolPosition));
            writer.WriteElementString("StartWeekOn", XmlConvert.ToString(_startWeekOn));
            writer.WriteElementString("StartYearIn", XmlConvert.ToString(_startYearIn));
            writer.WriteElementString("DaysPerMonth", XmlConvert.ToString(_daysPerMonth));
            writer.WriteElementString("HoursPerDay", XmlConvert.ToString(_hoursPerDay));
            writer.WriteElementString("HoursPerWeek", XmlConvert.ToString(_hoursPerWeek));
            writer.WriteElementString("FixedCost", XmlConvert.ToString(_fixedCost));
            writer.WriteElementString("FixedDuration", XmlConvert.ToString(_fixedDuration));
            // Unspecified mode writes the date and time with no time-zone offset.
            writer.WriteElementString("Start", XmlConvert.ToString(_start, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("Finish", XmlConvert.ToString(_finish, XmlDateTimeSerializationMode.Unspecified));
            writer.WriteElementString("Duration", XmlConvert.ToString(_duration));
            if (_actualStart != null)
                writer.WriteElementString("ActualStart", XmlConvert.ToString(_actualStart.Value, XmlDateTimeSerializationMode.Unspecified));
            if (_actualFinish != null)
                writer.WriteElementString("ActualFinish", XmlConvert.ToString(_actualFinish.Value, XmlDateTimeSerializationMode.Unspecified));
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
            // The file version comes from the static ProjectProvider.Version: "11.0" only for Project2003,
            // "12.0" for every other version.
            writer.WriteElementString("FileVersion", ProjectProvider.Version == DocumentVersion.Project2003 ?  "11.0" : "12.0");
            writer.WriteEndElement();
        }

        /// <summary>
        /// Reads a Project element made of flat child elements in any order. Each case must consume
        /// exactly its own element, and any element name not listed here throws. Some names differ
        /// from the ones WriteXml writes: Priority instead of PriorityID, and ProjectStart and
        /// ProjectFinish instead of Start and Finish.
        /// </summary>
        public void ReadXml(XmlReader reader)
        {
            // The project is registered in Context for the length of the read. The finally block
            // removes it even when parsing throws.
            Context.Add<MsProject>(reader, this);
            try
            {
                reader.MoveToContent();
                // The first content node must be a Project start element; anything else is
                // rejected before any field changes.
                if (reader.NodeType != XmlNodeType.Element || reader.LocalName != "Project")
                    throw new InvalidOperationException("unknown tag");
                reader.ReadStartElement();
                reader.MoveToContent();
                // The loop runs while the current node is a child start element and ends at
                // Project's end tag. MoveToContent at the bottom of each pass skips whitespace and
                // comments between children.
                while (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "Guid":
                            // new Guid accepts the usual hyphenated text forms and throws
                            // FormatException on anything else.
                            _guid = new Guid(reader.ReadElementString());
                            break;
                        case "UniqueID":
                            _uniqueId = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "Name":
                            _name = reader.ReadElementString();
                            break;
                        case "FullName":
                            _fullName = reader.ReadElementString();
                            break;
                        case "Notes":
                            _notes = reader.ReadElementString();
                            break;
                        case "CurrencyCode":
                            _currencyCode = reader.ReadElementString();
                            // Maps RUR to RUB, so Save's currency check and lookup work with the
                            // RUB code.
                            if (_currencyCode == "RUR") _currencyCode = "RUB";
                            break;
                        case "CurrencySymbol":
                            _currencySymbol = reader.ReadElementString();
                            break;
                        case "CurrencyDigits":
                            _currencyDigits = XmlConvert.ToInt16(reader.ReadElementString());
                            break;
                        case "CurrencySymbolPosition":
                            _currencySymbolPosition = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "StartWeekOn":
                            _startWeekOn = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "StartYearIn":
                            _startYearIn = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "DaysPerMonth":
                            _daysPerMonth = XmlConvert.ToInt16(reader.ReadElementString());
                            break;
                        case "HoursPerDay":
                            _hoursPerDay = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "HoursPerWeek":
                            _hoursPerWeek = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "Priority":
                            _priorityId = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "FixedCost":
                            _fixedCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "FixedDuration":
                            _fixedDuration = XmlConvert.ToBoolean(reader.ReadElementString());
                            break;
                        case "ProjectStart":
                            // Local mode converts a value that carries an offset or a Z suffix to
                            // local time; a value with no zone is taken as local.
                            _start = XmlConvert.ToDateTime(reader.ReadElementString(), XmlDateTimeSerializationMode.Local);
                            break;
                        case "ProjectFinish":
                            _finish = XmlConvert.ToDateTime(reader.ReadElementString(), XmlDateTimeSerializationMode.Local);
                            break;
                        case "Duration":
                            _duration = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "ActualStart":
                            // The actual dates stay null when the file has no ActualStart or
                            // ActualFinish element, and WriteXml then leaves them out too.
                            _actualStart = XmlConvert.ToDateTime(reader.ReadElementString(), XmlDateTimeSerializationMode.Local);
                            break;
                        case "ActualFinish":
                            _actualFinish = XmlConvert.ToDateTime(reader.ReadElementString(), XmlDateTimeSerializationMode.Local);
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
                        case "ActualDuration":
                            _actualDuration = XmlConvert.ToInt32(reader.ReadElementString());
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
                        case "RemainingDuration":
                            _remainingDuration = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "RemainingOvertimeWork":
                            _remainingOvertimeWork = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "RemainingOvertimeCost":
                            _remainingOvertimeCost = XmlConvert.ToDouble(reader.ReadElementString());
                            break;
                        case "PercentComplete":
                            _percentComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                            break;
                        case "PercentWorkComplete":
                            _percentWorkComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                            break;
                        // The child readers are given the reader positioned on their own start
                        // element and are expected to read through its end tag, so the outer loop
                        // can go on.
                        case "Resource":
                            {
                                MsResource resource = new MsResource();
                                resource.ReadXml(reader);
                                Resources.Add(resource);
                                break;
                            }
                        case "Task":
                            {
                                MsTask task = new MsTask();
                                task.ReadXml(reader);
                                Tasks.Add(task);
                                break;
                            }
                        case "Subproject":
                            {
                                MsSubproject subproject = new MsSubproject();
                                subproject.ReadXml(reader);
                                Subprojects.Add(subproject);
                                break;
                            }
                        // A DocumentProperty block carries the database IDs written by an earlier
                        // Save. Only ProjectID and DatabaseGuid are allowed inside it.
                        case "DocumentProperty":
                            {
                                reader.ReadStartElement();
                                reader.MoveToContent();
                                while (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (reader.LocalName)
                                    {
                                        case "ProjectID":
                                            int projectId = XmlConvert.ToInt32(reader.ReadElementString());
                                            // A held ID that differs from the file's ID raises a
                                            // project error and keeps the held value. For example,
                                            // held 5 and file 7 gives an error and stays 5, while
                                            // held null takes 7.
                                            if (ProjectId != null && projectId != ProjectId)
                                            {
                                                ProjectProvider.NotifyErrorSet(
                                                    new NotifyErrorArgs(ErrorType.Project));
                                            }
                                            else _projectId = projectId; 
                                            break;
                                        case "DatabaseGuid":
                                            Guid databaseGuid = XmlConvert.ToGuid(reader.ReadElementString());
                                            // The value in the file is taken when no GUID is held
                                            // yet (Guid.Empty) or when it equals the one held; a
                                            // different GUID already held raises the error.
                                            if (DatabaseGuid != Guid.Empty && DatabaseGuid != databaseGuid)
                                                ProjectProvider.NotifyErrorSet(
                                                    new NotifyErrorArgs(ErrorType.Project));    
                                            else _databaseGuid = databaseGuid;
                                            break;
                                        default:
                            // Any other element inside DocumentProperty ends the whole read with
                            // an exception.
                            throw new InvalidOperationException("unknown tag");
                                    }
                                    reader.MoveToContent();
                                }
                                // Consumes the DocumentProperty end tag, so the outer loop
                                // continues at the next sibling.
                                reader.ReadEndElement();
                                break;
                            }
                        default:
                            throw new InvalidOperationException("unknown tag");
                    }
                    reader.MoveToContent();
                }
                // Consumes Project's end tag, leaving the reader after the project element for the
                // caller.
                reader.ReadEndElement();
            }
            finally
            {
                Context.Remove<MsProject>(reader, this);
            }
        }

        /// <summary>
        /// Produces, for example, Project: 'Alpha' - followed by the Guid in its default hyphenated
        /// form.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Project: '{0}'" + " - {1}", Name, Guid);
        }

        /// <summary>
        /// Used in CheckOut mode, where ItemsCount counts only subprojects. It writes one progress
        /// tick per subproject after the Init notice.
        /// </summary>
        public void CheckOutWriteData(XmlWriter writer)
        {
            NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmPreparingData, ItemsCount, NotifyProgressArgs.ProgressOperation.Init));
            // The element name is the runtime type name, so a derived class would write a
            // different tag.
            writer.WriteStartElement(GetType().Name);
            // Writing an empty string closes the start tag, so the element gets a separate end tag
            // even when there are no subprojects.
            writer.WriteString(string.Empty);
            foreach (MsSubproject subproject in Subprojects)
            {
                subproject.SyncWriteXml(writer);
                NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmPreparingData, ItemsCount));
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Writes the identifying header fields and then every resource, task and subproject in
        /// that order. It gives one progress tick per item, which matches ItemsCount outside
        /// CheckOut mode. _projectId must already be set, or .Value throws before any child is
        /// written.
        /// </summary>
        public void SyncWriteData(XmlWriter writer)
        {
            NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmPreparingData, ItemsCount, NotifyProgressArgs.ProgressOperation.Init));
            writer.WriteStartElement(GetType().Name);
            writer.WriteElementString("Guid", XmlConvert.ToString(Guid));
            writer.WriteElementString("Name", _name);
            writer.WriteElementString("ProjectID", XmlConvert.ToString(_projectId.Value));
            writer.WriteElementString("CurrencyCode", _currencyCode);
            writer.WriteElementString("PriorityID", XmlConvert.ToString(_priorityId));
            writer.WriteElementString("DatabaseGuid", XmlConvert.ToString(_databaseGuid));
            foreach (MsResource resource in Resources)
            {
                resource.SyncWriteXml(writer);
                NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmPreparingData, ItemsCount));
            }
            foreach (MsTask task in Tasks)
            {
                task.SyncWriteXml(writer);
                NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmPreparingData, ItemsCount));
            }
            foreach (MsSubproject subproject in Subprojects)
            {
                subproject.SyncWriteXml(writer);
                NotifyProgress(this, new NotifyProgressArgs(Properties.Resources.PjmPreparingData, ItemsCount));
            }
            writer.WriteEndElement();
        }
    }
}
