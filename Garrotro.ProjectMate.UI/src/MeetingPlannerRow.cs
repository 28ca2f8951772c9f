/*
 * A planner row that owns a lazily created collection of time entries and exposes a
 * PropertyChanged event for binding.
 */
using System.ComponentModel;

namespace Garrotro.ProjectMate.UI
{
    public class MeetingPlannerRow : INotifyPropertyChanged
    {
        private MeetingPlannerTimeEntryCollection _timeEntries;

        public MeetingPlannerRow()
        {
        }

        public MeetingPlannerTimeEntryCollection TimeEntries
        {
            get
            {
                // The collection is created on first access, so callers never receive null.
                if (this._timeEntries == null)
                {
                    this._timeEntries = new MeetingPlannerTimeEntryCollection();
                }
                return this._timeEntries;
            }
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // Derived classes raise the event through this method; it does nothing when no handler
            // is attached.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, e);
            }
        }

        public event PropertyChangedEventHandler  PropertyChanged;
    }
}
