/*
 * Wraps a timer with start, stop and restart calls, an interval, a one-shot flag and disposal.
 */
namespace Garrotro.Adf {
  using System;

  public interface ITimerAdapter : IDisposable {
    event EventHandler<TimeElapsedEventArgs> Elapsed;

    TimeSpan Interval { get; }

    bool TriggerOnce { get; }

    void Start();
    void Stop();
    void Restart();
  }
}
