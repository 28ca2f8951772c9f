using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.Exchange.WebServices.Data;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The Exchange server of a job (EWS), working on the current user's mailbox through impersonation: the court
    /// hearings of the calendar, the calendar's sync state and the user's sync report. The members of the other syncs
    /// are not written.
    /// </summary>
    public class ExchangeDataAdapter : IExchangeDataAdapter
    {
        private const string CourtMeetingClassName = "Pjm10.CourtMeeting";
        private const int PageSize = 500;

        private readonly ISyncJob job;

        public ExchangeDataAdapter(ISyncJob job)
        {
            this.job = job;
            TimeZone = TimeZoneInfo.Local;
            job.CurrentUserChanged += (sender, e) =>
            {
                CourtMeetings = null;
                Service = job.CurrentUser == null ? null : new ExchangeService(ExchangeVersion, TimeZone)
                {
                    Url = ServiceUrl,
                    Credentials = Credentials == null ? null : new WebCredentials(Credentials),
                    ImpersonatedUserId = new ImpersonatedUserId(ConnectingIdType.SmtpAddress, job.CurrentUser.Email)
                };
            };
        }

        public TimeZoneInfo TimeZone { get; private set; }

        public NetworkCredential Credentials
        {
            get { return job.Configuration.GetNetworkCredential(); }
        }

        public Uri ServiceUrl
        {
            get { return job.Configuration.GetExchangeWebServiceUri(); }
        }

        public ExchangeVersion ExchangeVersion
        {
            get { return (ExchangeVersion)Enum.Parse(typeof(ExchangeVersion), job.Configuration.ExchangeVersion); }
        }

        /// <summary>
        /// The service of the current user's mailbox.
        /// </summary>
        public ExchangeService Service { get; private set; }

        public ExchangeCourtMeetingCollection CourtMeetings { get; private set; }

        /// <summary>
        /// The zone of the ProjectMate times; it takes effect with the next user.
        /// </summary>
        public void SetTimeZone(TimeZoneInfo timeZone)
        {
            TimeZone = timeZone;
        }

        public void LoadCourtMeetings()
        {
            CourtMeetings = new ExchangeCourtMeetingCollection();
            var view = new ItemView(PageSize) { PropertySet = ExchangeCourtMeeting.GetPropertySet(Service, ExchangePropertySet.MinDefinition) };
            var filter = new SearchFilter.IsEqualTo(ExchangeItem.ProjectMateClass, CourtMeetingClassName);
            FindItemsResults<Item> results;
            do
            {
                results = Service.FindItems(WellKnownFolderName.Calendar, filter, view);
                foreach (Item item in results)
                    CourtMeetings.Add(new ExchangeCourtMeeting((Appointment)item));
                view.Offset += results.Items.Count;
            }
            while (results.MoreAvailable);
        }

        public IExchangeCourtMeeting CreateCourtMeeting(ProjectMateCourtMeeting source)
        {
            var mseItem = new ExchangeCourtMeeting(Service);
            ObjectCopyHelper.Copy(source, mseItem, job.Logger, true);
            mseItem.Save(WellKnownFolderName.Calendar);
            CourtMeetings.Add(mseItem);
            return mseItem;
        }

        public void UpdateCourtMeeting(ProjectMateCourtMeeting pjmItem, IExchangeCourtMeeting mseItem)
        {
            ObjectCopyHelper.Copy(pjmItem, mseItem, job.Logger, true);
            mseItem.Update();
        }

        public void Delete(IExchangeCourtMeeting mseItem)
        {
            mseItem.Delete(job.Logger);
            CourtMeetings.Remove(mseItem.ExchangeId);
        }

        public void Delete(ExchangeItem mseItem)
        {
            mseItem.Delete(job.Logger);
        }

        /// <summary>
        /// The changes of the folder after syncState, which then holds the state after them; with skipChanges only the
        /// state is moved on.
        /// </summary>
        public IList<ItemChange> GetFolderChanges(WellKnownFolderName folder, ref string syncState, bool skipChanges)
        {
            var changes = new List<ItemChange>();
            ChangeCollection<ItemChange> result;
            do
            {
                result = Service.SyncFolderItems(new FolderId(folder), PropertySet.IdOnly, null, PageSize, SyncFolderItemsScope.NormalItems, syncState);
                syncState = result.SyncState;
                if (!skipChanges)
                    changes.AddRange(result);
            }
            while (result.MoreChangesAvailable);
            return changes;
        }

        /// <summary>
        /// Mails the user's sync report to the user when the job logged anything for the user.
        /// </summary>
        public void SendSyncLog(User user)
        {
            if (user.Actions.Log.Length == 0)
                return;
            var message = new EmailMessage(Service)
            {
                Subject = "Отчёт о синхронизации ProjectMate с Microsoft Exchange",
                Body = string.Format("Ошибок: {0}, предупреждений: {1}\n\n{2}", user.Actions.SyncErrors, user.Actions.SyncWarnings, user.Actions.Log)
            };
            message.ToRecipients.Add(user.Email);
            message.Send();
        }

        #region The other syncs (not written)

        public ExchangeContactCollection Contacts => throw new NotImplementedException();
        public ExchangeAppointmentCollection Appointments => throw new NotImplementedException();
        public ExchangeMeetingRequestCollection MeetingRequests => throw new NotImplementedException();
        public void StopSynchronization(ExchangeAppointment mseItem) => throw new NotImplementedException();
        public void StopSynchronization(ExchangeMeetingRequest mseItem) => throw new NotImplementedException();
        public void StopSynchronization(ExchangeContact mseItem) => throw new NotImplementedException();
        public ExchangeAppointment FindAppointment(ProjectMateAppointment pjmAppointment) => throw new NotImplementedException();
        public ExchangeMeetingRequest FindMeetingRequest(ProjectMateMeetingRequest pjmItem) => throw new NotImplementedException();
        public ExchangeContact FindContact(ProjectMateContact pjmContact) => throw new NotImplementedException();
        public void LoadContactData() => throw new NotImplementedException();
        public void LoadAppointments() => throw new NotImplementedException();
        public void LoadMeetingRequests() => throw new NotImplementedException();
        public ExchangeAppointment CreateAppointment(ProjectMateAppointment source) => throw new NotImplementedException();
        public ExchangeItem CreateMeetingRequest(ProjectMateMeetingRequest source) => throw new NotImplementedException();
        public ExchangeContact CreateContact(ICommonContact source) => throw new NotImplementedException();
        public void UpdateAppointment(ProjectMateAppointment source, ExchangeAppointment destination) => throw new NotImplementedException();
        public void UpdateMeetingRequest(ProjectMateMeetingRequest source, ExchangeItem destination) => throw new NotImplementedException();
        public void UpdateContact(ProjectMateContact source, ExchangeContact destination) => throw new NotImplementedException();

        #endregion
    }
}
