// Stand-in for Microsoft SQL Server (test/dev only): DDL (CREATE TABLE/INDEX/PROCEDURE, ALTER, DROP),
// schema loading, and the T-SQL built-in functions registered on each SQLite connection.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace SqlServerStub
{
    public partial class Engine
    {
        const string NowExpr = "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
        const string GuidExpr = "upper(hex(randomblob(4))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(2))||'-'||hex(randomblob(6)))";
        static readonly HashSet<string> ColAttrs = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "IDENTITY", "NOT", "NULL", "DEFAULT", "CONSTRAINT", "PRIMARY", "UNIQUE", "COLLATE", "ROWGUIDCOL", "CHECK", "REFERENCES", "FOREIGN", "SPARSE", "CLUSTERED", "NONCLUSTERED" };

        /// <summary>Runs a schema script (GO-separated). A fresh database runs everything; otherwise only procedures are (re)defined.</summary>
        public void LoadSchema(string script, bool fresh)
        {
            var batches = Lexer.SplitGo(script);
            if (fresh) // ALTER TABLE t ADD [CONSTRAINT x] DEFAULT (expr) FOR col: merged into CREATE TABLE
                foreach (var b in batches)
                {
                    List<Tok> t; try { t = Lexer.Lex(b); } catch { continue; }
                    for (int i = 0; i + 2 < t.Count; i++)
                        if (t[i].Is("ALTER") && t[i + 1].Is("TABLE"))
                        {
                            int d = t.FindIndex(i, x => x.Is("DEFAULT")), f = d < 0 ? -1 : t.FindIndex(d, x => x.Is("FOR"));
                            int next = t.FindIndex(i + 2, x => x.Is("ALTER") || x.Is("CREATE") || x.Is("GO"));
                            if (d < 0 || f < 0 || f + 1 >= t.Count || (next >= 0 && next < f)) continue;
                            int n = i + 2; while (n + 1 < t.Count && t[n + 1].Is(".")) n += 2;
                            Catalog.PendingDefaults[t[n].S + "." + t[f + 1].S] = t.GetRange(d + 1, f - d - 1);
                        }
                }
            foreach (var b in batches)
            {
                try
                {
                    var block = Parser.ParseBatch(b);
                    foreach (var s in block.Body)
                    {
                        if (!fresh && !(s is SSimple ss && ss.Kind.Contains("PROC"))) continue;
                        Out = new TdsOut(); Exec(s, new Frame());
                    }
                }
                catch (SqlErr e) { Console.Error.WriteLine($"schema: Msg {e.Number}: {e.Message}\n  in: {b.Trim().Split('\n')[0]}"); }
            }
            Out = new TdsOut();
        }

        public void LoadStoredProcs()
        {
            var srcs = new List<string>();
            using (var c = Db.CreateCommand()) { c.CommandText = "SELECT src FROM __tsql_procs"; using var r = c.ExecuteReader(); while (r.Read()) srcs.Add(r.GetString(0)); }
            foreach (var s in srcs) try { DefineProc(Lexer.Lex(s), false); } catch (SqlErr e) { Console.Error.WriteLine("stored procedure: " + e.Message); }
        }

        void DefineProc(List<Tok> t, bool persist = true)
        {
            int i = 3;
            while (i + 1 < t.Count && t[i].Is(".") && t[i + 1].IsName) i += 2;
            string name = t[i - 1].S;
            if (i < t.Count && t[i].Is(";")) i += 2;
            int asAt = -1, d = 0;
            for (int j = i; j < t.Count; j++) { if (t[j].Is("(")) d++; else if (t[j].Is(")")) d--; else if (d == 0 && t[j].Is("AS")) { asAt = j; break; } }
            if (asAt < 0) throw Err.Syntax(t.Last().S);
            int ps = i, pe = asAt;
            int with = t.FindIndex(ps, pe - ps, x => x.Is("WITH")); if (with >= 0) pe = with;
            if (ps < pe && t[ps].Is("(") && Translator.Match(t, ps) == pe - 1) { ps++; pe--; }
            var p = new Proc { Name = name, Source = string.Join(" ", t) };
            foreach (var (s, e) in Translator.SplitCommas(t, ps, pe))
            {
                var pd = new PDef { Name = t[s].S };
                int j = s + 1; if (t[j].Is("AS")) j++;
                int te = j; while (te < e && !(t[te].Is("=") || t[te].Is("OUTPUT") || t[te].Is("OUT") || t[te].Is("READONLY") || t[te].Is("VARYING"))) te++;
                pd.Type = Translator.TypeText(t, j, te);
                for (j = te; j < e; j++)
                {
                    if (t[j].Is("OUTPUT") || t[j].Is("OUT")) pd.Output = true;
                    else if (t[j].Is("="))
                    {
                        pd.HasDefault = true; var v = t[j + 1]; bool neg = v.Is("-"); if (neg) v = t[j += 1];
                        pd.Default = v.K == TK.Num ? (v.S.Contains('.') ? (object)(double.Parse(v.S, CultureInfo.InvariantCulture) * (neg ? -1 : 1)) : long.Parse(v.S) * (neg ? -1 : 1))
                            : v.Is("NULL") ? null : v.S;
                        j++;
                    }
                }
                p.Params.Add(pd);
            }
            p.Body = new Parser(t.GetRange(asAt + 1, t.Count - asAt - 1)).Block(false);
            Catalog.Procs[name] = p;
            if (persist)
            {
                using var c = Db.CreateCommand(); c.CommandText = "INSERT OR REPLACE INTO __tsql_procs(name, src) VALUES(@n, @s)";
                c.Parameters.AddWithValue("@n", name); c.Parameters.AddWithValue("@s", p.Source); c.ExecuteNonQuery();
            }
        }

        void Ddl(SSimple s, Frame f)
        {
            var t = s.T;
            int objAt = t.FindIndex(x => x.Is("TABLE") || x.Is("INDEX") || x.Is("PROC") || x.Is("PROCEDURE") || x.Is("VIEW") || x.Is("DATABASE") || x.Is("SCHEMA") || x.Is("STATISTICS") || x.Is("USER") || x.Is("LOGIN"));
            string obj = objAt < 0 ? "" : t[objAt].U;
            try
            {
                if (obj == "DATABASE" || obj == "SCHEMA" || obj == "STATISTICS" || obj == "USER" || obj == "LOGIN") return;
                if (t[0].Is("CREATE") && obj == "TABLE") CreateTable(t);
                else if (t[0].Is("CREATE") && obj == "INDEX")
                {
                    int on = t.FindIndex(objAt, x => x.Is("ON")), open = t.FindIndex(on, x => x.Is("("));
                    string table = t[open - 1].S;
                    Sqlite($"CREATE {(t.Take(objAt).Any(x => x.Is("UNIQUE")) ? "UNIQUE " : "")}INDEX IF NOT EXISTS \"{table}_{t[objAt + 1].S}\" ON \"{table}\" ({new Translator(this).Tr(t, open + 1, Translator.Match(t, open))})", null, f);
                }
                else if (t[0].Is("ALTER") && obj == "TABLE")
                {
                    int add = t.FindIndex(x => x.Is("ADD")); string table = t[objAt + 1 + (t[objAt + 2].Is(".") ? 2 : 0)].S;
                    if (add > 0 && !(t[add + 1].Is("CONSTRAINT") || t[add + 1].Is("PRIMARY") || t[add + 1].Is("FOREIGN") || t[add + 1].Is("UNIQUE") || t[add + 1].Is("CHECK") || t[add + 1].Is("DEFAULT")))
                        foreach (var (cs, ce) in Translator.SplitCommas(t, add + 1, t.Count))
                            Sqlite($"ALTER TABLE \"{table}\" ADD COLUMN {ColumnDef(t, cs, ce, table, out _, out _, out _)}", null, f);
                    else if (t.Skip(objAt).Any(x => x.Is("DROP")) && t.Any(x => x.Is("COLUMN")))
                        Sqlite($"ALTER TABLE \"{table}\" DROP COLUMN \"{t.Last().S}\"", null, f);
                    // other ALTER TABLE forms (constraints, ALTER COLUMN) are accepted and ignored
                }
                else if (t[0].Is("DROP") && (obj == "PROC" || obj == "PROCEDURE"))
                {
                    bool ifExists = t[objAt + 1].Is("IF");
                    string name = t.Last().S;
                    if (!Catalog.Procs.TryRemove(name, out _) && !ifExists) throw new SqlErr(3701, $"Cannot drop the procedure '{name}', because it does not exist or you do not have permission.", 11);
                    using var c = Db.CreateCommand(); c.CommandText = "DELETE FROM __tsql_procs WHERE name=@n"; c.Parameters.AddWithValue("@n", name); c.ExecuteNonQuery();
                }
                else if (t[0].Is("DROP") && obj == "INDEX")
                {
                    int on = t.FindIndex(x => x.Is("ON"));
                    string ix = on > 0 ? t[on + 1 + (t.Count > on + 3 && t[on + 2].Is(".") ? 2 : 0)].S + "_" + t[on - 1].S : t[t.Count - 3].S + "_" + t.Last().S;
                    Sqlite($"DROP INDEX IF EXISTS \"{ix}\"", null, f);
                }
                else if (t[0].Is("DROP") && (obj == "TABLE" || obj == "VIEW"))
                {
                    var tr = new Translator(this); Sqlite(tr.Tr(t), tr, f);
                }
                else throw Err.Syntax(t.Count > 1 ? t[1].S : t[0].S);
            }
            finally { Catalog.Invalidate(); }
        }

        void CreateTable(List<Tok> t)
        {
            int open = t.FindIndex(x => x.Is("(")), close = Translator.Match(t, open);
            string table = t[open - 1].S;
            bool temp = table.StartsWith("#");
            var cols = new List<(string def, string name, bool ident, bool pk)>(); var extra = new List<string>(); List<string> pk = null;
            string identCol = null; long seed = 1;
            foreach (var (s, e) in Translator.SplitCommas(t, open + 1, close))
            {
                int j = s; if (t[j].Is("CONSTRAINT")) j += 2;
                if (t[j].Is("PRIMARY") || t[j].Is("UNIQUE"))
                {
                    int po = t.FindIndex(j, x => x.Is("(")), pc = Translator.Match(t, po);
                    var names = Translator.SplitCommas(t, po + 1, pc).Select(p => t[p.s].S).ToList();
                    if (t[j].Is("PRIMARY")) pk = names; else extra.Add("UNIQUE (" + string.Join(", ", names.Select(n => "\"" + n + "\"")) + ")");
                    continue;
                }
                if (t[j].Is("FOREIGN") || t[j].Is("CHECK") || t[j].Is("INDEX")) continue;
                if (t[s + 1].Is("AS")) throw new SqlErr(50000, $"Computed column '{t[s].S}' is not supported by this server.");
                string def = ColumnDef(t, s, e, table, out bool ident, out bool colPk, out long sd);
                if (ident) { identCol = t[s].S; seed = sd; }
                cols.Add((def, t[s].S, ident, colPk));
            }
            var parts = new List<string>();
            foreach (var c in cols)
                parts.Add(c.def + (c.pk && !c.ident ? (identCol == null ? " PRIMARY KEY" : " UNIQUE") : ""));
            if (pk != null)
            {
                if (identCol == null) parts.Add("PRIMARY KEY (" + string.Join(", ", pk.Select(n => "\"" + n + "\"")) + ")");
                else if (!(pk.Count == 1 && pk[0].Equals(identCol, StringComparison.OrdinalIgnoreCase))) parts.Add("UNIQUE (" + string.Join(", ", pk.Select(n => "\"" + n + "\"")) + ")");
            }
            parts.AddRange(extra);
            Sqlite($"CREATE {(temp ? "TEMP " : "")}TABLE \"{table}\" (\n  {string.Join(",\n  ", parts)}\n)", null, new Frame());
            var dts = cols.Where(c => TI.FromDecl(c.def.Split(' ')[1])?.Code == 0x6F).Select(c => $"\"{c.name}\" = tsql_dt(\"{c.name}\")").ToList();
            if (dts.Count > 0 && !temp) // datetime columns: store the canonical text form whatever the client wrote
                foreach (var ev in new[] { "INSERT", "UPDATE" })
                    Sqlite($"CREATE TRIGGER \"__dt_{table}_{ev}\" AFTER {ev} ON \"{table}\" BEGIN UPDATE \"{table}\" SET {string.Join(", ", dts)} WHERE rowid = NEW.rowid; END", null, new Frame());
            if (identCol != null && seed != 1) Sqlite($"INSERT INTO sqlite_sequence(name, seq) VALUES ('{table}', {seed - 1})", null, new Frame());
        }

        string ColumnDef(List<Tok> t, int s, int e, string table, out bool ident, out bool pk, out long seed)
        {
            ident = pk = false; seed = 1; bool notNull = false, unique = false; List<Tok> def = null;
            int j = s + 1;
            while (j < e && !ColAttrs.Contains(t[j].S)) j = (t[j].Is("(") ? Translator.Match(t, j) : j) + 1;
            string type = Translator.TypeText(t, s + 1, j);
            for (; j < e; j++)
            {
                var k = t[j];
                if (k.Is("IDENTITY")) { ident = true; if (j + 1 < e && t[j + 1].Is("(")) { if (t[j + 2].K == TK.Num) seed = long.Parse(t[j + 2].S); j = Translator.Match(t, j + 1); } }
                else if (k.Is("NOT") && j + 1 < e && t[j + 1].Is("NULL")) { notNull = true; j++; }
                else if (k.Is("DEFAULT")) { int de = t[j + 1].Is("(") ? Translator.Match(t, j + 1) : j + 2 < e && t[j + 2].Is("(") ? Translator.Match(t, j + 2) : j + 1 + (t[j + 1].Is("-") ? 1 : 0); def = t.GetRange(j + 1, de - j); j = de; }
                else if (k.Is("CONSTRAINT") || k.Is("COLLATE")) j++;
                else if (k.Is("PRIMARY")) { pk = true; j++; }
                else if (k.Is("UNIQUE")) unique = true;
                else if (k.Is("CHECK") && j + 1 < e) j = Translator.Match(t, j + 1);
                else if (k.Is("REFERENCES")) { while (j + 1 < e && !t[j + 1].Is("(")) j++; if (j + 1 < e) j = Translator.Match(t, j + 1); }
            }
            if (Catalog.PendingDefaults.TryGetValue(table + "." + t[s].S, out var pd)) def = pd;
            var ti = TI.FromDecl(type);
            if (ti != null && (ti.Code == 0x6A || ti.Code == 0x6E)) // REAL affinity, so money/decimal never divide as integers
                type = type.Contains('(') ? type.Insert(type.IndexOf('('), " real") : type + " real";
            string r = "\"" + t[s].S + "\" " + (ident ? "INTEGER PRIMARY KEY AUTOINCREMENT" : type);
            if (notNull && !ident) r += " NOT NULL";
            if (def != null)
                r += " DEFAULT (" + new Translator(this).Tr(def).Replace("getdate()", NowExpr).Replace("getutcdate()", NowExpr).Replace("newid()", GuidExpr) + ")";
            if (ti != null && (ti.IsChar || ti.Code == 0x24)) r += " COLLATE NOCASE";
            if (unique) r += " UNIQUE";
            return r;
        }
    }

    /// <summary>T-SQL built-in functions that SQLite lacks, registered per connection.</summary>
    public static class Functions
    {
        static object N(object v) => v is DBNull ? null : v;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        public static void Register(Engine e)
        {
            var c = e.Db;
            c.CreateFunction("getdate", () => DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv));
            c.CreateFunction("tsql_dt", (object v) => N(v) == null ? null : Conv.DateStr(Conv.ToDate(v)), true);
            c.CreateFunction("getutcdate", () => DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff", Inv));
            c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
            c.CreateFunction("tsql_len", (object v) => N(v) == null ? null : (object)(long)Conv.ToStr(v).TrimEnd(' ').Length, true);
            c.CreateFunction("tsql_datalength", (object v) => N(v) is byte[] b ? b.Length : N(v) == null ? null : (object)(long)Conv.ToStr(v).Length, true);
            c.CreateFunction("tsql_left", (object v, long n) => N(v) == null ? null : Sub(Conv.ToStr(v), 0, n), true);
            c.CreateFunction("tsql_right", (object v, long n) => { var s = Conv.ToStr(N(v)); return s == null ? null : Sub(s, Math.Max(0, s.Length - n), n); }, true);
            c.CreateFunction<object>("tsql_charindex", (object[] a) =>
            {
                string f = Conv.ToStr(N(a[0])), s = Conv.ToStr(N(a[1])); if (f == null || s == null) return null;
                int st = a.Length > 2 ? (int)Math.Max(1, Conv.ToLong(a[2])) - 1 : 0;
                return st > s.Length ? 0L : (long)(s.IndexOf(f, st, StringComparison.OrdinalIgnoreCase) + 1);
            }, true);
            c.CreateFunction<object>("tsql_str", (object[] a) =>
            {
                if (N(a[0]) == null) return null;
                int len = a.Length > 1 ? (int)Conv.ToLong(a[1]) : 10, dec = a.Length > 2 ? (int)Conv.ToLong(a[2]) : 0;
                string s = Math.Round(Conv.ToDouble(a[0]), dec, MidpointRounding.AwayFromZero).ToString("F" + dec, Inv);
                return s.Length > len ? new string('*', len) : s.PadLeft(len);
            }, true);
            c.CreateFunction<object>("tsql_convert", (object[] a) => Convert(Conv.ToStr(a[0]), N(a[1]), a.Length > 2 && N(a[2]) != null ? Conv.ToLong(a[2]) : -1), true);
            c.CreateFunction("tsql_year", (object v) => N(v) == null ? null : (object)(long)Conv.ToDate(v).Year, true);
            c.CreateFunction("tsql_month", (object v) => N(v) == null ? null : (object)(long)Conv.ToDate(v).Month, true);
            c.CreateFunction("tsql_day", (object v) => N(v) == null ? null : (object)(long)Conv.ToDate(v).Day, true);
            c.CreateFunction("tsql_ceiling", (object v) => N(v) is long l ? l : N(v) == null ? null : (object)Math.Ceiling(Conv.ToDouble(v)), true);
            c.CreateFunction("tsql_floor", (object v) => N(v) is long l ? l : N(v) == null ? null : (object)Math.Floor(Conv.ToDouble(v)), true);
            c.CreateFunction("tsql_square", (object v) => N(v) == null ? null : (object)Math.Pow(Conv.ToDouble(v), 2), true);
            c.CreateFunction("tsql_power", (object v, object p) => N(v) == null || N(p) == null ? null : (object)Math.Pow(Conv.ToDouble(v), Conv.ToDouble(p)), true);
            c.CreateFunction<object>("tsql_round", (object[] a) =>
            {
                if (N(a[0]) == null) return null; int d = a.Length > 1 ? (int)Conv.ToLong(a[1]) : 0;
                if (a.Length > 2 && N(a[2]) != null && Conv.ToLong(a[2]) != 0) { double p = Math.Pow(10, d); return Math.Truncate(Conv.ToDouble(a[0]) * p) / p; }
                if (a[0] is long l) { if (d >= 0) return l; double p = Math.Pow(10, -d); return (long)(Math.Round(l / p, MidpointRounding.AwayFromZero) * p); }
                return d >= 0 ? Math.Round(Conv.ToDouble(a[0]), Math.Min(d, 15), MidpointRounding.AwayFromZero) : Math.Round(Conv.ToDouble(a[0]) / Math.Pow(10, -d), MidpointRounding.AwayFromZero) * Math.Pow(10, -d);
            }, true);
            c.CreateFunction("tsql_isnumeric", (object v) => N(v) is long || N(v) is double ? 1L : double.TryParse(Conv.ToStr(N(v)), NumberStyles.Float, Inv, out _) ? 1L : 0L, true);
            c.CreateFunction("tsql_space", (long n) => new string(' ', (int)Math.Max(0, n)), true);
            c.CreateFunction("tsql_replicate", (object s, long n) => N(s) == null ? null : string.Concat(Enumerable.Repeat(Conv.ToStr(s), (int)Math.Max(0, n))), true);
            c.CreateFunction("tsql_stuff", (object s, long st, long len, object ins) =>
            {
                var str = Conv.ToStr(N(s)); if (str == null || st < 1 || st > str.Length) return null;
                return str.Substring(0, (int)st - 1) + Conv.ToStr(N(ins)) + (st - 1 + len < str.Length ? str.Substring((int)(st - 1 + len)) : "");
            }, true);
            c.CreateFunction("tsql_object_id", (object n) =>
            {
                string name = (Conv.ToStr(N(n)) ?? "").Replace("[", "").Replace("]", "").Split('.').Last();
                return Catalog.Procs.ContainsKey(name) || Catalog.Tables.ContainsKey(name) || e.TableNames().Any(x => x.Equals(name, StringComparison.OrdinalIgnoreCase)) ? (object)(long)(name.ToUpperInvariant().GetHashCode() & 0x7FFFFFFF) : null;
            });
            c.CreateFunction("tsql_objectproperty", (object id, object p) => N(id) == null ? null : (object)1L);
            c.CreateFunction("tsql_error_message", () => e.LastErrMsg);
            c.CreateFunction("tsql_error_number", () => (long)e.LastErrNum);
            c.CreateFunction("tsql_db_name", () => "POS");
            c.CreateFunction("tsql_datediff", (string u, object a, object b) => N(a) == null || N(b) == null ? null : (object)DateDiff(u, Conv.ToDate(a), Conv.ToDate(b)), true);
            c.CreateFunction("tsql_dateadd", (string u, object n, object d) => N(n) == null || N(d) == null ? null : Conv.DateStr(DateAdd(u, Conv.ToDouble(n), Conv.ToDate(d))), true);
            c.CreateFunction("tsql_datepart", (string u, object d) => N(d) == null ? null : (object)DatePart(u, Conv.ToDate(d)), true);
        }

        static string Sub(string s, long start, long n) => start >= s.Length || n <= 0 ? "" : s.Substring((int)start, (int)Math.Min(n, s.Length - start));

        static string Unit(string u) => u.ToLowerInvariant() switch
        {
            "yy" or "yyyy" or "year" => "year", "qq" or "q" or "quarter" => "quarter", "mm" or "m" or "month" => "month",
            "dy" or "y" or "dayofyear" => "dayofyear", "dd" or "d" or "day" => "day", "wk" or "ww" or "week" => "week",
            "dw" or "w" or "weekday" => "weekday", "hh" or "hour" => "hour", "mi" or "n" or "minute" => "minute",
            "ss" or "s" or "second" => "second", "ms" or "millisecond" => "millisecond",
            _ => throw new SqlErr(155, $"'{u}' is not a recognized datepart option.", 15)
        };
        static long DateDiff(string u, DateTime a, DateTime b) => Unit(u) switch
        {
            "year" => b.Year - a.Year,
            "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3,
            "month" => (b.Year - a.Year) * 12 + b.Month - a.Month,
            "day" or "dayofyear" or "weekday" => (long)(b.Date - a.Date).TotalDays,
            "week" => (long)(b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7,
            "hour" => (long)Math.Floor(b.Ticks / (double)TimeSpan.TicksPerHour) - (long)Math.Floor(a.Ticks / (double)TimeSpan.TicksPerHour),
            "minute" => b.Ticks / TimeSpan.TicksPerMinute - a.Ticks / TimeSpan.TicksPerMinute,
            "second" => b.Ticks / TimeSpan.TicksPerSecond - a.Ticks / TimeSpan.TicksPerSecond,
            _ => (long)(b - a).TotalMilliseconds
        };
        static DateTime DateAdd(string u, double n, DateTime d) => Unit(u) switch
        {
            "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
            "week" => d.AddDays(7 * (int)n), "hour" => d.AddHours((int)n), "minute" => d.AddMinutes((int)n),
            "second" => d.AddSeconds((int)n), "millisecond" => d.AddMilliseconds((int)n), _ => d.AddDays((int)n)
        };
        static long DatePart(string u, DateTime d) => Unit(u) switch
        {
            "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
            "week" => (d.DayOfYear - 1 + (int)new DateTime(d.Year, 1, 1).DayOfWeek) / 7 + 1, "weekday" => (int)d.DayOfWeek + 1,
            "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, _ => d.Millisecond
        };

        /// <summary>CONVERT(type, value[, style]) and CAST(value AS type).</summary>
        static object Convert(string type, object v, long style)
        {
            if (v == null) return null;
            var ti = TI.FromDecl(type);
            if (ti == null) throw new SqlErr(243, $"Type {type} is not a defined system type.");
            if (ti.IsChar)
            {
                string s;
                if (style >= 0 && !(v is long) && !(v is double) && Conv.TryDate(v, out var d))
                {
                    string fmt = style switch
                    {
                        120 or 20 => "yyyy-MM-dd HH:mm:ss", 121 or 21 or 25 => "yyyy-MM-dd HH:mm:ss.fff", 23 => "yyyy-MM-dd", 112 => "yyyyMMdd", 12 => "yyMMdd",
                        111 => "yyyy/MM/dd", 11 => "yy/MM/dd", 102 => "yyyy.MM.dd", 101 => "MM/dd/yyyy", 1 => "MM/dd/yy", 103 => "dd/MM/yyyy", 3 => "dd/MM/yy",
                        104 => "dd.MM.yyyy", 105 => "dd-MM-yyyy", 110 => "MM-dd-yyyy", 108 or 8 or 24 => "HH:mm:ss", 114 => "HH:mm:ss:fff", 126 => "yyyy-MM-ddTHH:mm:ss.fff",
                        _ => "MMM dd yyyy  h:mmtt"
                    };
                    s = d.ToString(fmt, Inv);
                    if (fmt.StartsWith("MMM")) s = $"{d.ToString("MMM", Inv)} {d.Day,2} {d.Year} {(d.Hour % 12 == 0 ? 12 : d.Hour % 12),2}:{d.ToString("mmtt", Inv)}";
                }
                else s = Conv.ToStr(v);
                int max = ti.Len == 0xFFFF ? int.MaxValue : ti.Len / 2;
                if (type.Contains('(') == false && !type.Contains("text")) max = 30;
                return s.Length > max ? s.Substring(0, max) : s;
            }
            return Conv.ToDecl(type, v);
        }
    }
}
