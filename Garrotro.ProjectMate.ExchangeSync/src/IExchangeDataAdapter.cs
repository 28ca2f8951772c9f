/*
 * Contract for the Exchange side of synchronization, built on EWS managed API types such as
 * ExchangeService, ExchangeVersion and ItemChange. It holds collections of contacts, appointments,
 * meeting requests and court meetings, each with a matching Load method. Find, Create and Update
 * take ProjectMate items as input and return or change the paired Exchange item. Delete and
 * StopSynchronization act on Exchange items. GetFolderChanges reads incremental folder changes.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Microsoft.Exchange.WebServices.Data;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface IExchangeDataAdapter
    {
        ExchangeContactCollection Contacts { get; }
        ExchangeAppointmentCollection Appointments { get; }
        ExchangeMeetingRequestCollection MeetingRequests { get; }
        ExchangeCourtMeetingCollection CourtMeetings { get; }
        /// <summary>
        /// Time zone used for Exchange items; changed through SetTimeZone.
        /// </summary>
        TimeZoneInfo TimeZone { get; }
        NetworkCredential Credentials { get; }
        Uri ServiceUrl { get; }
        ExchangeVersion ExchangeVersion { get; }
        ExchangeService Service { get; }
        void Delete(ExchangeItem mseItem);
        void Delete(IExchangeCourtMeeting mseItem);
        void StopSynchronization(ExchangeAppointment mseItem);
        void StopSynchronization(ExchangeMeetingRequest mseItem);
        void StopSynchronization(ExchangeContact mseItem);
        ExchangeAppointment FindAppointment(ProjectMateAppointment pjmAppointment);
        ExchangeMeetingRequest FindMeetingRequest(ProjectMateMeetingRequest pjmItem);
        ExchangeContact FindContact(ProjectMateContact pjmContact);
        void LoadContactData();
        void LoadAppointments();
        void LoadCourtMeetings();
        void LoadMeetingRequests();
        ExchangeAppointment CreateAppointment(ProjectMateAppointment source);
        /// <summary>
        /// Unlike CreateAppointment, this returns the base ExchangeItem type, and
        /// UpdateMeetingRequest takes that same base type.
        /// </summary>
        ExchangeItem CreateMeetingRequest(ProjectMateMeetingRequest source);
        /// <summary>
        /// Court meetings use IExchangeCourtMeeting rather than ExchangeItem, so they have their
        /// own Create, Update and Delete signatures.
        /// </summary>
        IExchangeCourtMeeting CreateCourtMeeting(ProjectMateCourtMeeting source);
        ExchangeContact CreateContact(ICommonContact source);
        void UpdateAppointment(ProjectMateAppointment source, ExchangeAppointment destination);
        void UpdateMeetingRequest(ProjectMateMeetingRequest source, ExchangeItem destination);
        void UpdateContact(ProjectMateContact source, ExchangeContact destination);
        /// <summary>
        /// syncState is passed by ref so the implementation can hand back an updated state. The
        /// caller keeps it and passes it on the next call.
        /// </summary>
        IList<ItemChange> GetFolderChanges(WellKnownFolderName folder, ref string syncState, bool skipChanges);
        void SendSyncLog(User user);
        void SetTimeZone(TimeZoneInfo timeZone);
        void UpdateCourtMeeting(ProjectMateCourtMeeting pjmItem, IExchangeCourtMeeting mseItem);
    }
}
