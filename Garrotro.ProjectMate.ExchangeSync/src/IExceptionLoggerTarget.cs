/*
 * Destination for exceptions to be reported; each implementation decides where an exception is
 * sent.
 */
using System;

namespace Garrotro.ProjectMate.ExchangeSync
{
    public interface IExceptionLoggerTarget
    {
        void Send(Exception ex);
    }
}
