/*
 * Contract for the ProjectMate database side of synchronization, matching IExchangeDataAdapter.
 * Besides collections of contacts, appointments, meeting requests and court meetings, it holds
 * Links, the ExchangeLink records that pair a ProjectMate item with an Exchange item. It offers
 * change queries, a stored SyncState per ObjectType, and Find, Create and Update methods driven by
 * Exchange items. It also has methods to create, update or tear off links.
 */
using System.Collections.Generic;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface IProjectMateDataAdapter
    {
        ProjectMateContactCollection Contacts { get; }

        ExchangeLinkCollection Links { get; }
        ProjectMateAppointmentCollection Appointments { get; }
        ProjectMateMeetingRequestCollection MeetingRequests { get; }
        ProjectMateCourtMeetingCollection CourtMeetings { get; }
        string ConnectionString { get; }

        void LoadContactData();
        void LoadAppointments();
        void LoadMeetingRequests();
        void LoadCourtMeetings();


        /// <summary>
        /// ValidateConnection, GetParameters and GetUsers expose the connection check, the service
        /// settings and the users to process.
        /// </summary>
        void ValidateConnection();
        IServiceParameters GetParameters();
        IList<User> GetUsers();
        
        IList<ProjectMateItemChange> GetTimeEntryChanges();
        IList<ProjectMateItemChange> GetContactChanges();
        /// <summary>
        /// State is stored per ObjectType, so each kind of object tracks its sync progress
        /// separately through this pair of methods.
        /// </summary>
        SyncState GetSyncState(ObjectType objectType);
        void UpdateSyncState(ObjectType objectType, SyncState syncState);

        ProjectMateMeetingRequest FindMeetingRequest(ExchangeMeetingRequest mseItem);
        ProjectMateAppointment FindTimeEntry(ExchangeAppointment mseItem);
        ProjectMateContact FindContact(ExchangeContact mseContact);

        bool IsSynchronized(ExchangeItem mseItem);
        bool IsSynchronized(ProjectMateItem pjmItem);

        ProjectMateMeetingRequest CreateMeetingRequest(ExchangeMeetingRequest mseItem);
        ProjectMateAppointment CreateTimeEntry(ExchangeAppointment mseItem);
        /// <summary>
        /// The Update methods report through ProjectMateDataAdapter.UpdateExecuteStatus, a type
        /// nested in the concrete adapter class, so this interface depends on that class.
        /// </summary>
        ProjectMateDataAdapter.UpdateExecuteStatus UpdateMeetingRequest(ProjectMateMeetingRequest destination);
        ProjectMateDataAdapter.UpdateExecuteStatus UpdateTimeEntry(ProjectMateAppointment destination);
        ProjectMateDataAdapter.UpdateExecuteStatus UpdateCourtMeeting(ProjectMateCourtMeeting destination);
        /// <summary>
        /// The new contact comes back through the out parameter because the return value carries
        /// the status.
        /// </summary>
        ProjectMateDataAdapter.UpdateExecuteStatus CreateContact(ExchangeContact mseContact, out ProjectMateContact pjmContact);
        ProjectMateDataAdapter.UpdateExecuteStatus UpdateContact(ProjectMateContact destination);
        ProjectMateMeetingRequestCollection GetMeetingRequests();
        ProjectMateAppointmentCollection GetAppointments();

        /// <summary>
        /// One overload finds the link through the ProjectMate item; the other acts on a given link
        /// record.
        /// </summary>
        void TearOffExchangeLink(ProjectMateItem pjmItem);
        void TearOffExchangeLink(IExchangeLink link);
        void UpdateExchangeLink(IExchangeLink link, ProjectMateItem pjmItem, ExchangeItem mseItem);
        /// <summary>
        /// Court-meeting overloads exist because IExchangeCourtMeeting is passed separately from
        /// ExchangeItem throughout both adapters.
        /// </summary>
        void UpdateExchangeLink(IExchangeLink link, ProjectMateItem pjmItem, IExchangeCourtMeeting mseItem);
        ExchangeLink CreateExchangeLink(ProjectMateItem pjmItem, ExchangeItem mseItem);
        ExchangeLink CreateExchangeLink(ProjectMateItem pjmItem, IExchangeCourtMeeting mseItem);
        void CleanUpSyncData();
    }
}
