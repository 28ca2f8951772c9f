using System;
using System.ServiceProcess;
using System.Threading;
using ExchangeApp.EWS;
using Garrotro.ProjectMate.Exchange.Properties;

namespace Garrotro.ProjectMate.Exchange
{
	/// <summary>
	/// ProjectMate Mailbox Monitor Service: a pass of MailBoxMonitorEWS every Interval seconds until it stops.
	/// Started with /console it runs in the console, logging there, until the process ends.
	/// </summary>
	public class MailBoxMonitorService : ServiceBase
	{
		private ManualResetEvent stop = new ManualResetEvent(false);

		public MailBoxMonitorService()
		{
			ServiceName = "ProjectMate Mailbox Monitor Service";
		}

		public static void Main(string[] args)
		{
			if (args.Length > 0 && args[0] == "/console")
				new MailBoxMonitorService().Monitor();
			else
				ServiceBase.Run(new MailBoxMonitorService());
		}

		protected override void OnStart(string[] args)
		{
			LogEWS.EventLog = EventLog;
			new Thread(Monitor).Start();
		}

		protected override void OnStop()
		{
			stop.Set();
		}

		private void Monitor()
		{
			do
			{
				try
				{
					new MailBoxMonitorEWS().Run();
				}
				catch (Exception ex)
				{
					LogEWS.LogError(ex);
				}
			}
			while (!stop.WaitOne(Settings.Default.Interval * 1000));
		}
	}
}
