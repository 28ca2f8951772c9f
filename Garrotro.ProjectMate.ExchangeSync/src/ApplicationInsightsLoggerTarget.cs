/*
 * Reports exceptions to Application Insights through one telemetry client, set up with the
 * configured instrumentation key when the target is built.
 */
using System;
using Garrotro.ProjectMate.ExchangeSync.Configuration;
using Microsoft.ApplicationInsights;

namespace Garrotro.ProjectMate.ExchangeSync
{
  public class ApplicationInsightsLoggerTarget : IExceptionLoggerTarget
  {
    private readonly TelemetryClient tc;

    public ApplicationInsightsLoggerTarget(IConfig config) 
    {
      tc = new TelemetryClient() { InstrumentationKey = config.AppInsightsInstrumentationKey };
    }

    public void Send(Exception ex)
    {
      tc.TrackException(ex);
      // Flushing after each exception sends it right away rather than leaving it in the client's
      // buffer.
      tc.Flush();
    }
  }
}
