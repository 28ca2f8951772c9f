// Stand-in for the authorization service of hosted Exchange sync jobs, on http://127.0.0.1:port/.
// POST api/account/token (form grant_type=password, client_type, key): the key must be base64 of data encrypted with
// the service's public key (RSA OAEP); it is decrypted with the private key (private-key.xml beside the program) and
// a bearer token is handed out. POST api/v1/exchangesync/syncjobs with that token and {"DataCenterUrl": ...} answers
// the jobs of the jobs file (a JSON array of jobs, each with its DataCenterUrl) that belong to that data center.
// Usage: AuthorizationService [port (8015)] [jobs file (jobs.json beside the program)]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;

namespace AuthorizationServiceStandIn
{
	public static class AuthorizationServer
	{
		static readonly JavaScriptSerializer json = new JavaScriptSerializer();

		public static void Main(string[] args)
		{
			string folder = AppDomain.CurrentDomain.BaseDirectory;
			int port = args.Length > 0 ? int.Parse(args[0]) : 8015;
			string jobs = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(folder, "jobs.json"));
			Start(port, jobs, File.ReadAllText(Path.Combine(folder, "private-key.xml")));
			Console.WriteLine("Authorization service stand-in on http://127.0.0.1:{0}/, jobs from {1}", port, jobs);
			Thread.Sleep(Timeout.Infinite);
		}

		public static HttpListener Start(int port, string jobsFile, string privateKey)
		{
			HashSet<string> tokens = new HashSet<string>();
			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Start();
			new Thread(() =>
			{
				while (listener.IsListening)
				{
					HttpListenerContext context;
					try { context = listener.GetContext(); }
					catch (Exception) { return; }
					lock (tokens)
						Answer(context, jobsFile, privateKey, tokens);
				}
			}) { IsBackground = true }.Start();
			return listener;
		}

		static void Answer(HttpListenerContext context, string jobsFile, string privateKey, HashSet<string> tokens)
		{
			string body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
			object answer;
			switch (context.Request.Url.AbsolutePath.TrimEnd('/').ToLowerInvariant())
			{
				case "/api/account/token":
					answer = Token(HttpUtility.ParseQueryString(body), privateKey, tokens);
					if (answer is string)
					{
						context.Response.StatusCode = 400;
						answer = new { error = "invalid_grant", error_description = answer };
					}
					break;
				case "/api/v1/exchangesync/syncjobs":
					string authorization = context.Request.Headers["Authorization"] ?? "";
					if (!authorization.StartsWith("Bearer ") || !tokens.Contains(authorization.Substring(7)))
					{
						context.Response.StatusCode = 401;
						answer = new { message = "Authorization has been denied for this request." };
						break;
					}
					object dataCenterUrl = json.Deserialize<Dictionary<string, object>>(body)["DataCenterUrl"];
					answer = json.Deserialize<List<Dictionary<string, object>>>(File.ReadAllText(jobsFile))
						.Where(job => Equals(job["DataCenterUrl"], dataCenterUrl)).ToList();
					break;
				default:
					context.Response.StatusCode = 404;
					answer = new { message = "No resource " + context.Request.Url.AbsolutePath };
					break;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(json.Serialize(answer));
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}

		// A new token, or why there is none.
		static object Token(System.Collections.Specialized.NameValueCollection form, string privateKey, HashSet<string> tokens)
		{
			if (form["grant_type"] != "password")
				return "The grant type is not supported.";
			try
			{
				using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider())
				{
					rsa.FromXmlString(privateKey);
					rsa.Decrypt(Convert.FromBase64String(form["key"] ?? ""), true);
				}
			}
			catch (Exception ex) when (ex is CryptographicException || ex is FormatException)
			{
				return "The client key of " + form["client_type"] + " is not valid.";
			}
			string token = Guid.NewGuid().ToString("N");
			tokens.Add(token);
			return new { access_token = token, token_type = "bearer" };
		}
	}
}
