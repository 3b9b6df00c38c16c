using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Starts stubs/SqlServer on the port of the test App.config with a fresh database made from POS.sql.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public const int Port = 14331;
        private readonly Process server;

        public DatabaseFixture()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string db = Path.Combine(Path.GetTempPath(), "pos-test-" + Guid.NewGuid().ToString("N") + ".db");
            string dll = Directory.GetFiles(Path.Combine(root, "stubs/SqlServer/bin"), "SqlServer.dll", SearchOption.AllDirectories)[0];
            ProcessStartInfo info = new ProcessStartInfo("dotnet",
                string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", dll, Port, db, Path.Combine(root, "002_MelrorelPosData/sql/POS.sql")));
            info.UseShellExecute = false;
            server = Process.Start(info);
            for (int i = 0; i < 300; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("the SQL Server stand-in did not start");
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
