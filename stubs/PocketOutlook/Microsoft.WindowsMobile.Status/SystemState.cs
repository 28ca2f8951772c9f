// Stand-in for Microsoft.WindowsMobile.Status.SystemState: the device is the folder WINDOWSMOBILE_DEVICE (or else
// <application data>/WindowsMobileDevice); it sits in its cradle while that folder holds a file named CradlePresent.
using System;
using System.IO;
using System.Windows.Forms;

namespace Microsoft.WindowsMobile.Status
{
    public class SystemState : IDisposable
    {
        // A Windows Forms timer, so that Changed comes on the thread that made this object, as on the device.
        private readonly Timer _timer = new Timer();
        private bool _value;

        public SystemState(SystemProperty property)
        {
            _value = CradlePresent;
            _timer.Interval = 1000;
            _timer.Tick += delegate
            {
                if (CradlePresent != _value)
                {
                    _value = !_value;
                    if (Changed != null)
                    {
                        Changed(this, new ChangeEventArgs(_value));
                    }
                }
            };
            _timer.Start();
        }

        public event ChangeEventHandler Changed;

        public static bool CradlePresent
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("WINDOWSMOBILE_DEVICE");
                if (string.IsNullOrEmpty(root))
                {
                    root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "WindowsMobileDevice");
                }
                return File.Exists(Path.Combine(root, "CradlePresent"));
            }
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
