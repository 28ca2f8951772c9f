// Stand-in for the setup download server (the web server of the ClickOnce deployment): plain HTTP on 127.0.0.1
// that answers GET with the files of one folder (first argument; port second, 8080 by default).
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;

namespace DeploymentServer
{
    public static class Program
    {
        static void Main(string[] args)
        {
            int port = args.Length > 1 ? int.Parse(args[1]) : 8080;
            Start(args[0], port);
            Console.WriteLine("Serving {0} on http://127.0.0.1:{1}/", Path.GetFullPath(args[0]), port);
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(string folder, int port)
        {
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", port));
            listener.Start();
            Thread thread = new Thread(() =>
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
                        return; // closed
                    }
                    try
                    {
                        Serve(context, folder);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine(e.Message);
                    }
                }
            });
            thread.IsBackground = true;
            thread.Start();
            return listener;
        }

        static void Serve(HttpListenerContext context, string folder)
        {
            // Empty segments are skipped as IIS does: the launcher asks for "//Garrotro.Adf.Setup.xml".
            string[] segments = context.Request.Url.AbsolutePath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            string path = Path.Combine(new[] { folder }.Concat(segments.Select(Uri.UnescapeDataString)).ToArray());
            using (HttpListenerResponse response = context.Response)
            {
                response.StatusCode = File.Exists(path) ? 200 : 404;
                Console.WriteLine("GET {0} {1}", context.Request.Url.AbsolutePath, response.StatusCode);
                if (response.StatusCode == 200)
                {
                    byte[] data = File.ReadAllBytes(path);
                    response.ContentLength64 = data.Length;
                    response.OutputStream.Write(data, 0, data.Length);
                }
            }
        }
    }
}
