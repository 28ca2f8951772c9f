/*
 * Sends each exception to Exceptionless right away.
 */
using System;
using Exceptionless;

namespace Garrotro.ProjectMate.ExchangeSync
{
  public class ExceptionlessLoggerTarget : IExceptionLoggerTarget
  {
    public void Send(Exception ex)
    {
      ex.ToExceptionless().Submit();
    }
  }
}
