/*
 * Runs SqlServer.exe from the test assembly's folder on a loopback port with a fresh login, waits
 * until the process prints ready, and kills it on Dispose. Point copies the address and login into
 * a DatabaseInformation together with a new database name.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.Tests.Database
{
    /// <summary>
    /// Starts the SQL Server stand-in (stubs/SqlServer) on a free loopback port with a login of its
    /// own, and stops it again; Point sets a DatabaseInformation to it.
    /// </summary>
    public sealed class StandInSqlServer : IDisposable
    {
        private readonly Process process;

        public StandInSqlServer()
        {
            int port;
            // Port 0 lets the system pick a free port; the listener is stopped again so the child
            // process can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            DataSource = "127.0.0.1," + port;
            Login = "logger";
            // A new 32-hex-digit password for each instance, passed to the process on its command
            // line.
            Password = Guid.NewGuid().ToString("N");

            var exe = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(StandInSqlServer).Assembly.Location), "SqlServer.exe");
            var arguments = port + " " + Login + " " + Password;
            // Under Mono the exe is started through the running runtime's own executable, with the
            // exe path quoted as the first argument; elsewhere it is started directly.
            var info = Type.GetType("Mono.Runtime") != null
                ? new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName, "\"" + exe + "\" " + arguments)
                : new ProcessStartInfo(exe, arguments);
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            process = Process.Start(info);
            // Blocks until the process writes its first line; anything other than ready, including
            // the end of output, throws.
            if (process.StandardOutput.ReadLine() != "ready")
                throw new InvalidOperationException("The SQL Server stand-in did not start.");
        }

        public string DataSource { get; }
        public string Login { get; }
        public string Password { get; }

        /// <summary>Points the information at the stand-in, with a database name of its own.</summary>
        public void Point(DatabaseInformation information)
        {
            information.DatabaseType = DatabaseTypes.SqlServer;
            information.DataSource = DataSource;
            // SelraTorLog plus the first 8 hex digits of a new GUID, so each call gets its own
            // database name.
            information.Database = "SelraTorLog" + Guid.NewGuid().ToString("N").Substring(0, 8);
            information.Username = Login;
            information.Password = Password;
        }

        public void Dispose()
        {
            // Kills and waits only if the process is still running, so it has ended before the
            // handle is disposed.
            if (!process.HasExited)
            {
                process.Kill();
                process.WaitForExit();
            }
            process.Dispose();
        }
    }
}
