/*
 * Service settings returned by IProjectMateDataAdapter.GetParameters. They cover the time zone,
 * data cleanup, the administrator and server names, and a synchronization mode and on/off flag for
 * each of contacts, time entries, meeting requests and court meetings.
 */
using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface IServiceParameters
    {
        TimeZoneInfo TimeZone { get; }
        bool CleanUpSyncData { get; }
        SynchronizationMode ContactsSyncMode { get; }
        SynchronizationMode TimeEntriesSyncMode { get; }
        SynchronizationMode MeetginReqestsSyncMode { get; }
        SynchronizationMode CourtMeetgingsSyncMode { get; }
        string ExchangeSyncAdministrator { get; }
        string ExchangeServerName { get; }
        bool ShouldSyncContacts { get; }
        bool ShouldSyncTimeEntries { get; }
        bool ShouldSyncMeetingRequests { get; }
        bool ShouldSyncCourtMeetings { get; }
        bool KadArbitrSyncEnabled { get; }
    }
}
