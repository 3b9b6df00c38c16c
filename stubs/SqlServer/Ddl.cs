// Stand-in for Microsoft SQL Server (test/dev only): DDL (CREATE TABLE/PROCEDURE),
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
            if (s.T.Count < 2 || !s.T[1].Is("TABLE")) throw Err.Syntax(s.T.Count > 1 ? s.T[1].S : s.T[0].S);
            try { CreateTable(s.T); }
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
                // Table-level FOREIGN KEY and CHECK constraints and INDEX entries are skipped
                // here, and so are column CHECK and REFERENCES clauses in ColumnDef, so none of
                // them is enforced; SQL Server creates and enforces them.
                if (t[j].Is("FOREIGN") || t[j].Is("CHECK") || t[j].Is("INDEX")) continue;
                // In this stub a computed column makes the whole CREATE TABLE fail, while SQL
                // Server accepts computed columns.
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
                // Only the seed of IDENTITY(seed, increment) is read. New values then grow by one
                // whatever increment is given, while SQL Server steps by the increment.
                if (k.Is("IDENTITY")) { ident = true; if (j + 1 < e && t[j + 1].Is("(")) { if (t[j + 2].K == TK.Num) seed = long.Parse(t[j + 2].S); j = Translator.Match(t, j + 1); } }
                else if (k.Is("NOT") && j + 1 < e && t[j + 1].Is("NULL")) { notNull = true; j++; }
                else if (k.Is("DEFAULT")) { int de = t[j + 1].Is("(") ? Translator.Match(t, j + 1) : j + 2 < e && t[j + 2].Is("(") ? Translator.Match(t, j + 2) : j + 1 + (t[j + 1].Is("-") ? 1 : 0); def = t.GetRange(j + 1, de - j); j = de; }
                else if (k.Is("CONSTRAINT") || k.Is("COLLATE")) j++;
                else if (k.Is("PRIMARY")) { pk = true; j++; }
                else if (k.Is("UNIQUE")) unique = true;
                else if (k.Is("CHECK") && j + 1 < e) j = Translator.Match(t, j + 1);
                else if (k.Is("REFERENCES")) { while (j + 1 < e && !t[j + 1].Is("(")) j++; if (j + 1 < e) j = Translator.Match(t, j + 1); }
            }
            var ti = TI.FromDecl(type);
            // Decimal and money values are stored as SQLite floating point and keep only about 15
            // significant digits. SQL Server stores them exactly.
            if (ti != null && (ti.Code == 0x6A || ti.Code == 0x6E)) // REAL affinity, so money/decimal never divide as integers
                type = type.Contains('(') ? type.Insert(type.IndexOf('('), " real") : type + " real";
            // The identity column becomes the SQLite primary key even when it is not declared as
            // one. On such a table, any other declared primary key is turned into UNIQUE, while
            // SQL Server keeps identity and primary key separate.
            string r = "\"" + t[s].S + "\" " + (ident ? "INTEGER PRIMARY KEY AUTOINCREMENT" : type);
            if (notNull && !ident) r += " NOT NULL";
            if (def != null)
                r += " DEFAULT (" + new Translator(this).Tr(def).Replace("getdate()", NowExpr).Replace("getutcdate()", NowExpr).Replace("newid()", GuidExpr) + ")";
            // COLLATE clauses are skipped while parsing and these columns always get NOCASE. A
            // case-sensitive collation named in the DDL therefore still compares without case
            // here, unlike SQL Server.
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
            c.CreateFunction("newid", () => Guid.NewGuid().ToString().ToUpperInvariant());
            c.CreateFunction("tsql_right", (object v, long n) => { var s = Conv.ToStr(N(v)); return s == null ? null : Sub(s, Math.Max(0, s.Length - n), n); }, true);
            c.CreateFunction<object>("tsql_convert", (object[] a) => Convert(Conv.ToStr(a[0]), N(a[1]), a.Length > 2 && N(a[2]) != null ? Conv.ToLong(a[2]) : -1), true);
            // Only what double.TryParse with NumberStyles.Float accepts counts as numeric, so '$'
            // or '1,000' give 0 here, while SQL Server's ISNUMERIC gives 1 for both.
            c.CreateFunction("tsql_isnumeric", (object v) => N(v) is long || N(v) is double ? 1L : double.TryParse(Conv.ToStr(N(v)), NumberStyles.Float, Inv, out _) ? 1L : 0L, true);
            c.CreateFunction("tsql_dateadd", (string u, object n, object d) => N(n) == null || N(d) == null ? null : Conv.DateStr(DateAdd(u, Conv.ToDouble(n), Conv.ToDate(d))), true);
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
        static DateTime DateAdd(string u, double n, DateTime d) => Unit(u) switch
        {
            "year" => d.AddYears((int)n), "quarter" => d.AddMonths((int)n * 3), "month" => d.AddMonths((int)n),
            "week" => d.AddDays(7 * (int)n), "hour" => d.AddHours((int)n), "minute" => d.AddMinutes((int)n),
            "second" => d.AddSeconds((int)n), "millisecond" => d.AddMilliseconds((int)n), _ => d.AddDays((int)n)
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
                    // Any style not listed, such as 109 or 113, takes the style-0 form here. SQL
                    // Server formats those styles its own way and rejects undefined style numbers
                    // with an error.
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
