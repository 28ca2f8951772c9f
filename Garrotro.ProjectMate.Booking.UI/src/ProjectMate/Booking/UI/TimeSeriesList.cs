/*
 * Ordered list of the TimeSeries rows of one TimeGrid; every add or removal rechecks the grid's
 * FirstRow so it stays a valid row index, or -1 when the list is empty.
 */
using System;
using System.Collections;

namespace Garrotro.ProjectMate.Booking.UI
{
    internal delegate void ScrollCalback(int scroll);

    public class TimeSeriesList
    {
        TimeGrid owner;
        ArrayList timeSeriesList = new ArrayList();

        internal TimeSeriesList(TimeGrid owner)
        {
            this.owner = owner;
        }

        public void Add(TimeSeries value)
        {
            timeSeriesList.Add(value);
            OnChanged();
        }

        public void Remove(TimeSeries value)
        {
            int i = IndexOf(value);
            // A series not in the list gives index -1, and RemoveAt then throws.
            RemoveAt(i);
        }

        public void RemoveAt(int index)
        {
            timeSeriesList.RemoveAt(index);
            OnChanged();
        }

        public int IndexOf(TimeSeries value)
        {
            return timeSeriesList.IndexOf(value);
        }

        public void Clear()
        {
            // Removes one series at a time so each removal runs OnChanged, which leaves FirstRow
            // at -1 at the end.
            while (Count > 0)
            {
                RemoveAt(0);
            }
        }

        public int Count
        {
            get
            {
                return timeSeriesList.Count;
            }
        }

        public TimeSeries this[int index]
        {
            get
            {
                return (TimeSeries)timeSeriesList[index];
            }
        }

        private void OnChanged()
        {
            // With 3 rows, a FirstRow of 5 becomes 2 and a FirstRow of -1 becomes 0.
            if (Count == 0)
            {
                owner.FirstRow = -1;
            }
            else
            {
                if (owner.FirstRow < 0)
                {
                    owner.FirstRow = 0;
                }
                else if (owner.FirstRow >= Count)
                {
                    owner.FirstRow = Count - 1;
                }
            }
        }
    }
}
