// Stand-in for Microsoft.WindowsMobile.PocketOutlook.RecipientCollection: the attendees of an appointment.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class RecipientCollection
    {
        private readonly string[] _recipients;

        internal RecipientCollection(string recipients)
        {
            _recipients = (recipients ?? string.Empty).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public int Count
        {
            get { return _recipients.Length; }
        }
    }
}
