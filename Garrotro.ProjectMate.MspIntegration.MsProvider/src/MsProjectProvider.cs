using System;
using System.Collections;
using System.Xml;
using Microsoft.Office.Interop.MSProject;

namespace Garrotro.ProjectMate.MspIntegration.Providers
{
    /// <summary>
    /// Reads and writes the project file at Properties["Path"] through MS Project: WriteXml gives it as the Project
    /// XML that MsProject.ReadXml reads, SyncReadData applies the MsProject XML of an export or a check-out to it and
    /// ReadDocumentProperties keeps the ProjectMate project ID and database GUID in its document properties.
    /// </summary>
    public class MsProjectProvider : ProjectProvider
    {
        public MsProjectProvider(IDictionary properties)
            : base(properties)
        {
        }

        public override void WriteXml(XmlWriter writer)
        {
            Application application = Open();
            try
            {
                Project project = application.ActiveProject;
                writer.WriteStartElement("Project");
                writer.WriteElementString("Guid", XmlConvert.ToString(project.Guid));
                writer.WriteElementString("Name", project.Name);
                writer.WriteElementString("FullName", project.FullName);
                writer.WriteElementString("CurrencyCode", project.CurrencyCode);
                writer.WriteElementString("CurrencySymbol", project.CurrencySymbol);
                writer.WriteElementString("CurrencyDigits", XmlConvert.ToString(project.CurrencyDigits));
                writer.WriteElementString("CurrencySymbolPosition", XmlConvert.ToString(project.CurrencySymbolPosition));
                writer.WriteElementString("HoursPerDay", XmlConvert.ToString(project.HoursPerDay));
                writer.WriteElementString("HoursPerWeek", XmlConvert.ToString(project.HoursPerWeek));
                writer.WriteElementString("Priority", XmlConvert.ToString(project.Priority));
                writer.WriteElementString("ProjectStart", ToString(project.ProjectStart));
                writer.WriteElementString("ProjectFinish", ToString(project.ProjectFinish));
                DocumentProperty projectId = FindProperty(project, "ProjectID");
                DocumentProperty databaseGuid = FindProperty(project, "DatabaseGuid");
                if (projectId != null && databaseGuid != null)
                {
                    writer.WriteStartElement("DocumentProperty");
                    writer.WriteElementString("ProjectID", projectId.Value);
                    writer.WriteElementString("DatabaseGuid", databaseGuid.Value);
                    writer.WriteEndElement();
                }
                foreach (Resource resource in project.Resources)
                {
                    writer.WriteStartElement("Resource");
                    writer.WriteElementString("UniqueID", XmlConvert.ToString(resource.UniqueID));
                    writer.WriteElementString("Guid", XmlConvert.ToString(resource.Guid));
                    writer.WriteElementString("Name", resource.Name);
                    writer.WriteElementString("Initials", resource.Initials);
                    writer.WriteElementString("Code", resource.Code);
                    writer.WriteElementString("Type", XmlConvert.ToString(resource.Type));
                    writer.WriteEndElement();
                }
                foreach (Task task in project.Tasks)
                    WriteTask(writer, project, task);
                foreach (Subproject subproject in project.Subprojects)
                {
                    writer.WriteStartElement("Subproject");
                    writer.WriteElementString("Path", subproject.Path);
                    writer.WriteElementString("Guid", XmlConvert.ToString(subproject.InsertedProjectSummaryGuid));
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            finally
            {
                application.FileClose();
            }
        }

        public override void ReadDocumentProperties(XmlReader reader)
        {
            Application application = Open();
            try
            {
                Project project = application.ActiveProject;
                reader.ReadStartElement("DocumentProperties");
                SetProperty(project, "ProjectID", MsoDocProperties.msoPropertyTypeNumber, reader.ReadElementString("ProjectID"));
                SetProperty(project, "DatabaseGuid", MsoDocProperties.msoPropertyTypeString, reader.ReadElementString("DatabaseGuid"));
                reader.ReadEndElement();
                Save(application);
            }
            finally
            {
                application.FileClose();
            }
        }

        public override void SyncReadData(XmlReader reader)
        {
            Application application = Open();
            try
            {
                Project project = application.ActiveProject;
                reader.ReadStartElement("MsProject");
                reader.MoveToContent();
                while (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "ProjectID":
                            SetProperty(project, "ProjectID", MsoDocProperties.msoPropertyTypeNumber, reader.ReadElementString());
                            break;
                        case "DatabaseGuid":
                            SetProperty(project, "DatabaseGuid", MsoDocProperties.msoPropertyTypeString, reader.ReadElementString());
                            break;
                        case "PriorityID":
                            project.Priority = XmlConvert.ToInt32(reader.ReadElementString());
                            break;
                        case "MsResource":
                            Resource resource = project.Resources.Find(r => r.Guid == XmlConvert.ToGuid(reader.GetAttribute("Guid")));
                            reader.ReadStartElement();
                            string name = reader.ReadElementString("Name");
                            if (resource != null)
                                resource.Name = name;
                            reader.ReadEndElement();
                            break;
                        case "MsTask":
                            ReadTask(reader, project.Tasks.Find(t => t.Guid == XmlConvert.ToGuid(reader.GetAttribute("Guid"))));
                            break;
                        case "MsSubproject":
                            reader.ReadStartElement();
                            Guid summary = XmlConvert.ToGuid(reader.ReadElementString("InsertedProjectSummaryGuid"));
                            string path = reader.ReadElementString("Path");
                            Subproject subproject = project.Subprojects.Find(s => s.InsertedProjectSummaryGuid == summary);
                            if (subproject != null)
                                subproject.Path = path;
                            reader.ReadEndElement();
                            break;
                        default:
                            // Guid, Name and CurrencyCode are the file's own.
                            reader.Skip();
                            break;
                    }
                    reader.MoveToContent();
                }
                reader.ReadEndElement();
                Save(application);
            }
            finally
            {
                application.FileClose();
            }
        }

        /// <summary>
        /// Opens the file; a file saved in another format than Version asks for is a version error.
        /// </summary>
        private Application Open()
        {
            Application application = new Application();
            application.FileOpen((string)Properties["Path"]);
            if (Version != DocumentVersion.Unknown && application.ActiveProject.Version != VersionText)
                NotifyErrorSet(new NotifyErrorArgs(ErrorType.Version, true));
            return application;
        }

        private static void Save(Application application)
        {
            if (Version != DocumentVersion.Unknown)
                application.ActiveProject.Version = VersionText;
            application.FileSave();
        }

        private static string VersionText
        {
            get { return Version == DocumentVersion.Project2003 ? "11.0" : "12.0"; }
        }

        private static void WriteTask(XmlWriter writer, Project project, Task task)
        {
            writer.WriteStartElement("Task");
            writer.WriteElementString("UniqueID", XmlConvert.ToString(task.UniqueID));
            writer.WriteElementString("Guid", XmlConvert.ToString(task.Guid));
            writer.WriteElementString("ParentGuid", XmlConvert.ToString(task.OutlineParentGuid));
            writer.WriteElementString("Name", task.Name);
            if (!string.IsNullOrEmpty(task.Notes))
                writer.WriteElementString("Notes", task.Notes);
            writer.WriteElementString("Start", ToString(task.Start));
            writer.WriteElementString("Finish", ToString(task.Finish));
            writer.WriteElementString("Duration", XmlConvert.ToString(task.Duration));
            writer.WriteElementString("Priority", XmlConvert.ToString(task.Priority));
            writer.WriteElementString("Work", XmlConvert.ToString(task.Work));
            writer.WriteElementString("ActualWork", XmlConvert.ToString(task.ActualWork));
            writer.WriteElementString("RemainingWork", XmlConvert.ToString(task.RemainingWork));
            writer.WriteElementString("PercentComplete", XmlConvert.ToString(task.PercentComplete));
            writer.WriteElementString("Milestone", XmlConvert.ToString(task.Milestone));
            writer.WriteElementString("WBS", task.WBS);
            writer.WriteElementString("ID", XmlConvert.ToString(task.ID));
            foreach (Assignment assignment in task.Assignments)
            {
                Resource resource = project.Resources.Find(r => r.UniqueID == assignment.ResourceUniqueID);
                writer.WriteStartElement("Assignment");
                writer.WriteElementString("UniqueID", XmlConvert.ToString(assignment.UniqueID));
                writer.WriteElementString("Guid", XmlConvert.ToString(assignment.Guid));
                writer.WriteElementString("ResourceUniqueID", XmlConvert.ToString(assignment.ResourceUniqueID));
                writer.WriteElementString("ResourceType", XmlConvert.ToString(resource.Type));
                writer.WriteElementString("Units", XmlConvert.ToString(assignment.Units));
                writer.WriteElementString("Work", XmlConvert.ToString(assignment.Work));
                writer.WriteElementString("ActualWork", XmlConvert.ToString(assignment.ActualWork));
                writer.WriteElementString("RemainingWork", XmlConvert.ToString(assignment.RemainingWork));
                writer.WriteStartElement("TimephasedData");
                WriteTimephasedData(writer, "Work", task, assignment, AssignmentTimescaledData.Work);
                WriteTimephasedData(writer, "OvertimeWork", task, assignment, AssignmentTimescaledData.OvertimeWork);
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private static void WriteTimephasedData(XmlWriter writer, string name, Task task, Assignment assignment, AssignmentTimescaledData type)
        {
            writer.WriteStartElement(name);
            foreach (TimeScaleValue value in assignment.TimeScaleData(task.Start, task.Finish, (int)type, (int)TimescaleUnit.Days))
            {
                if (string.IsNullOrEmpty(value.Value))
                    continue;
                writer.WriteStartElement("TimeScaleValue");
                writer.WriteElementString("StartDate", ToString(value.StartDate));
                writer.WriteElementString("EndDate", ToString(value.EndDate));
                writer.WriteElementString("Value", value.Value);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        /// <summary>
        /// Applies ProjectMate's priority, work, actual work and daily work of the task's assignments; a task no
        /// longer in the file is passed over.
        /// </summary>
        private static void ReadTask(XmlReader reader, Task task)
        {
            if (task == null)
            {
                reader.Skip();
                return;
            }
            reader.ReadStartElement();
            task.Priority = XmlConvert.ToInt32(reader.ReadElementString("PriorityID"));
            reader.ReadElementString("TimeEntriesCount");
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                Assignment assignment = task.Assignments.Find(a => a.Guid == XmlConvert.ToGuid(reader.GetAttribute("Guid")));
                if (assignment == null)
                    reader.Skip();
                else
                    ReadAssignment(reader, task, assignment);
                reader.MoveToContent();
            }
            reader.ReadEndElement();
        }

        private static void ReadAssignment(XmlReader reader, Task task, Assignment assignment)
        {
            foreach (TimeScaleValue value in assignment.TimeScaleData(task.Start, task.Finish, (int)AssignmentTimescaledData.Work, (int)TimescaleUnit.Days))
                value.Value = string.Empty;
            foreach (TimeScaleValue value in assignment.TimeScaleData(task.Start, task.Finish, (int)AssignmentTimescaledData.OvertimeWork, (int)TimescaleUnit.Days))
                value.Value = string.Empty;
            double actualWork = 0;
            int taskState = 0;
            decimal percentComplete = 0;
            reader.ReadStartElement();
            reader.MoveToContent();
            while (reader.NodeType == XmlNodeType.Element)
            {
                switch (reader.LocalName)
                {
                    case "MsTimeScaleValue":
                        reader.ReadStartElement();
                        AssignmentTimescaledData type = reader.ReadElementString("Type") == "1" ? AssignmentTimescaledData.OvertimeWork : AssignmentTimescaledData.Work;
                        DateTime start = XmlConvert.ToDateTime(reader.ReadElementString("StartDate"), XmlDateTimeSerializationMode.Unspecified);
                        DateTime end = XmlConvert.ToDateTime(reader.ReadElementString("EndDate"), XmlDateTimeSerializationMode.Unspecified);
                        string value = reader.ReadElementString("Value");
                        foreach (TimeScaleValue day in assignment.TimeScaleData(start, end, (int)type, (int)TimescaleUnit.Days))
                            day.Value = value;
                        reader.ReadEndElement();
                        break;
                    case "Work":
                        assignment.Work = XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "ActualWork":
                    case "ActualOvertimeWork":
                        actualWork += XmlConvert.ToDouble(reader.ReadElementString());
                        break;
                    case "TaskState":
                        taskState = XmlConvert.ToInt32(reader.ReadElementString());
                        break;
                    case "TaskPercentWorkComplete":
                        percentComplete = XmlConvert.ToDecimal(reader.ReadElementString());
                        break;
                    default:
                        // Name, OvertimeWork and the remaining work follow from the rest.
                        reader.Skip();
                        break;
                }
                reader.MoveToContent();
            }
            reader.ReadEndElement();
            assignment.ActualWork = actualWork;
            // TaskState 1: the task is complete in ProjectMate.
            task.PercentComplete = taskState == 1 ? 100 : (int)Math.Round(percentComplete);
        }

        private static DocumentProperty FindProperty(Project project, string name)
        {
            return project.CustomDocumentProperties.Find(p => p.Name == name);
        }

        private static void SetProperty(Project project, string name, MsoDocProperties type, string value)
        {
            DocumentProperty property = FindProperty(project, name);
            if (property == null)
            {
                property = new DocumentProperty { Name = name };
                project.CustomDocumentProperties.Add(property);
            }
            property.Type = (int)type;
            property.Value = value;
        }

        private static string ToString(DateTime value)
        {
            return XmlConvert.ToString(value, XmlDateTimeSerializationMode.Unspecified);
        }
    }
}
