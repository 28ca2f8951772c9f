/*
 * Holds a dated, non-null value for a TimeSeries together with a committed flag and the owning
 * series, and tracks edits through its state. The owning TimeSeries drives the transitions that
 * need a series, SetAdded on Add and SetOwner(null) on Remove, while Value, Committed, Delete and
 * AcceptChanges move the state on their own.
 */
using System;
using System.Collections.Generic;

namespace Garrotro.ProjectMate.Booking.UI
{
    /// <summary>
    /// A dated value with a change-tracking state: Detached until added, then Added, and after
    /// AcceptChanges it becomes Unchanged, Modified or Deleted; taken out of its series it is
    /// Detached again.
    /// </summary>
    public class TimeSeriesEntry
    {
        private DateTime _date;
        private object _value;
        private bool _committed;
        private TimeSeriesEntryState _state;
        private TimeSeries _owner;

        /// <summary>
        /// A null value throws; a new entry is always Detached with no owner, whatever committed
        /// says.
        /// </summary>
        public TimeSeriesEntry(DateTime date, object value, bool committed)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            _date = date;
            _value = value;
            _committed = committed;
            _state = TimeSeriesEntryState.Detached;
        }

        public DateTime Date
        {
            get
            {
                return _date;
            }
        }

        public bool Committed
        {
            get
            {
                return _committed;
            }
            set
            {
                // Changing the flag counts as an edit, but only an Unchanged entry becomes
                // Modified.
                if (_committed != value)
                {
                    _committed = value;
                    SetModified();
                }
            }
        }

        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("value");
                }

                // A Deleted entry keeps its last value and refuses new ones.
                if (State == TimeSeriesEntryState.Deleted)
                {
                    throw new InvalidOperationException("entry deleted");
                }

                // Compares with Equals on the stored object, so a boxed int 8 and a double 8.0
                // differ and count as a change, while the same value again is no edit.
                if (!_value.Equals(value))
                {
                    _value = value;
                    SetModified();
                }
            }
        }

        public TimeSeriesEntryState State
        {
            get
            {
                return _state;
            }
        }

        public void Delete()
        {
            // Only Added, Unchanged or Modified entries can be deleted.
            if (_state == TimeSeriesEntryState.Detached || _state == TimeSeriesEntryState.Deleted)
            {
                throw new InvalidOperationException("invalid entry state");
            }

            // An Added entry was never accepted, so it leaves the series outright and ends
            // Detached instead of Deleted.
            if (_state == TimeSeriesEntryState.Added)
            {
                _owner.Remove(this.Date);
            }
            else
            {//Unchanged, Modified
                _state = TimeSeriesEntryState.Deleted;
                return;
            }
        }

        private void SetModified()
        {
            // Added stays Added and Deleted stays Deleted, so a new entry edited before
            // AcceptChanges is still reported as Added.
            if (_state == TimeSeriesEntryState.Unchanged)
            {
                _state = TimeSeriesEntryState.Modified;
            }
        }

        internal void SetAdded(TimeSeries owner)
        {
            if (_state == TimeSeriesEntryState.Detached)
            {
                _state = TimeSeriesEntryState.Added;
                SetOwner(owner);
            }
            else
            {
                throw new InvalidOperationException("invalid state of entry");
            }
        }

        internal void SetOwner(TimeSeries owner)
        {
            _owner = owner;
            // An entry taken out of its series is Detached again, so it can be added anew and a
            // later Delete does not reach the series it left.
            if (owner == null)
            {
                _state = TimeSeriesEntryState.Detached;
            }
        }

        internal void AcceptChanges()
        {
            // Detached, Unchanged and Deleted entries throw here, so a Deleted entry never returns
            // to Unchanged through this method.
            if (_state == TimeSeriesEntryState.Added || _state == TimeSeriesEntryState.Modified)
            {
                _state = TimeSeriesEntryState.Unchanged;
            }
            else
            {
                throw new InvalidOperationException("invalid state of entry");
            }
        }

    }

    public enum TimeSeriesEntryState
    {
        Detached,
        Unchanged,
        Added,
        Modified,
        Deleted
    }
}
