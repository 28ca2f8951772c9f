// Stand-in for Microsoft.WindowsMobile.Status.ChangeEventArgs.
using System;

namespace Microsoft.WindowsMobile.Status
{
    public class ChangeEventArgs : EventArgs
    {
        private readonly object _newValue;

        internal ChangeEventArgs(object newValue)
        {
            _newValue = newValue;
        }

        public object NewValue
        {
            get { return _newValue; }
        }
    }
}
