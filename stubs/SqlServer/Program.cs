// Stand-in for Microsoft SQL Server, for development and tests only: it speaks enough TDS 7.4 for
// Mono's System.Data.SqlClient and hands the work to SQLite (Microsoft.Data.Sqlite).
//
//   dotnet build stubs/SqlServer/SqlServer.csproj
//   dotnet stubs/SqlServer/bin/Debug/net10.0/SqlServer.dll <port> <dbfile> <schema.sql>
//
// Listens on 127.0.0.1:<port>. If <dbfile> does not exist it is created by running <schema.sql>
// (T-SQL: CREATE TABLE/PROCEDURE ... separated by GO); procedures are re-read from the schema at
// every start (and kept in table __tsql_procs). Supports: PRELOGIN (no encryption), LOGIN7, SQL batches,
// RPC (procedures, sp_executesql, OUTPUT params, RETURN status), transactions, SqlBulkCopy, attention.
// Set SQLSTUB_LOG=1 to log requests and the SQLite statements they become. See README.md for T-SQL coverage.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace SqlServerStub
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 3) { Console.Error.WriteLine("usage: SqlServer <port> <dbfile> <schema.sql>"); return 2; }
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            Engine.Log = Environment.GetEnvironmentVariable("SQLSTUB_LOG") == "1";
            int port = int.Parse(args[0]); string db = Path.GetFullPath(args[1]);
            bool fresh = !File.Exists(db);
            Catalog.DbFile = db;
            var e = new Engine(db);
            if (fresh) e.Run("PRAGMA journal_mode=WAL");
            e.Run("CREATE TABLE IF NOT EXISTS __tsql_procs(name TEXT PRIMARY KEY COLLATE NOCASE, src TEXT)");
            e.LoadStoredProcs();
            if (File.Exists(args[2])) e.LoadSchema(File.ReadAllText(args[2]), fresh);
            else if (fresh) { Console.Error.WriteLine("schema file not found: " + args[2]); return 2; }
            var listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Console.WriteLine($"SQL Server stand-in listening on 127.0.0.1:{port} (SQLite {db}, {Catalog.Procs.Count} procedures)");
            while (true)
            {
                var client = listener.AcceptTcpClient();
                new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
            }
        }
    }

    /// <summary>One client connection: TDS packet framing and request dispatch.</summary>
    public class Session
    {
        readonly TcpClient client; readonly NetworkStream ns; int packetSize = 4096; byte packetId; Engine e;
        public Session(TcpClient c) { client = c; ns = c.GetStream(); client.NoDelay = true; }

        public void Run()
        {
            try
            {
                while (true)
                {
                    var (type, data) = Read();
                    if (data == null) break;
                    if (Engine.Log) Console.Error.WriteLine($"<- packet type 0x{type:X2}, {data.Length} bytes");
                    switch (type)
                    {
                        case 0x12: Send(Prelogin()); break;
                        case 0x10: Login(data); break;
                        case 0x01: Request(() => { var r = new TdsIn(data); r.SkipAllHeaders(); var sql = Encoding.Unicode.GetString(data, r.P, data.Length - r.P); if (Engine.Log) Console.Error.WriteLine("batch: " + sql); e.ExecBatch(sql); }, 0xFD); break;
                        case 0x03: Rpc(data); break;
                        case 0x0E: Request(() => Tm(data), 0xFD); break;
                        case 0x07: Request(() => e.BulkLoad(new TdsIn(data)), 0xFD); break;
                        case 0x06: var o = new TdsOut(); o.Done(0xFD, TdsOut.ATTN, 0, 0); Send(o); break;
                        default: throw new IOException("unsupported packet type " + type);
                    }
                }
            }
            catch (Exception ex) when (ex is IOException || ex is SocketException || ex is ObjectDisposedException) { }
            catch (Exception ex) { Console.Error.WriteLine("session error: " + ex); }
            finally
            {
                try { if (e != null && e.TranCount > 0) e.Run("ROLLBACK"); e?.Db.Dispose(); } catch { }
                client.Close();
            }
        }

        (byte, byte[]) Read()
        {
            var ms = new MemoryStream(); byte type = 0; var h = new byte[8];
            while (true)
            {
                if (!ReadExact(h, 8)) return (0, null);
                type = h[0]; int len = h[2] << 8 | h[3];
                if ((h[1] & 0x18) != 0 && e != null) { e.NoCount = false; e.FmtOnly = false; } // RESETCONNECTION (pooled reuse)
                var body = new byte[len - 8];
                if (!ReadExact(body, body.Length)) return (0, null);
                ms.Write(body, 0, body.Length);
                if ((h[1] & 1) != 0) return (type, ms.ToArray());
            }
        }
        bool ReadExact(byte[] b, int n)
        {
            for (int got = 0; got < n;) { int k = ns.Read(b, got, n - got); if (k <= 0) return false; got += k; }
            return true;
        }

        void Send(TdsOut o)
        {
            var data = o.Ms.ToArray(); int max = packetSize - 8, pos = 0;
            do
            {
                int n = Math.Min(max, data.Length - pos); bool last = pos + n >= data.Length;
                var pkt = new byte[n + 8];
                pkt[0] = 0x04; pkt[1] = (byte)(last ? 1 : 0); pkt[2] = (byte)((n + 8) >> 8); pkt[3] = (byte)(n + 8); pkt[4] = 0; pkt[5] = 0x33; pkt[6] = ++packetId;
                Array.Copy(data, pos, pkt, 8, n);
                ns.Write(pkt, 0, pkt.Length); pos += n;
            } while (pos < data.Length);
        }

        /// <summary>
        /// Always answers that encryption is not supported, so the client goes on without TLS; SQL
        /// Server itself can negotiate TLS during prelogin.
        /// </summary>
        static TdsOut Prelogin()
        {
            var o = new TdsOut();
            // option table: VERSION(6) ENCRYPTION(1) INSTOPT(1) THREADID(4) MARS(1) then terminator
            byte[][] vals = { new byte[] { 11, 0, 0, 0, 0, 0 }, new byte[] { 2 /* ENCRYPT_NOT_SUP */ }, new byte[] { 0 }, new byte[4], new byte[] { 0 } };
            int off = vals.Length * 5 + 1;
            for (int i = 0; i < vals.Length; i++) { o.B((byte)i); o.B((byte)(off >> 8)); o.B((byte)off); o.B(0); o.B((byte)vals[i].Length); off += vals[i].Length; }
            o.B(0xFF);
            foreach (var v in vals) o.Bytes(v);
            return o;
        }

        void Login(byte[] d)
        {
            int requested = BitConverter.ToInt32(d, 8);
            var r = new TdsIn(d, 68); int ib = r.U16(), cch = r.U16();
            string db = cch > 0 ? Encoding.Unicode.GetString(d, ib, cch * 2) : "POS";
            // The user name and password in the login packet are never read, so any login is
            // accepted, unlike SQL Server, which refuses an unknown login with error 18456.
            e = new Engine(Catalog.DbFile);
            var o = new TdsOut();
            o.EnvChange(1, db, "master");
            o.Message(false, 5701, 0, $"Changed database context to '{db}'.", null);
            o.EnvChangeBin(7, TI.DefColl, null);
            o.EnvChange(2, "us_english", "");
            int size = requested >= 512 && requested <= 32767 ? requested : 4096;
            o.EnvChange(4, size.ToString(), packetSize.ToString());
            o.LoginAck();
            o.Done(0xFD, 0, 0, 0);
            Send(o);
            packetSize = size;
        }

        /// <summary>Runs a request; a SqlErr becomes an ERROR token followed by a DONE with the error bit.</summary>
        void Request(Action run, byte doneTok)
        {
            e.Out = new TdsOut(); e.Depth = 0;
            try { run(); }
            catch (Exception ex)
            {
                var se = ex as SqlErr ?? (ex is Microsoft.Data.Sqlite.SqliteException sx ? Engine.Map(sx) : new SqlErr(50000, ex.Message));
                if (Engine.Log || !(ex is SqlErr)) Console.Error.WriteLine("error: " + ex.Message);
                e.Out.Message(true, se.Number, se.Class, se.Message, null);
                e.Out.Done(doneTok, TdsOut.ERROR, 0, 0);
            }
            if (doneTok == 0xFD) e.Out.Finish();
            Send(e.Out);
        }

        void Rpc(byte[] data)
        {
            Request(() =>
            {
                var r = new TdsIn(data); r.SkipAllHeaders();
                while (!r.Eof)
                {
                    int nl = r.U16();
                    // Of the special procedure ids only 10 (sp_executesql) is handled; any other,
                    // such as sp_prepare, raises error 50000 here, while SQL Server runs them.
                    string name = nl == 0xFFFF ? (r.U16() == 10 ? "sp_executesql" : throw new SqlErr(50000, "Unsupported special procedure id.")) : r.Str(nl);
                    r.U16(); // option flags
                    var args = new List<Arg>(); var sentNames = new List<string>();
                    while (!r.Eof && r.D[r.P] != 0x80 && r.D[r.P] != 0xFF)
                    {
                        string pn = r.BVar(); byte st = r.U8(); var ti = r.TypeInfo();
                        var v = r.Value(ti);
                        if (pn.Length > 0 && pn[0] != '@') pn = "@" + pn;
                        sentNames.Add(pn);
                        args.Add(new Arg { Name = pn.Length == 0 ? null : pn, Val = Conv.ToSqlite(v), Output = (st & 1) != 0, IsDefault = (st & 2) != 0, Type = ti });
                    }
                    bool more = !r.Eof; if (more) r.U8();
                    if (Engine.Log) Console.Error.WriteLine($"rpc: {name}({string.Join(", ", sentNames)})");
                    int rc = e.CallProc(name, args);
                    e.Out.ReturnStatus(rc);
                    for (int i = 0; i < args.Count; i++)
                        if (args[i].Output) e.Out.ReturnValue(i, sentNames[i], args[i].Type, args[i].Val);
                    e.Out.Done(0xFE, (ushort)(more ? TdsOut.MORE : 0), 0, 0);
                }
            }, 0xFE);
        }

        void Tm(byte[] data)
        {
            var r = new TdsIn(data); r.SkipAllHeaders();
            int type = r.U16();
            switch (type)
            {
                case 5: e.BeginTran(); break;
                case 7: case 8:
                    r.BVar(); int flags = r.Eof ? 0 : r.U8();
                    if (type == 7) { if (e.TranCount > 1) e.TranCount = 1; e.CommitTran(); } else e.RollbackTran();
                    if ((flags & 1) != 0) e.BeginTran();
                    break;
                // No savepoint is recorded, and the name sent with a rollback request is ignored,
                // whereas SQL Server can roll back to a named savepoint.
                case 9: break; // save point: accepted
                default: throw new SqlErr(50000, "Unsupported transaction manager request " + type);
            }
            e.Out.Done(0xFD, 0, 0, 0);
        }
    }
}
