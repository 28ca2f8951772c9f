/*
 * Holds the result of processing an exception: whether to send it, how many sends remain and when
 * the last one happened.
 */
using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
  public class ExceptionProcessResult
  {
    public ExceptionProcessResult(bool shouldSend, int exceptionsLeft, DateTime? lastException)
    {
      ExceptionsLeft = exceptionsLeft;
      ShouldSend = shouldSend;
      LastException = lastException;
    }

    public int ExceptionsLeft { get; }
    public DateTime? LastException { get; }
    public bool ShouldSend { get; }
  }
}
