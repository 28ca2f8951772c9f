// Stand-in for IIS: serves the ASP.NET application of a folder (pages, .asmx web services and their
// SOAP calls) on http://127.0.0.1:<port>/ through System.Web's ApplicationHost.
// Usage: AspNetHost.exe <application folder> [port, 8040]
using System;
using System.IO;
using System.Threading;
using System.Web.Hosting;

namespace AspNetHost
{
	public static class Program
	{
		static void Main(string[] args)
		{
			if (args.Length == 0)
			{
				Console.Error.WriteLine("Usage: AspNetHost.exe <application folder> [port]");
				Environment.Exit(1);
			}
			int port = args.Length > 1 ? int.Parse(args[1]) : 8040;
			Start(args[0], port);
			Console.WriteLine("Serving {0} on http://127.0.0.1:{1}/", Path.GetFullPath(args[0]), port);
			Thread.Sleep(Timeout.Infinite);
		}

		/// <summary>
		/// The application runs in its own domain, which loads this host from the folder's bin.
		/// </summary>
		public static Host Start(string folder, int port)
		{
			folder = Path.GetFullPath(folder);
			string self = typeof(Program).Assembly.Location;
			string copy = Path.Combine(folder, "bin", Path.GetFileName(self));
			if (!File.Exists(copy) || File.GetLastWriteTimeUtc(copy) < File.GetLastWriteTimeUtc(self))
				File.Copy(self, copy, true);
			Host host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", folder);
			host.Start("http://127.0.0.1:" + port + "/");
			return host;
		}
	}
}
