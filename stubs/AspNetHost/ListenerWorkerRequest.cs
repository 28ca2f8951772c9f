// Stand-in for IIS: one HTTP request of the listener as ASP.NET reads it; the body is read before
// ASP.NET starts, the answer is kept until the request ends.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;

namespace AspNetHost
{
	internal class ListenerWorkerRequest : HttpWorkerRequest
	{
		private readonly HttpListenerContext context;
		private readonly byte[] body;
		private readonly MemoryStream output = new MemoryStream();

		public ListenerWorkerRequest(HttpListenerContext context)
		{
			this.context = context;
			using (MemoryStream stream = new MemoryStream())
			{
				context.Request.InputStream.CopyTo(stream);
				body = stream.ToArray();
			}
		}

		private HttpListenerRequest Request
		{
			get { return context.Request; }
		}

		public override string GetUriPath() { return Uri.UnescapeDataString(Request.Url.AbsolutePath); }
		public override string GetQueryString() { return Request.Url.Query.TrimStart('?'); }
		public override string GetRawUrl() { return Request.RawUrl; }
		public override string GetHttpVerbName() { return Request.HttpMethod; }
		public override string GetHttpVersion() { return "HTTP/" + Request.ProtocolVersion; }
		public override string GetRemoteAddress() { return Request.RemoteEndPoint.Address.ToString(); }
		public override int GetRemotePort() { return Request.RemoteEndPoint.Port; }
		public override string GetLocalAddress() { return Request.LocalEndPoint.Address.ToString(); }
		public override int GetLocalPort() { return Request.LocalEndPoint.Port; }
		public override string GetAppPath() { return HttpRuntime.AppDomainAppVirtualPath; }
		public override string GetAppPathTranslated() { return HttpRuntime.AppDomainAppPath; }
		public override string GetFilePath() { return GetUriPath(); }
		public override string GetFilePathTranslated() { return MapPath(GetFilePath()); }
		public override string GetPathInfo() { return string.Empty; }

		public override string MapPath(string virtualPath)
		{
			string relative = virtualPath.Substring(Math.Min(virtualPath.Length, GetAppPath().Length)).TrimStart('/');
			return Path.Combine(GetAppPathTranslated(), relative.Replace('/', Path.DirectorySeparatorChar));
		}

		public override string GetKnownRequestHeader(int index) { return Request.Headers[GetKnownRequestHeaderName(index)]; }
		public override string GetUnknownRequestHeader(string name) { return Request.Headers[name]; }

		public override string[][] GetUnknownRequestHeaders()
		{
			return Request.Headers.AllKeys.Where(k => GetKnownRequestHeaderIndex(k) < 0).Select(k => new[] { k, Request.Headers[k] }).ToArray();
		}

		public override byte[] GetPreloadedEntityBody() { return body; }
		public override int GetPreloadedEntityBodyLength() { return body.Length; }
		public override bool IsEntireEntityBodyIsPreloaded() { return true; }
		public override int ReadEntityBody(byte[] buffer, int size) { return 0; }

		public override void SendStatus(int statusCode, string statusDescription)
		{
			context.Response.StatusCode = statusCode;
			context.Response.StatusDescription = statusDescription;
		}

		public override void SendKnownResponseHeader(int index, string value)
		{
			SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
		}

		public override void SendUnknownResponseHeader(string name, string value)
		{
			if (name == "Content-Type")
				context.Response.ContentType = value;
			else if (name != "Content-Length" && name != "Transfer-Encoding" && name != "Connection" && name != "Server")
				context.Response.AddHeader(name, value);
		}

		public override void SendResponseFromMemory(byte[] data, int length) { output.Write(data, 0, length); }

		public override void SendResponseFromFile(string filename, long offset, long length)
		{
			byte[] data = File.ReadAllBytes(filename);
			output.Write(data, (int)offset, length < 0 ? data.Length - (int)offset : (int)length);
		}

		public override void SendResponseFromFile(IntPtr handle, long offset, long length)
		{
			throw new NotSupportedException();
		}

		public override void FlushResponse(bool finalFlush) { }

		public override void EndOfRequest()
		{
			context.Response.ContentLength64 = output.Length;
			output.WriteTo(context.Response.OutputStream);
			context.Response.Close();
		}
	}
}
