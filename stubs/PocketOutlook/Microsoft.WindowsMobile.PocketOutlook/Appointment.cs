// Stand-in for Microsoft.WindowsMobile.PocketOutlook.Appointment.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Appointment : PimItem
    {
        public string Subject
        {
            get { return Get<string>("Subject"); }
            set { Properties["Subject"] = value; }
        }

        public string Body
        {
            get { return Get<string>("Body"); }
            set { Properties["Body"] = value; }
        }

        public string Categories
        {
            get { return Get<string>("Categories"); }
            set { Properties["Categories"] = value; }
        }

        public DateTime Start
        {
            get { return Get<DateTime>("Start"); }
            set { Properties["Start"] = value; }
        }

        public DateTime End
        {
            get { return Get<DateTime>("End"); }
            set { Properties["End"] = value; }
        }

        public bool ReminderSet
        {
            get { return Get<bool>("ReminderSet"); }
            set { Properties["ReminderSet"] = value; }
        }

        public int ReminderMinutesBeforeStart
        {
            get { return Get<int>("ReminderMinutesBeforeStart"); }
            set { Properties["ReminderMinutesBeforeStart"] = value; }
        }

        /// <summary>The attendees, kept as one ';'-separated text.</summary>
        public RecipientCollection Recipients
        {
            get { return new RecipientCollection(Get<string>("Recipients")); }
        }
    }
}
