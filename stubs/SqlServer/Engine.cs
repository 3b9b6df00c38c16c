// Stand-in for Microsoft SQL Server (test/dev only): runs T-SQL batches and stored procedures by
// interpreting control flow (DECLARE/SET/IF/RETURN/EXEC) and handing each statement to SQLite.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStub
{
    public class PDef { public string Name, Type; public object Default; public bool HasDefault, Output; }
    public class Proc { public string Name, Source; public List<PDef> Params = new List<PDef>(); public SBlock Body; }
    public class Var { public string Type; public object Val; }
    public class Frame
    {
        public Dictionary<string, Var> V = new Dictionary<string, Var>(StringComparer.OrdinalIgnoreCase);
        public int Ret; public bool Returned; public string Proc;
    }
    public class Arg { public string Name; public object Val; public bool Output, IsDefault; public TI Type; public string OutVar; }
    public class ColInfo { public string Name, Type; public bool Ident, NotNull; }

    /// <summary>Shared state: procedures and table metadata.</summary>
    public static class Catalog
    {
        public static string DbFile;
        public static readonly ConcurrentDictionary<string, Proc> Procs = new ConcurrentDictionary<string, Proc>(StringComparer.OrdinalIgnoreCase);
        public static readonly ConcurrentDictionary<string, List<ColInfo>> Tables = new ConcurrentDictionary<string, List<ColInfo>>(StringComparer.OrdinalIgnoreCase);
        public static Dictionary<string, bool> CharCols, DateCols; // column name -> is char- (datetime-) typed in every table that has it
        public static void Invalidate() { Tables.Clear(); CharCols = DateCols = null; }
    }

    public partial class Engine : IScope
    {
        public readonly SqliteConnection Db;
        public TdsOut Out = new TdsOut();
        public int TranCount; public long TranId; static long tranSeq;
        public bool NoCount, FmtOnly; public long RowCount; public int Depth;
        public string BulkTable; public List<string> BulkCols;
        Frame cur = new Frame();

        public Engine(string dbFile)
        {
            Db = new SqliteConnection("Data Source=" + dbFile + ";Default Timeout=30");
            Db.Open();
            Run("PRAGMA busy_timeout=10000");
            Functions.Register(this);
        }
        public void Run(string sql) { using var c = Db.CreateCommand(); c.CommandText = sql; c.ExecuteNonQuery(); }
        byte DoneTok => Depth == 0 ? (byte)0xFD : (byte)0xFF;
        ushort CountFlag => NoCount ? (ushort)0 : TdsOut.COUNT;

        // ------------------------------------------------------------ IScope
        public string VarType(string name) => cur.V.TryGetValue(name, out var v) ? v.Type : null;
        public bool IsCharColumn(string name) => ColumnsOfType(ref Catalog.CharCols, ti => ti?.IsChar == true).TryGetValue(name, out var r) && r;
        public bool IsDateColumn(string name) => ColumnsOfType(ref Catalog.DateCols, ti => ti?.Code == 0x6F).TryGetValue(name, out var r) && r;
        Dictionary<string, bool> ColumnsOfType(ref Dictionary<string, bool> cache, Func<TI, bool> ofType)
        {
            if (cache != null) return cache;
            var m = new Dictionary<string, bool>(StringComparer.OrdinalIgnoreCase);
            foreach (var t in TableNames())
                foreach (var c in TableCols(t) ?? new List<ColInfo>())
                {
                    bool ok = ofType(TI.FromDecl(c.Type));
                    m[c.Name] = m.TryGetValue(c.Name, out var prev) ? prev && ok : ok;
                }
            return cache = m;
        }
        public List<string> InsertColumns(string table) => TableCols(table)?.Where(c => !c.Ident).Select(c => c.Name).ToList();

        public List<string> TableNames()
        {
            var r = new List<string>();
            using var c = Db.CreateCommand(); c.CommandText = "SELECT name FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite%' AND name NOT LIKE '\\_\\_%' ESCAPE '\\'";
            using var rd = c.ExecuteReader(); while (rd.Read()) r.Add(rd.GetString(0));
            return r;
        }
        public List<ColInfo> TableCols(string table)
        {
            if (table == null) return null;
            if (Catalog.Tables.TryGetValue(table, out var cols)) return cols;
            cols = new List<ColInfo>(); string sql;
            using (var c = Db.CreateCommand())
            {
                c.CommandText = "SELECT sql FROM sqlite_master WHERE type IN ('table','view') AND name = @n COLLATE NOCASE"; c.Parameters.AddWithValue("@n", table);
                sql = c.ExecuteScalar() as string;
                if (sql == null) return null;
                c.CommandText = "PRAGMA table_info(\"" + table.Replace("\"", "\"\"") + "\")";
                using var rd = c.ExecuteReader();
                while (rd.Read())
                    cols.Add(new ColInfo { Name = rd.GetString(1), Type = rd.IsDBNull(2) ? "" : rd.GetString(2), NotNull = rd.GetInt64(3) != 0, Ident = rd.GetInt64(5) == 1 && rd.GetString(2) == "INTEGER" && sql.Contains("AUTOINCREMENT") });
            }
            return Catalog.Tables[table] = cols;
        }

        // ------------------------------------------------------------ entry points
        public void ExecBatch(string sql)
        {
            var block = Parser.ParseBatch(sql);
            var f = new Frame();
            if (block.Body.Count > 0 && block.Body[0] is SSimple s0 && s0.T[0].IsName && !Parser.Starts.Contains(s0.T[0].S))
                if (s0.T.Count > 1 && s0.T[1].K == TK.Op && !s0.T[1].Is(".")) throw Err.Syntax(s0.T[1].S); else // "procname args" as a whole batch
                block.Body[0] = new SSimple { Kind = "EXEC", T = new[] { new Tok(TK.Ident, "EXEC") }.Concat(s0.T).ToList() };
            Exec(block, f);
        }

        /// <summary>Runs a procedure (RPC or EXEC); returns the RETURN status, fills output values.</summary>
        public int CallProc(string name, List<Arg> args)
        {
            string pn = name.Split('.').Last().Trim('[', ']');
            if (pn.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase)) return ExecuteSql(args);
            if (pn.StartsWith("sp_tablecollations", StringComparison.OrdinalIgnoreCase)) { TableCollations(Conv.ToStr(args.FirstOrDefault()?.Val)); return 0; }
            // This does nothing in the stub: NoCount, FmtOnly and an open transaction count stay
            // as they were. SQL Server's sp_reset_connection resets that session state.
            if (pn.Equals("sp_reset_connection", StringComparison.OrdinalIgnoreCase)) return 0;
            if (!Catalog.Procs.TryGetValue(pn, out var p)) throw new SqlErr(2812, $"Could not find stored procedure '{pn}'.");
            var f = new Frame { Proc = p.Name };
            int pos = 0;
            foreach (var a in args)
            {
                PDef d;
                if (a.Name != null)
                {
                    d = p.Params.FirstOrDefault(x => x.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase));
                    if (d == null) throw new SqlErr(8145, $"{a.Name} is not a parameter for procedure {p.Name}.");
                }
                else
                {
                    if (pos >= p.Params.Count) throw new SqlErr(8144, $"Procedure or function {p.Name} has too many arguments specified.");
                    d = p.Params[pos++];
                }
                if (!a.IsDefault) f.V[d.Name] = new Var { Type = d.Type, Val = Conv.ToDecl(d.Type, a.Val) };
                a.Name = d.Name;
            }
            foreach (var d in p.Params.Where(d => !f.V.ContainsKey(d.Name)))
            {
                if (!d.HasDefault) throw new SqlErr(201, $"Procedure or function '{p.Name}' expects parameter '{d.Name}', which was not supplied.");
                f.V[d.Name] = new Var { Type = d.Type, Val = Conv.ToDecl(d.Type, d.Default) };
            }
            Nested(f, p.Body);
            foreach (var a in args) if (a.Output && p.Params.Any(d => d.Output && d.Name.Equals(a.Name, StringComparison.OrdinalIgnoreCase))) a.Val = f.V[a.Name].Val;
            return f.Ret;
        }

        void Nested(Frame f, Stmt body)
        {
            var saved = cur; bool savedNoCount = NoCount; Depth++;
            try { Exec(body, f); }
            finally { cur = saved; Depth--; NoCount = savedNoCount; }
        }

        int ExecuteSql(List<Arg> args)
        {
            if (args.Count == 0) throw new SqlErr(201, "Procedure or function 'sp_executesql' expects parameter '@statement', which was not supplied.");
            string sql = Conv.ToStr(args[0].Val) ?? "";
            var f = new Frame();
            if (args.Count > 1 && args[1].Val is string decl && decl.Trim().Length > 0)
            {
                var dt = Lexer.Lex(decl);
                foreach (var (s, e) in Translator.SplitCommas(dt, 0, dt.Count))
                {
                    int te = e;
                    if (dt[te - 1].Is("OUTPUT") || dt[te - 1].Is("OUT")) te--;
                    string type = Translator.TypeText(dt, s + 1, te);
                    f.V[dt[s].S] = new Var { Type = type };
                }
            }
            foreach (var a in args.Skip(2))
            {
                if (a.Name == null || !f.V.TryGetValue(a.Name, out var v)) throw new SqlErr(8178, $"The parameterized query expects the parameter '{a.Name}', which was not supplied.");
                v.Val = Conv.ToDecl(v.Type, a.Val);
            }
            Nested(f, Parser.ParseBatch(sql));
            foreach (var a in args.Skip(2)) if (a.Output) a.Val = f.V[a.Name].Val;
            return 0;
        }

        // ------------------------------------------------------------ statements
        void Exec(Stmt s, Frame f)
        {
            cur = f;
            switch (s)
            {
                case SBlock b:
                    foreach (var x in b.Body) { if (f.Returned) break; Exec(x, f); cur = f; }
                    break;
                case SIf i:
                    if (EvalCond(i.Cond, f)) Exec(i.Then, f); else if (i.Else != null) Exec(i.Else, f);
                    break;
                case SSimple ss: Simple(ss, f); break;
            }
        }

        void Simple(SSimple s, Frame f)
        {
            var t = s.T;
            switch (s.Kind)
            {
                case "SELECT": Select(t, f); return;
                case "INSERT":
                    if (t.Count > 1 && t[1].Is("BULK")) { InsertBulkHeader(t); return; }
                    Dml(t, f, 0xC3); return;
                case "UPDATE": Dml(t, f, 0xC5); return;
                case "DELETE": case "TRUNCATE": Dml(t, f, 0xC4); return;
                case "DECLARE": Declare(t, f); return;
                case "SET": Set(t, f); return;
                case "RETURN":
                    if (t.Count > 1) f.Ret = (int)Conv.ToLong(Eval(t.GetRange(1, t.Count - 1), f) ?? 0L);
                    f.Returned = true; return;
                case "EXEC": ExecStmt(t, f); return;
                case "BEGIN": if (t.Count > 1 && t[1].Is("DISTRIBUTED")) throw new SqlErr(8501, "Distributed transactions are not supported."); BeginTran(); return;
                case "COMMIT": CommitTran(); return;
                case "ROLLBACK": RollbackTran(); return;
                // SAVE TRANSACTION sets no savepoint here, so a later ROLLBACK undoes the whole
                // transaction. SQL Server can roll back to a named savepoint.
                case "SAVE": return;
                case "CREATE": Ddl(s, f); return;
                case "CREATE PROC": case "CREATE PROCEDURE": case "ALTER PROC": case "ALTER PROCEDURE": DefineProc(t); return;
                // USE and the permission statements are accepted without any effect. SQL Server
                // would switch database or change permissions.
                case "USE": case "GRANT": case "DENY": case "REVOKE": case "CHECKPOINT": return;
                case "DBCC": Out.Message(false, 2528, 10, "DBCC execution completed. If DBCC printed error messages, contact your system administrator.", null); return;
                case "DUMP": case "BACKUP":
                    var opt = t.FirstOrDefault(x => x.Is("NO_LOG") || x.Is("TRUNCATE_ONLY"));
                    if (opt != null) throw new SqlErr(155, $"'{opt.U}' is not a recognized BACKUP option.", 15);
                    if (s.Kind == "DUMP") throw Err.Keyword("DUMP");
                    // BACKUP always fails in this stub, while SQL Server performs it.
                    throw new SqlErr(3013, "BACKUP DATABASE is terminating abnormally (not supported by this server).");
                default: throw Err.Syntax(t[0].S);
            }
        }

        // ------------------------------------------------------------ SQLite calls
        SqliteCommand Command(string sql, Translator tr, Frame f)
        {
            var c = Db.CreateCommand(); c.CommandText = sql;
            if (tr != null)
                foreach (var v in tr.Vars)
                {
                    object val;
                    switch (v.ToLowerInvariant())
                    {
                        case "@__rowcount": val = RowCount; break;
                        case "@__trancount": val = (long)TranCount; break;
                        case "@__error": val = (long)0; break;
                        default:
                            if (!f.V.TryGetValue(v, out var var)) throw new SqlErr(137, $"Must declare the scalar variable \"{v}\".", 15);
                            val = var.Val; break;
                    }
                    c.Parameters.AddWithValue(v.ToLowerInvariant(), val ?? DBNull.Value);
                }
            if (Log) Console.Error.WriteLine("  sqlite> " + sql);
            return c;
        }
        public static bool Log;

        int Sqlite(string sql, Translator tr, Frame f)
        {
            using var c = Command(sql, tr, f);
            try { return c.ExecuteNonQuery(); } catch (SqliteException e) { throw Map(e); }
        }

        object Eval(List<Tok> expr, Frame f)
        {
            if (expr.Count == 0) return null;
            var tr = new Translator(this);
            using var c = Command("SELECT " + tr.Tr(expr), tr, f);
            try { var r = c.ExecuteScalar(); return r is DBNull ? null : r; } catch (SqliteException e) { throw Map(e); }
        }
        bool EvalCond(List<Tok> cond, Frame f)
        {
            var tr = new Translator(this);
            using var c = Command("SELECT CASE WHEN " + tr.Tr(cond) + " THEN 1 ELSE 0 END", tr, f);
            try { return Convert.ToInt64(c.ExecuteScalar()) == 1; } catch (SqliteException e) { throw Map(e); }
        }

        public static SqlErr Map(SqliteException e)
        {
            string m = e.Message; Match x;
            if ((x = Regex.Match(m, "no such table: (?:main\\.)?([^\\s']+)")).Success) return new SqlErr(208, $"Invalid object name '{x.Groups[1].Value}'.");
            if ((x = Regex.Match(m, "no such column: ([^\\s']+)")).Success) return new SqlErr(207, $"Invalid column name '{x.Groups[1].Value.Split('.').Last()}'.");
            if ((x = Regex.Match(m, "no such function: ([^\\s']+)")).Success) return new SqlErr(195, $"'{x.Groups[1].Value}' is not a recognized built-in function name.", 15);
            if ((x = Regex.Match(m, "near \"([^\"]*)\": syntax error")).Success) return Err.Syntax(x.Groups[1].Value);
            // Every SQLite UNIQUE failure, including one from a plain UNIQUE constraint, is
            // reported as a violation of a primary key named PK_<table>. SQL Server names the
            // actual constraint, reports UNIQUE KEY violations as such, and uses 2601 for unique
            // indexes.
            if ((x = Regex.Match(m, "UNIQUE constraint failed: (\\w+)\\.(\\w+)")).Success)
                return new SqlErr(2627, $"Violation of PRIMARY KEY constraint 'PK_{x.Groups[1].Value}'. Cannot insert duplicate key in object 'dbo.{x.Groups[1].Value}'.", 14);
            // This message always names the database POS, whatever file is open, while SQL Server
            // names the current database.
            if ((x = Regex.Match(m, "NOT NULL constraint failed: (\\w+)\\.(\\w+)")).Success)
                return new SqlErr(515, $"Cannot insert the value NULL into column '{x.Groups[2].Value}', table 'POS.dbo.{x.Groups[1].Value}'; column does not allow nulls. INSERT fails.");
            if ((x = Regex.Match(m, "'(Conversion failed[^']*)'")).Success) return new SqlErr(241, x.Groups[1].Value);
            if (m.Contains("FOREIGN KEY constraint failed")) return new SqlErr(547, "The statement conflicted with a FOREIGN KEY constraint.");
            if (m.Contains("values were supplied") || m.Contains("values for") && m.Contains("columns")) return new SqlErr(213, "Column name or number of supplied values does not match table definition.");
            if ((x = Regex.Match(m, "table (\\S+) already exists")).Success) return new SqlErr(2714, $"There is already an object named '{x.Groups[1].Value.Trim('"')}' in the database.");
            if (e.SqliteErrorCode == 5 || e.SqliteErrorCode == 6) return new SqlErr(1222, "Lock request time out period exceeded.");
            return new SqlErr(50000, "SQLite: " + m);
        }

        // ------------------------------------------------------------ SELECT / DML
        void Select(List<Tok> t, Frame f)
        {
            int i = 1;
            if (i < t.Count && (t[i].Is("DISTINCT") || t[i].Is("ALL"))) i++;
            if (i < t.Count && t[i].Is("TOP")) i += t[i + 1].Is("(") ? Translator.Match(t, i + 1) - i + 1 : 2;
            if (i + 1 < t.Count && t[i].K == TK.Var && t[i + 1].Is("=") && !t[i].S.StartsWith("@@")) { SelectAssign(t, i, f); return; }
            if (FmtOnly && t.Count >= 4 && t[1].Is("*") && t[2].Is("FROM") && t.Skip(3).All(x => x.IsName || x.Is(".")))
            {
                var cols = TableCols(t.Last().S) ?? throw new SqlErr(208, $"Invalid object name '{t.Last().S}'.");
                Out.ColMetadata(cols.Select(c => { var ti = TI.FromDecl(c.Type) ?? TI.NVarChar(4000); ti.Name = c.Name; ti.Ident = c.Ident; ti.Nullable = !c.NotNull; return ti; }).ToList());
                Out.Done(DoneTok, TdsOut.MORE, 0xC1, 0);
                return;
            }
            var tr = new Translator(this);
            QueryToClient(tr.Tr(t), tr, f);
        }

        /// <summary>Runs a query and sends its rows as a result set.</summary>
        void QueryToClient(string sql, Translator tr, Frame f)
        {
            using var c = Command(sql, tr, f);
            try
            {
                using var r = c.ExecuteReader();
                int n = r.FieldCount;
                var cols = new TI[n];
                DataTable st = null; try { st = r.GetSchemaTable(); } catch { }
                for (int i = 0; i < n; i++)
                {
                    string bt = st?.Rows[i]["BaseTableName"] as string, bc = st?.Rows[i]["BaseColumnName"] as string;
                    var ci = bt != null && bc != null ? TableCols(bt)?.FirstOrDefault(x => x.Name.Equals(bc, StringComparison.OrdinalIgnoreCase)) : null;
                    cols[i] = ci == null ? null : TI.FromDecl(ci.Type);
                    string name = r.GetName(i);
                    // A column without a base column is sent unnamed when its name is not a plain
                    // identifier, for example an alias containing a space. SQL Server sends such
                    // an alias as written.
                    if (cols[i] != null) { cols[i].Name = name; cols[i].Ident = ci.Ident; }
                    else if (!Regex.IsMatch(name, @"^[\p{L}_#][\p{L}\p{N}_#$@]*$")) name = "";
                    if (cols[i] == null) cols[i] = new TI { Name = name };
                }
                var rows = new List<object[]>();
                if (!FmtOnly) while (r.Read()) { var row = new object[n]; r.GetValues(row); for (int i = 0; i < n; i++) if (row[i] is DBNull) row[i] = null; rows.Add(row); }
                for (int i = 0; i < n; i++) cols[i] = Fit(cols[i], rows, i);
                Out.ColMetadata(cols);
                foreach (var row in rows) Out.Row(cols, row);
                RowCount = rows.Count;
                Out.Done(DoneTok, (ushort)(TdsOut.MORE | CountFlag), 0xC1, rows.Count);
            }
            catch (SqliteException e) { throw Map(e); }
        }

        /// <summary>Keeps the declared column type when all values fit it, else infers one from the values.</summary>
        static TI Fit(TI c, List<object[]> rows, int i)
        {
            // Reported types depend on the returned values here. An int column holding 3000000000
            // is sent as 8 bytes, and an nvarchar column whose values outgrow its length is
            // widened. SQL Server reports the declared types whatever the data.
            if (c.Code != 0)
            {
                bool ok = true; int maxLen = 0;
                foreach (var row in rows)
                {
                    var v = row[i]; if (v == null) continue;
                    try
                    {
                        switch (c.Code)
                        {
                            case 0x26: long l = Conv.ToLong(v); if (v is double d && d != Math.Floor(d)) ok = false; if (c.Len == 4 && (l > int.MaxValue || l < int.MinValue)) c.Len = 8; break;
                            case 0x68: Conv.ToLong(v); break;
                            case 0x6A: case 0x6E: Conv.ToDecimal(v); break;
                            case 0x6D: Conv.ToDouble(v); break;
                            case 0x6F: if (!Conv.TryDate(v, out _)) ok = false; break;
                            case 0x24: Conv.ToGuid(v); break;
                            case 0xE7: maxLen = Math.Max(maxLen, Conv.ToStr(v).Length); break;
                        }
                    }
                    catch { ok = false; }
                    if (!ok) break;
                }
                if (c.Code == 0xE7 && c.Len != 0xFFFF && maxLen * 2 > c.Len) c.Len = maxLen > 4000 ? 0xFFFF : 8000;
                if (ok) return c;
            }
            bool str = false, real = false, blob = false, big = false; int len = 0;
            foreach (var row in rows)
            {
                switch (row[i])
                {
                    case null: break;
                    case string s: str = true; len = Math.Max(len, s.Length); break;
                    case double _: real = true; break;
                    case byte[] b: blob = true; len = Math.Max(len, b.Length); break;
                    case long l: if (l > int.MaxValue || l < int.MinValue) big = true; break;
                }
            }
            // Expression columns are typed from their values: text as nvarchar, any double as
            // money, and integers as int or bigint. A column with no non-null value, as under
            // FMTONLY, is sent as int. SQL Server types an expression from the expression itself.
            var r = blob ? TI.VarBinary(len > 8000 ? -1 : 8000) : str ? TI.NVarChar(len > 4000 ? -1 : 4000) : real ? TI.Money() : TI.Int(big ? 8 : 4);
            r.Name = c.Name; r.Ident = c.Ident;
            return r;
        }

        void SelectAssign(List<Tok> t, int start, Frame f)
        {
            int end = t.Count, d = 0;
            for (int j = start; j < t.Count; j++) { if (t[j].Is("(")) d++; else if (t[j].Is(")")) d--; else if (d == 0 && t[j].Is("FROM")) { end = j; break; } }
            var targets = new List<string>(); var q = t.GetRange(0, start);
            foreach (var (s, e) in Translator.SplitCommas(t, start, end))
            {
                if (t[s].K != TK.Var || !t[s + 1].Is("=")) throw new SqlErr(141, "A SELECT statement that assigns a value to a variable must not be combined with data-retrieval operations.", 15);
                if (targets.Count > 0) q.Add(new Tok(TK.Op, ","));
                targets.Add(t[s].S); q.AddRange(t.GetRange(s + 2, e - s - 2));
            }
            q.AddRange(t.GetRange(end, t.Count - end));
            var tr = new Translator(this);
            using var c = Command(tr.Tr(q), tr, f);
            try
            {
                using var r = c.ExecuteReader(); long n = 0;
                while (r.Read()) { n++; for (int i = 0; i < targets.Count; i++) Assign(f, targets[i], r.IsDBNull(i) ? null : r.GetValue(i)); }
                RowCount = n;
            }
            catch (SqliteException e) { throw Map(e); }
        }

        void Assign(Frame f, string name, object v)
        {
            if (!f.V.TryGetValue(name, out var var)) throw new SqlErr(137, $"Must declare the scalar variable \"{name}\".", 15);
            var.Val = Conv.ToDecl(var.Type, v);
        }

        void Dml(List<Tok> t, Frame f, ushort curCmd)
        {
            var tr = new Translator(this);
            string sql = tr.Tr(t);
            // INSERT, UPDATE and DELETE run here even while FMTONLY is on. With SET FMTONLY ON,
            // SQL Server returns only metadata and changes no rows.
            int n = Sqlite(sql, tr, f);
            RowCount = n;
            Out.Done(DoneTok, (ushort)(TdsOut.MORE | CountFlag), curCmd, n);
        }

        void Declare(List<Tok> t, Frame f)
        {
            foreach (var (s, e) in Translator.SplitCommas(t, 1, t.Count))
            {
                if (t[s].K != TK.Var) throw Err.Syntax(t[s].S);
                int ts = s + 1; if (ts < e && t[ts].Is("AS")) ts++;
                // Table variables and cursors are rejected here, while SQL Server supports both.
                if (ts < e && (t[ts].Is("TABLE") || t[ts].Is("CURSOR"))) throw new SqlErr(50000, $"DECLARE ... {t[ts].U} is not supported by this server.");
                int eq = t.FindIndex(ts, e - ts, x => x.Is("="));
                string type = Translator.TypeText(t, ts, eq < 0 ? e : eq);
                var v = new Var { Type = type };
                f.V[t[s].S] = v;
                if (eq >= 0) v.Val = Conv.ToDecl(type, Eval(t.GetRange(eq + 1, e - eq - 1), f));
            }
        }

        void Set(List<Tok> t, Frame f)
        {
            if (t.Count < 3) throw Err.Syntax(t.Last().S);
            if (t[1].K == TK.Var)
            {
                var op = t[2]; var expr = t.GetRange(3, t.Count - 3);
                if (op.S.Length == 2 && op.S[1] == '=') // SET @x += expr
                    expr = new List<Tok> { t[1], new Tok(TK.Op, op.S.Substring(0, 1)), new Tok(TK.Op, "(") }.Concat(expr).Append(new Tok(TK.Op, ")")).ToList();
                else if (!op.Is("=")) throw Err.Syntax(op.S);
                Assign(f, t[1].S, Eval(expr, f));
                return;
            }
            bool on = t.Last().Is("ON");
            if (t[1].Is("NOCOUNT")) NoCount = on;
            else if (t[1].Is("FMTONLY")) FmtOnly = on;
            // other SET options (ANSI_NULLS, QUOTED_IDENTIFIER, XACT_ABORT, TRANSACTION ISOLATION LEVEL, ...) are accepted and ignored
        }

        // ------------------------------------------------------------ EXEC
        void ExecStmt(List<Tok> t, Frame f)
        {
            int i = 1;
            if (i < t.Count && t[i].Is("("))
            {
                int m = Translator.Match(t, i);
                string sql = Conv.ToStr(Eval(t.GetRange(i + 1, m - i - 1), f)) ?? "";
                Nested(new Frame(), Parser.ParseBatch(sql));
                return;
            }
            string retVar = null;
            if (i + 1 < t.Count && t[i].K == TK.Var && t[i + 1].Is("=")) { retVar = t[i].S; i += 2; }
            var name = new StringBuilder();
            if (t[i].K == TK.Var) { name.Append(Conv.ToStr(f.V.TryGetValue(t[i].S, out var pv) ? pv.Val : null)); i++; }
            else while (i < t.Count && (t[i].IsName || t[i].Is(".")))
                {
                    bool wasName = t[i].IsName; name.Append(t[i].S); i++;
                    if (wasName && !(i < t.Count && t[i].Is("."))) break;
                }
            var args = new List<Arg>();
            foreach (var (s, e0) in Translator.SplitCommas(t, i, t.Count))
            {
                int s2 = s, e = e0; var a = new Arg();
                if (t[e - 1].Is("OUTPUT") || t[e - 1].Is("OUT")) { a.Output = true; e--; }
                if (t[s2].K == TK.Var && s2 + 1 < e && t[s2 + 1].Is("=")) { a.Name = t[s2].S; s2 += 2; }
                if (e - s2 == 1 && t[s2].Is("DEFAULT")) a.IsDefault = true;
                else if (a.Output && e - s2 == 1 && t[s2].K == TK.Var) { a.OutVar = t[s2].S; a.Val = f.V.TryGetValue(a.OutVar, out var ov) ? ov.Val : throw new SqlErr(137, $"Must declare the scalar variable \"{a.OutVar}\".", 15); }
                else a.Val = Eval(t.GetRange(s2, e - s2), f);
                args.Add(a);
            }
            int rc = CallProc(name.ToString(), args);
            foreach (var a in args) if (a.OutVar != null) Assign(f, a.OutVar, a.Val);
            if (retVar != null) Assign(f, retVar, (long)rc);
            cur = f;
        }

        void TableCollations(string table)
        {
            string tn = Regex.Replace(table ?? "", @"[\[\]""]", "").Split('.').Last();
            var cols = TableCols(tn) ?? throw new SqlErr(208, $"Invalid object name '{tn}'.");
            var meta = new List<TI> { TI.Int(4), TI.NVarChar(128), TI.VarBinary(5), TI.NVarChar(128) };
            meta[0].Name = "colid"; meta[1].Name = "name"; meta[2].Name = "tds_collation_100"; meta[3].Name = "collation_name";
            Out.ColMetadata(meta);
            // Both collation columns are sent as null. For character columns, SQL Server fills
            // them with the column's collation.
            for (int i = 0; i < cols.Count; i++) Out.Row(meta, new object[] { (long)i + 1, cols[i].Name, null, null });
            Out.Done(0xFF, TdsOut.MORE | TdsOut.COUNT, 0xC1, cols.Count);
        }

        // ------------------------------------------------------------ transactions
        public void BeginTran()
        {
            if (TranCount++ > 0) return;
            Run("BEGIN");
            TranId = System.Threading.Interlocked.Increment(ref tranSeq);
            Out.EnvChangeBin(8, BitConverter.GetBytes(TranId), null);
        }
        public void CommitTran()
        {
            if (TranCount == 0) throw new SqlErr(3902, "The COMMIT TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            if (--TranCount > 0) return;
            Run("COMMIT");
            Out.EnvChangeBin(9, null, BitConverter.GetBytes(TranId));
        }
        public void RollbackTran()
        {
            if (TranCount == 0) throw new SqlErr(3903, "The ROLLBACK TRANSACTION request has no corresponding BEGIN TRANSACTION.");
            TranCount = 0;
            Run("ROLLBACK");
            Out.EnvChangeBin(10, null, BitConverter.GetBytes(TranId));
        }

        // ------------------------------------------------------------ bulk load (SqlBulkCopy)
        void InsertBulkHeader(List<Tok> t)
        {
            int open = t.FindIndex(x => x.Is("("));
            BulkTable = t[(open < 0 ? t.Count : open) - 1].S;
            BulkCols = open < 0 ? null : Translator.SplitCommas(t, open + 1, Translator.Match(t, open)).Select(p => t[p.s].S).ToList();
            Out.Done(DoneTok, TdsOut.MORE, 0, 0);
        }

        public void BulkLoad(TdsIn r)
        {
            if (BulkTable == null) throw new SqlErr(4804, "Bulk load data was received without an INSERT BULK statement.");
            if (r.U8() != 0x81) throw new SqlErr(4804, "Bulk load: COLMETADATA expected.");
            int n = r.U16(); var cols = new List<TI>();
            for (int i = 0; i < n; i++) { r.I32(); r.U16(); var ti = r.TypeInfo(true); ti.Name = r.BVar(); cols.Add(ti); }
            var names = BulkCols ?? cols.Select(c => c.Name).ToList();
            string sql = $"INSERT INTO \"{BulkTable}\" ({string.Join(",", names.Select(x => "\"" + x + "\""))}) VALUES ({string.Join(",", names.Select((x, i) => "@p" + i))})";
            bool own = TranCount == 0; if (own) Run("BEGIN");
            long count = 0;
            try
            {
                using var c = Db.CreateCommand(); c.CommandText = sql;
                var ps = names.Select((x, i) => c.Parameters.Add("@p" + i, SqliteType.Text)).ToList();
                while (!r.Eof)
                {
                    byte tok = r.U8();
                    if (tok != 0xD1) break; // DONE ends the rows
                    for (int i = 0; i < n; i++) ps[i].Value = Conv.ToSqlite(r.Value(cols[i], true)) ?? DBNull.Value;
                    try { c.ExecuteNonQuery(); } catch (SqliteException e) { throw Map(e); }
                    count++;
                }
                if (own) Run("COMMIT");
            }
            catch { if (own) Run("ROLLBACK"); throw; }
            finally { BulkTable = null; BulkCols = null; }
            Out.Done(0xFD, TdsOut.COUNT, 0xC3, count);
        }
    }
}
