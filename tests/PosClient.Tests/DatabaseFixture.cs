using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Starts stubs/SqlServer and stubs/Hq on the ports of the test App.config, with a fresh database
    /// made from POS.sql and a fresh head-office store made from stubs/Hq/seed.xml.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public const int Port = 14331;
        public const int HqPort = 8086;
        public static readonly string HqStore = Path.Combine(Path.GetTempPath(), "pos-hq-" + Guid.NewGuid().ToString("N"));
        private readonly Process server, hq;

        public DatabaseFixture()
        {
            string root = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
            string db = Path.Combine(Path.GetTempPath(), "pos-test-" + Guid.NewGuid().ToString("N") + ".db");
            string dll = Directory.GetFiles(Path.Combine(root, "stubs/SqlServer/bin"), "SqlServer.dll", SearchOption.AllDirectories)[0];
            ProcessStartInfo info = new ProcessStartInfo("dotnet",
                string.Format("\"{0}\" {1} \"{2}\" \"{3}\"", dll, Port, db, Path.Combine(root, "Melrorel.Pos.Data/sql/POS.sql")));
            info.UseShellExecute = false;
            server = Process.Start(info);
            info = new ProcessStartInfo("mono", string.Format("\"{0}\" {1} \"{2}\" \"{3}\"",
                Path.Combine(root, "stubs/Hq/bin/Debug/net48/Hq.exe"), HqPort, HqStore, Path.Combine(root, "stubs/Hq/seed.xml")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            hq = Process.Start(info);
            hq.BeginOutputReadLine();
            WaitFor(Port);
            WaitFor(HqPort);
            // Under the test host, Mono's first SOAP proxy swaps the configuration system for System.Web's,
            // which does not read this assembly's config: make one (its own constructor then finds no URL)
            // and put the old one back.
            System.Reflection.FieldInfo fi = typeof(System.Configuration.ConfigurationManager).GetField("configSystem",
                System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic);
            object saved = fi.GetValue(null);
            try { new DataService(); }
            catch (ArgumentNullException) { }
            fi.SetValue(null, saved);
        }

        private static void WaitFor(int port)
        {
            for (int i = 0; i < 300; i++)
            {
                try { using (new TcpClient("127.0.0.1", port)) return; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            throw new InvalidOperationException("a stand-in did not start on port " + port);
        }

        public void Dispose()
        {
            if (!server.HasExited) server.Kill();
            if (!hq.HasExited) hq.Kill();
        }
    }

    [CollectionDefinition("db")]
    public class DatabaseCollection : ICollectionFixture<DatabaseFixture> { }
}
