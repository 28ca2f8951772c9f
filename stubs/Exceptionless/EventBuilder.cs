// Stand-in for the Exceptionless client (Exceptionless assembly), written from the project's callers.
// Submit queues the error event and posts it as JSON to the server named by the appSetting "Exceptionless:ServerUrl";
// without that setting the event is dropped, as by a client that has no server.
using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Exceptionless
{
	public class EventBuilder
	{
		readonly Exception exception;

		public EventBuilder(Exception exception)
		{
			this.exception = exception;
		}

		public void Submit()
		{
			string serverUrl = ConfigurationManager.AppSettings["Exceptionless:ServerUrl"];
			if (string.IsNullOrEmpty(serverUrl))
				return;
			string json = new JavaScriptSerializer().Serialize(new
			{
				type = "error",
				date = DateTime.Now,
				message = exception.Message,
				error = new { type = exception.GetType().FullName, stack_trace = exception.StackTrace }
			});
			ThreadPool.QueueUserWorkItem(state =>
			{
				try
				{
					using (WebClient client = new WebClient { Encoding = Encoding.UTF8 })
					{
						client.Headers[HttpRequestHeader.ContentType] = "application/json";
						client.UploadString(serverUrl, json);
					}
				}
				catch (WebException)
				{
				}
			});
		}
	}
}
