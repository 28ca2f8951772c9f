/*
 * One row of the grid: entries keyed by their date, plus a highlight date range that the cell
 * layer fills behind the values.
 */
using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.UI
{
    public class TimeSeries
    {

        private DateTime highlightStart;
        private DateTime highlightEnd;
        /// <summary>
        /// Keys are whole DateTime values, so a lookup matches only an identical date and time.
        /// </summary>
        Hashtable entries = new Hashtable();

        internal TimeSeries()
        {
        }

        public DateTime HighlightStart
        {
            get
            {
                return this.highlightStart;
            }
            set
            {
                if (this.highlightStart != value)
                {
                    this.highlightStart = value;
                }
            }
        }

        public DateTime HighlightEnd
        {
            get
            {
                return this.highlightEnd;
            }
            set
            {
                if (this.highlightEnd != value)
                {
                    this.highlightEnd = value;
                }
            }
        }

        public void Add(TimeSeriesEntry entry)
        {
            // Adding a second entry for a date already present throws here before SetAdded runs,
            // so that entry stays Detached.
            entries.Add(entry.Date, entry);
            entry.SetAdded(this);
        }

        public void Remove(DateTime date)
        {
            // An unknown date finds null and nothing happens; a found entry goes back to Detached
            // through SetOwner(null).
            TimeSeriesEntry entry = (TimeSeriesEntry)entries[date];
            if (entry != null)
            {
                entries.Remove(date);
                entry.SetOwner(null);
            }
        }

        public TimeSeriesEntry this[DateTime date]
        {
            get
            {
                return (TimeSeriesEntry)entries[date];
            }
        }

        public int Count
        {
            get
            {
                return entries.Count;
            }
        }
    }
}
