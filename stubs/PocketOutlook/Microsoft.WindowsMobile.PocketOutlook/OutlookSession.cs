// Stand-in for Microsoft.WindowsMobile.PocketOutlook.OutlookSession: the device's store is a folder on this machine,
// WINDOWSMOBILE_DEVICE or else <application data>/WindowsMobileDevice, with one subfolder per item kind.
using System;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class OutlookSession
    {
        private readonly Folder _contacts;
        private readonly Folder _tasks;
        private readonly Folder _appointments;

        public OutlookSession()
        {
            string root = Environment.GetEnvironmentVariable("WINDOWSMOBILE_DEVICE");
            if (string.IsNullOrEmpty(root))
            {
                root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WindowsMobileDevice");
            }
            _contacts = new Folder(new PimItemCollection(root, "Contacts", () => new Contact()));
            _tasks = new Folder(new PimItemCollection(root, "Tasks", () => new Task()));
            _appointments = new Folder(new PimItemCollection(root, "Appointments", () => new Appointment()));
        }

        public Folder Contacts
        {
            get { return _contacts; }
        }

        public Folder Tasks
        {
            get { return _tasks; }
        }

        public Folder Appointments
        {
            get { return _appointments; }
        }
    }
}
