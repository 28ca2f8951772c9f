// Stand-in for Exchange 2003/2007 Outlook Web Access: plain HTTP on 127.0.0.1 (port: first argument, 8081 by default).
// PROPFIND /Exchange/{mailbox} answers the WebDAV property urn:schemas:httpmail:inbox (the mailbox's inbox folder);
// GET /Exchange/{mailbox}/Inbox/ shows that inbox as a page (a stand-in mailbox holds no mail).
using System;
using System.Net;
using System.Security;
using System.Text;
using System.Threading;

namespace Owa
{
	public static class Program
	{
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
			Start(port);
			Console.WriteLine("Outlook Web Access stand-in on http://127.0.0.1:{0}/Exchange/", port);
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port)
		{
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/Exchange/", port));
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try
					{
						context = listener.GetContext();
					}
					catch (HttpListenerException)
					{
						return;
					}
					Answer(context);
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Answer(HttpListenerContext context)
		{
			HttpListenerResponse response = context.Response;
			string[] path = context.Request.Url.AbsolutePath.Trim('/').Split('/');
			string mailbox = path.Length > 1 ? SecurityElement.Escape(Uri.UnescapeDataString(path[1])) : null;
			string body = null;
			if (mailbox == null)
				response.StatusCode = 404;
			else if (context.Request.HttpMethod == "PROPFIND" && path.Length == 2)
			{
				response.StatusCode = 207;
				response.ContentType = "text/xml";
				string href = string.Format("http://{0}/Exchange/{1}", context.Request.Url.Authority, mailbox);
				body = "<?xml version=\"1.0\"?><a:multistatus xmlns:a=\"DAV:\" xmlns:d=\"urn:schemas:httpmail:\"><a:response><a:href>" + href
					+ "/</a:href><a:propstat><a:status>HTTP/1.1 200 OK</a:status><a:prop><d:inbox>" + href
					+ "/Inbox</d:inbox></a:prop></a:propstat></a:response></a:multistatus>";
			}
			else if (context.Request.HttpMethod == "GET" && path.Length == 3 && path[2] == "Inbox")
			{
				response.ContentType = "text/html; charset=utf-8";
				body = "<html><head><title>Inbox - " + mailbox + "</title></head><body><h1>Inbox</h1><p>" + mailbox
					+ "</p><p>There are no items to show in this view.</p></body></html>";
			}
			else
				response.StatusCode = context.Request.HttpMethod == "GET" || context.Request.HttpMethod == "PROPFIND" ? 404 : 405;
			if (body != null)
			{
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			response.Close();
		}
	}
}
