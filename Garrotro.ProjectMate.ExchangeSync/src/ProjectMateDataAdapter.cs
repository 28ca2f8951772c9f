using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using Garrotro.Adf.Data;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The ProjectMate database of a job, through its stored procedures (ExchangeSync*): the settings, the users, and
    /// the current user's court hearings with their links. The members of the other syncs are not written.
    /// </summary>
    public class ProjectMateDataAdapter : IProjectMateDataAdapter
    {
        public enum UpdateExecuteStatus
        {
            Success,
            NotFound
        }

        private const string CourtMeetingClassName = "Pjm10.CourtMeeting";

        private readonly ISyncJob job;
        private readonly CommandManager commandManager = new CommandManager();

        public ProjectMateDataAdapter(ISyncJob job)
        {
            this.job = job;
            job.CurrentUserChanged += (sender, e) =>
            {
                CourtMeetings = null;
                Links = null;
            };
        }

        public string ConnectionString
        {
            get { return job.Configuration.ConnectionString; }
        }

        public ExchangeLinkCollection Links { get; private set; }

        public ProjectMateCourtMeetingCollection CourtMeetings { get; private set; }

        public void ValidateConnection()
        {
            using (AdfConnection connection = new AdfConnection(ConnectionString))
            {
                connection.Open();
            }
        }

        public IServiceParameters GetParameters()
        {
            var values = new Dictionary<string, string>();
            Read("ExchangeSyncGetParameters", record => values[record.GetString(0)] = record.IsDBNull(1) ? null : record.GetString(1));
            return new ServiceParameters(values);
        }

        public IList<User> GetUsers()
        {
            var users = new List<User>();
            Read("ExchangeSyncGetUsers", record => users.Add(new User(record.GetInt32(0), record.GetString(1), record.GetString(2),
                (SynchronizationMode)Convert.ToInt32(record.GetValue(3)))));
            return users;
        }

        /// <summary>
        /// Loads the current user's hearings and their links.
        /// </summary>
        public void LoadCourtMeetings()
        {
            using (AdfConnection connection = new AdfConnection(ConnectionString))
            using (XmlReader reader = CreateCommand(connection, "ExchangeSyncGetCourtMeetings", job.CurrentUser.EmployeeId).ExecuteXmlReader())
            {
                CourtMeetings = ProjectMateCourtMeetingCollection.CreateInstance(reader);
            }

            Links = new ExchangeLinkCollection();
            Read("ExchangeSyncGetLinks", record => Links.Add(new ExchangeLink(record.GetInt32(0), CourtMeetingClassName, record.GetString(1),
                record.GetDateTime(2), record.GetString(3))), job.CurrentUser.EmployeeId, CourtMeetingClassName);
        }

        /// <summary>
        /// Writes what Exchange may change of the hearing (times, the user's notes, the reminder); destination then
        /// holds the hearing as the database has it.
        /// </summary>
        public UpdateExecuteStatus UpdateCourtMeeting(ProjectMateCourtMeeting destination)
        {
            ProjectMateCourtMeetingInternal values;
            using (XmlReader reader = XmlReader.Create(new StringReader(destination.ToXml())))
            {
                values = new ProjectMateCourtMeetingInternal(reader);
            }

            string xml;
            using (AdfConnection connection = new AdfConnection(ConnectionString))
            {
                xml = CreateCommand(connection, "ExchangeSyncUpdateCourtMeeting", values.Id, values.Start, values.End, values.Comments,
                    values.Reminder, values.ReminderMinutesBeforeStart).ExecuteScalar() as string;
            }

            if (xml == null)
                return UpdateExecuteStatus.NotFound;
            destination.Update(xml);
            return UpdateExecuteStatus.Success;
        }

        public void TearOffExchangeLink(ProjectMateItem pjmItem)
        {
            DeleteLink(pjmItem.ClassName, pjmItem.Id);
        }

        public void TearOffExchangeLink(IExchangeLink link)
        {
            DeleteLink(link.ClassName, link.Id);
        }

        public void UpdateExchangeLink(IExchangeLink link, ProjectMateItem pjmItem, ExchangeItem mseItem)
        {
            SaveLink(pjmItem, mseItem.ExchangeId, mseItem.Modified);
        }

        public void UpdateExchangeLink(IExchangeLink link, ProjectMateItem pjmItem, IExchangeCourtMeeting mseItem)
        {
            SaveLink(pjmItem, mseItem.ExchangeId, mseItem.Modified);
        }

        public ExchangeLink CreateExchangeLink(ProjectMateItem pjmItem, ExchangeItem mseItem)
        {
            return SaveLink(pjmItem, mseItem.ExchangeId, mseItem.Modified);
        }

        public ExchangeLink CreateExchangeLink(ProjectMateItem pjmItem, IExchangeCourtMeeting mseItem)
        {
            return SaveLink(pjmItem, mseItem.ExchangeId, mseItem.Modified);
        }

        public void UpdateSyncState(ObjectType objectType, SyncState syncState)
        {
            Execute("ExchangeSyncUpdateSyncState", job.CurrentUser.EmployeeId, objectType.ToString(), syncState.MseSyncState, syncState.PjmSyncState);
        }

        /// <summary>
        /// Links the item, as it is now, to the Exchange item as it was modified last.
        /// </summary>
        private ExchangeLink SaveLink(ProjectMateItem pjmItem, string exchangeId, DateTime modified)
        {
            var link = new ExchangeLink(pjmItem.Id, pjmItem.ClassName, exchangeId, modified, pjmItem.ToXml());
            Execute("ExchangeSyncUpdateLink", job.CurrentUser.EmployeeId, link.ClassName, link.Id, link.ExchangeID, link.SyncTime, link.Data);
            Links.Remove(link.Id);
            Links.Add(link);
            return link;
        }

        private void DeleteLink(string className, int id)
        {
            Execute("ExchangeSyncDeleteLink", job.CurrentUser.EmployeeId, className, id);
            Links.Remove(id);
        }

        private AdfCommand CreateCommand(AdfConnection connection, string procedure, params object[] values)
        {
            AdfCommand command = commandManager.CreateCommand(connection, procedure);
            command.InitializeParameters(values);
            return command;
        }

        private void Execute(string procedure, params object[] values)
        {
            using (AdfConnection connection = new AdfConnection(ConnectionString))
            {
                CreateCommand(connection, procedure, values).ExecuteNonQuery();
            }
        }

        private void Read(string procedure, Action<IDataRecord> read, params object[] values)
        {
            using (AdfConnection connection = new AdfConnection(ConnectionString))
            using (IDataReader reader = CreateCommand(connection, procedure, values).ExecuteReader())
            {
                while (reader.Read())
                    read(reader);
            }
        }

        #region The other syncs (not written)

        public ProjectMateContactCollection Contacts => throw new NotImplementedException();
        public ProjectMateAppointmentCollection Appointments => throw new NotImplementedException();
        public ProjectMateMeetingRequestCollection MeetingRequests => throw new NotImplementedException();
        public void LoadContactData() => throw new NotImplementedException();
        public void LoadAppointments() => throw new NotImplementedException();
        public void LoadMeetingRequests() => throw new NotImplementedException();
        public IList<ProjectMateItemChange> GetTimeEntryChanges() => throw new NotImplementedException();
        public IList<ProjectMateItemChange> GetContactChanges() => throw new NotImplementedException();
        public SyncState GetSyncState(ObjectType objectType) => throw new NotImplementedException();
        public ProjectMateMeetingRequest FindMeetingRequest(ExchangeMeetingRequest mseItem) => throw new NotImplementedException();
        public ProjectMateAppointment FindTimeEntry(ExchangeAppointment mseItem) => throw new NotImplementedException();
        public ProjectMateContact FindContact(ExchangeContact mseContact) => throw new NotImplementedException();
        public bool IsSynchronized(ExchangeItem mseItem) => throw new NotImplementedException();
        public bool IsSynchronized(ProjectMateItem pjmItem) => throw new NotImplementedException();
        public ProjectMateMeetingRequest CreateMeetingRequest(ExchangeMeetingRequest mseItem) => throw new NotImplementedException();
        public ProjectMateAppointment CreateTimeEntry(ExchangeAppointment mseItem) => throw new NotImplementedException();
        public UpdateExecuteStatus UpdateMeetingRequest(ProjectMateMeetingRequest destination) => throw new NotImplementedException();
        public UpdateExecuteStatus UpdateTimeEntry(ProjectMateAppointment destination) => throw new NotImplementedException();
        public UpdateExecuteStatus CreateContact(ExchangeContact mseContact, out ProjectMateContact pjmContact) => throw new NotImplementedException();
        public UpdateExecuteStatus UpdateContact(ProjectMateContact destination) => throw new NotImplementedException();
        public ProjectMateMeetingRequestCollection GetMeetingRequests() => throw new NotImplementedException();
        public ProjectMateAppointmentCollection GetAppointments() => throw new NotImplementedException();
        public void CleanUpSyncData() => throw new NotImplementedException();

        #endregion
    }
}
