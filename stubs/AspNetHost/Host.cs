// Stand-in for IIS: the listener inside the ASP.NET application's domain; each request goes to
// HttpRuntime on a pool thread; each is logged to the console.
using System;
using System.Net;
using System.Threading;
using System.Web;

namespace AspNetHost
{
	public class Host : MarshalByRefObject
	{
		private HttpListener listener;

		public void Start(string prefix)
		{
			listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			new Thread(Listen) { IsBackground = true }.Start();
		}

		public void Stop()
		{
			listener.Close();
		}

		public override object InitializeLifetimeService()
		{
			return null;
		}

		private void Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				Console.WriteLine("{0} {1} {2}", context.Request.HttpMethod, context.Request.RawUrl, context.Request.Headers["SOAPAction"]);
				ThreadPool.QueueUserWorkItem(delegate { HttpRuntime.ProcessRequest(new ListenerWorkerRequest(context)); });
			}
		}
	}
}
