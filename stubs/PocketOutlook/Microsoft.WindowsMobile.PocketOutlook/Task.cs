// Stand-in for Microsoft.WindowsMobile.PocketOutlook.Task.
using System;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Task : PimItem
    {
        public Importance Importance
        {
            get { return (Importance)Get<int>("Importance"); }
            set { Properties["Importance"] = (int)value; }
        }

        public bool ReminderSet
        {
            get { return Get<bool>("ReminderSet"); }
            set { Properties["ReminderSet"] = value; }
        }

        public DateTime ReminderTime
        {
            get { return Get<DateTime>("ReminderTime"); }
            set { Properties["ReminderTime"] = value; }
        }
    }
}
