/*
 * Holds a list of synchronization jobs, each with a display text and an argument. Start runs them
 * in order on a background call. Cancel sets a flag that the running loop checks before each job.
 * Count, Progress and GetCount read each entry's status, so callers can poll them while the jobs
 * run. Jobs must be added before Start, because the background loop walks the same list.
 */
using System;
using System.Collections;

namespace Garrotro.Adf
{
	public class SynchronizationQueue : IEnumerable
	{
		private ArrayList entries = new ArrayList();
		private bool cancel;

		/// <summary>
		/// Signature of StartJobs, so Start can launch it with BeginInvoke.
		/// </summary>
		public delegate void StartSynchronize();

		#region Constructors and Destructors

		public SynchronizationQueue()
		{
		}

		#region Nested Types

		/// <summary>
		/// Pairs a job with its argument and records its outcome; status moves from InProgress to
		/// Completed or Error, or is set to Canceled without running.
		/// </summary>
		public class SynchronizationEntry
		{
			#region Constructors and Destructors

			public SynchronizationEntry(SynchronizeJob job, string text, object argument)
			{
				this.job = job;
				this.text = text;
				this.argument = argument;
			}

			#endregion

			#region Methods

			public void Cancel()
			{
				this.status = JobStatus.Canceled;
			}

			public void Execute()
			{
				this.status = JobStatus.InProgress;
				try
				{
					this.job(this.argument);
					this.status = JobStatus.Completed;
				}
				catch (Exception exception)
				{
					App.LogError(exception);
					this.exception = exception;
					this.status = JobStatus.Error;
				}
			}

			#endregion

			#region Members

			private SynchronizeJob job;

			public SynchronizeJob Job
			{
				get { return this.job; }
			}

			private string text;

			public string Text
			{
				get { return this.text; }
			}

			public JobStatus Status
			{
				get { return this.status; }
			}

			private object argument;
			private JobStatus status;
			private Exception exception;

			public Exception Exception
			{
				get { return this.exception; }
			}

			#endregion

			public override string ToString()
			{
				// The exception field is set only in the Error branch of Execute, so only that
				// case reads its message.
				if (this.Status == JobStatus.Error)
					return string.Format(Garrotro.Adf.Properties.Resources.Sync_Failed, text, exception.Message);
				else
					return this.text;
			}
		}

		#endregion

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator()
		{
			return this.entries.GetEnumerator();
		}

		#endregion

		#region Member

		#region Properties

		public int Count
		{
			get { return this.entries.Count; }
		}

		public SynchronizationEntry this[int index]
		{
			get { return (SynchronizationEntry) this.entries[index]; }
		}

		#endregion

    public int Add(SynchronizeJob job, string text, object argument)
    {
      SynchronizationEntry entry =
      	new SynchronizationEntry(job, text, argument);
      return this.entries.Add(entry);
    }

    public void Clear()
    {
      while (this.Count > 0)
        this.entries.RemoveAt(0);
    }

    /// <summary>
    /// The flag is reset first, so a queue that was cancelled before can run again; callback is
    /// passed to BeginInvoke and is called once StartJobs returns.
    /// </summary>
    public void Start(AsyncCallback callback)
    {
      this.cancel = false;
      StartSynchronize startSynchronize = this.StartJobs;
      startSynchronize.BeginInvoke(callback, new object());
    }

    public void Cancel()
    {
      this.cancel = true;
    }

    public int Progress
    {
      get
      {
        // Only finished entries count (Completed or Error), so canceled ones never add progress.
        int count = 0;
        foreach (SynchronizationEntry entry in this.entries)
        {
          if (entry.Status == JobStatus.Completed ||
              entry.Status == JobStatus.Error)
            count++;
        }
        // An empty queue reports 0 and so avoids a division by zero.
        if (this.Count == 0)
          return 0;
        // Integer division rounds down: 3 of 4 finished gives 75, 1 of 3 gives 33.
        return ((int)((count * 100) / this.Count));
      }
    }

    public int GetCount( JobStatus status )
    {
      int result = 0;
      foreach ( SynchronizationEntry entry in entries )
      {
        if ( entry.Status == status )
        {
          ++result;
        }
      }
      return result;
    }

    /// <summary>
    /// Cancel is checked before every entry, so once it is set the remaining entries become
    /// Canceled and the one running finishes.
    /// </summary>
    private void StartJobs()
    {
      foreach (SynchronizationEntry entry in this.entries)
      {
        if (cancel)
          entry.Cancel();
        else
          entry.Execute();
      }
    }

    #endregion
	}
}
