// Stand-in for Microsoft SQL Server: listens on 127.0.0.1 and serves each TDS connection from MariaDB.
// Usage: SqlServer [port (1433)] [MariaDB server: socket path or host (/run/mysqld/mysqld.sock)]
// The SQL login is a MariaDB account; Initial Catalog is a MariaDB database. Type rule: TdsType.cs.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServerStandIn
{
	static class Program
	{
		static void Main(string[] args)
		{
			int port = args.Length > 0 ? int.Parse(args[0]) : 1433;
			string mariaDb = args.Length > 1 ? args[1] : "/run/mysqld/mysqld.sock";
			var listener = new TcpListener(IPAddress.Loopback, port);
			listener.Start();
			Console.WriteLine("SQL Server stand-in listening on 127.0.0.1:" + port + ", MariaDB at " + mariaDb);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				new Thread(() => new TdsSession(client, mariaDb).Run()) { IsBackground = true }.Start();
			}
		}
	}
}
