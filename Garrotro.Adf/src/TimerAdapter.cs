/*
 * Wraps a System.Timers.Timer behind ITimerAdapter. It re-raises each tick as Elapsed, with the
 * adapter as sender and a TimeElapsedEventArgs carrying the tick's signal time. The one-shot flag
 * is stored as the inverse of AutoReset, and Dispose detaches the handler before closing the
 * timer.
 */
using System;
using System.Timers;

namespace Garrotro.Adf
{
    public class TimeElapsedEventArgs : EventArgs
    {
        public DateTime SignalTime { get; private set; }
        public TimeElapsedEventArgs() : this(DateTime.Now) {}
        public TimeElapsedEventArgs(DateTime signalTime)
        {
            SignalTime = signalTime;
        }
    }
    public class TimerAdapter : ITimerAdapter, IDisposable
    {
        private readonly Timer internalTimer;
        public event EventHandler<TimeElapsedEventArgs> Elapsed;

        public TimerAdapter(TimeSpan interval, bool triggerOnce)
        {
            // With triggerOnce true, AutoReset is false, so after Start the timer fires once and
            // then stops.
            internalTimer = new Timer(interval.TotalMilliseconds) { AutoReset = !triggerOnce };
            internalTimer.Elapsed += OnTimerElapsed;
        }

        public TimeSpan Interval
        {
            get { return TimeSpan.FromMilliseconds(internalTimer.Interval); }
        }

        public bool TriggerOnce
        {
            get { return !internalTimer.AutoReset; }
        }

        public void Start()
        {
            internalTimer.Start();
        }

        public void Stop()
        {
            internalTimer.Stop();
        }

        public void Restart()
        {
            // Stopping before starting makes the timer count a fresh full interval instead of
            // keeping the time already counted.
            internalTimer.Stop();
            internalTimer.Start();
        }

        private void OnTimerElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            // Copying to a local means a handler removed on another thread between the check and
            // the call cannot cause a null reference.
            var handler = Elapsed;
            if (handler != null) handler(this, new TimeElapsedEventArgs(elapsedEventArgs.SignalTime));
        }

        public void Dispose()
        {
            internalTimer.Elapsed -= OnTimerElapsed;
            internalTimer.Close();
        }

        public override string ToString()
        {
            return string.Format("Interval: {0}, TriggerOnce: {1}", Interval, TriggerOnce);
        }
    }
}
