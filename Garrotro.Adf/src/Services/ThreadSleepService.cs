using System;

namespace Garrotro.Adf.Services
{
  /// <summary>
  /// Предоставляет доступ к методам Thread.Sleep через вызовы сервисов
  /// </summary>
  public class ThreadSleepService : IThreadSleepService
  {
    /// <summary>
    /// Выполнить Thread.Sleep в течение указанного интервала
    /// </summary>
    /// <param name="period">Интервал</param>
    public void Sleep(TimeSpan period)
    {
      // Truncates to whole milliseconds. Periods over about 24.8 days overflow int.
      System.Threading.Thread.Sleep((int)period.TotalMilliseconds); 
    }
  }
}
