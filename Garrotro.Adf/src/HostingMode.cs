/*
 * Immutable record that pairs a hosting mode name with its service and KadSync URLs, all set once
 * in the constructor; ToString lists the three values on one line.
 */
using System;

namespace Garrotro.Adf
{
    public class HostingMode
    {
        public HostingModeName HostingModeName { get; }
        public Uri ServiceUrl { get; }
        public Uri KadSyncUrl { get; }

        public HostingMode(HostingModeName hostingModeName, Uri serviceUrl, Uri kadSyncUrl)
        {
            HostingModeName = hostingModeName;
            ServiceUrl = serviceUrl;
            KadSyncUrl = kadSyncUrl;
        }

        public override string ToString()
        {
            return string.Format("HostingModeName: {0}, ServiceUrl: {1}, KadSyncUrl: {2}",
                HostingModeName, ServiceUrl, KadSyncUrl);
        }
    }
}
