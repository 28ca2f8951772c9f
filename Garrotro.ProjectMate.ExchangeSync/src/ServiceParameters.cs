using System;
using System.Collections.Generic;

namespace Garrotro.ProjectMate.ExchangeSync
{
    /// <summary>
    /// The settings of the database (its ExchangeSync parameters); a kind of item is synced when its mode is not None.
    /// </summary>
    public class ServiceParameters : IServiceParameters
    {
        private readonly IDictionary<string, string> values;

        public ServiceParameters(IDictionary<string, string> values)
        {
            this.values = values;
        }

        /// <summary>
        /// The server's zone when none is set.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get { return string.IsNullOrEmpty(Get("TimeZone")) ? TimeZoneInfo.Local : TimeZoneInfo.FindSystemTimeZoneById(Get("TimeZone")); }
        }

        public bool CleanUpSyncData
        {
            get { return Get("CleanUpSyncData") == "1"; }
        }

        public SynchronizationMode ContactsSyncMode
        {
            get { return GetMode("ContactsSyncMode"); }
        }

        public SynchronizationMode TimeEntriesSyncMode
        {
            get { return GetMode("TimeEntriesSyncMode"); }
        }

        public SynchronizationMode MeetginReqestsSyncMode
        {
            get { return GetMode("MeetingRequestsSyncMode"); }
        }

        public SynchronizationMode CourtMeetgingsSyncMode
        {
            get { return GetMode("CourtMeetingsSyncMode"); }
        }

        public string ExchangeSyncAdministrator
        {
            get { return Get("ExchangeSyncAdministrator"); }
        }

        public string ExchangeServerName
        {
            get { return Get("ExchangeServerName"); }
        }

        public bool ShouldSyncContacts
        {
            get { return ContactsSyncMode != SynchronizationMode.None; }
        }

        public bool ShouldSyncTimeEntries
        {
            get { return TimeEntriesSyncMode != SynchronizationMode.None; }
        }

        public bool ShouldSyncMeetingRequests
        {
            get { return MeetginReqestsSyncMode != SynchronizationMode.None; }
        }

        public bool ShouldSyncCourtMeetings
        {
            get { return CourtMeetgingsSyncMode != SynchronizationMode.None; }
        }

        public bool KadArbitrSyncEnabled
        {
            get { return Get("KadArbitrSyncEnabled") == "1"; }
        }

        private string Get(string name)
        {
            string value;
            values.TryGetValue(name, out value);
            return value;
        }

        private SynchronizationMode GetMode(string name)
        {
            return (SynchronizationMode)int.Parse(Get(name) ?? "0");
        }
    }
}
