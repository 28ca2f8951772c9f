using System;
using System.Collections;

namespace Garrotro.Adf.UI {
  /// <summary>
  /// Represents a specific time entry.
  /// 
  /// </summary>
  public class TimeEntry {
    private DateTime start; //The start time of the time entry.
    private DateTime end;   //The end time of the time entry.

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeEntry"/> class.
    /// </summary>
    /// <param name="start">The start time of the time entry.</param>
    /// <param name="end">The end time of the time entry.</param>
    public TimeEntry(DateTime start, DateTime end) {
      if (this.start > this.end)
        throw new ArgumentException("start must be greater than end");
      this.start = start;
      this.end = end;
    }

    /// <summary>
    /// The start time of the time entry.
    /// </summary>
    public DateTime Start {
      get { return start; }
    }


    /// <summary>
    /// The end time of the time entry.
    /// </summary>
    public DateTime End {
      get { return end; }
    }

    /// <summary>
    /// Used to show the duration of the time entry.
    /// </summary>
    public TimeSpan Duration {
      get { return end - start; }
    }
  }

  /// <summary>
  /// Represents a collection of time entries.
  /// 
  /// </summary>
  public class TimeEntryCollection : IEnumerable {
    private ArrayList items = new ArrayList(); //The time entries.

    /// <summary>
    /// Internal, so only this assembly creates collections.
    /// </summary>
    internal TimeEntryCollection() { }

    /// <summary>
    /// Adds a new time entry to the collection.
    /// </summary>
    /// <param name="start">The start time of the time entry.</param>
    /// <param name="end">The end time of the time entry.</param>
    public void Add(DateTime start, DateTime end) {
      // This overload adds without the minimum-minutes check that Add(TimeEntry) applies.
      items.Add(new TimeEntry(start, end));
    }

    /// <summary>
    /// Adds a new time entry to the collection, if the entry meets the minimum threshold.
    /// </summary>
    /// <param name="item">The time entry to add.</param>
    public void Add(TimeEntry item) {
      // The setting is read on every call, so a changed threshold affects only later adds; entries
      // already kept stay.
      int threshold = Adf.App.Settings.SuperTimerThreshold;
      // Fractional minutes count here: with a threshold of 5, an entry of 4 min 59 s (4.98) is
      // dropped and one of exactly 5:00 is kept, silently either way.
      if (item.Duration.TotalMinutes >= threshold)
        items.Add(item);
    }

    /// <summary>
    /// Allows to get the time entry at the specified position within the collection.
    /// </summary>
    public TimeEntry this[int index] {
      get { return (TimeEntry)items[index]; }
    }

    /// <summary>
    /// Used to show the number of elements in the collection.
    /// </summary>
    public int Count {
      get { return items.Count; }
    }

    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    public void Clear() {
      items.Clear();
    }

    /// <summary>
    /// Returns an enumerator that can iterate through a collection.
    /// </summary>
    public IEnumerator GetEnumerator() {
      // Adding or clearing while enumerating makes the ArrayList enumerator throw
      // InvalidOperationException.
      return items.GetEnumerator();
    }
  }
}
