// Stand-in for the SQL Server that holds the logging database of 009's Database.Functions; no SQL
// Server runs on these machines. It listens on 127.0.0.1 at the given port, speaks TDS 7.4 as far as
// the framework's System.Data.SqlClient (also Mono's) needs it (Tds.cs: prelogin without encryption,
// login with one SQL login, SQL batches, stored-procedure calls), and keeps databases, tables, rows
// and procedures in memory (Engine.cs), running the T-SQL subset that Database.Functions and its
// stored procedures use (Sql.cs). Nothing is written to disk: everything is gone when it stops.
//
//   mono bin/Debug/SqlServer.exe PORT LOGIN PASSWORD
//
// A DatabaseInformation with DataSource "127.0.0.1,PORT", Username LOGIN and Password PASSWORD
// connects to it. It prints "ready" when it listens, and runs until it is stopped.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SqlServer
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            int port;
            if (args.Length != 3 || !int.TryParse(args[0], out port) || port <= 0 || port > 65535)
            {
                Console.Error.WriteLine("Usage: SqlServer.exe PORT LOGIN PASSWORD  (listens on 127.0.0.1:PORT)");
                return 1;
            }

            var engine = new Engine(args[1], args[2]);
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine("ready");
            Console.Out.Flush();

            var spid = 51;
            while (true)
            {
                var client = listener.AcceptTcpClient();
                var connection = new TdsConnection(client, engine, (short)Interlocked.Increment(ref spid));
                new Thread(connection.Run) { IsBackground = true }.Start();
            }
        }
    }
}
