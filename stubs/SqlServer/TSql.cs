// Stand-in for Microsoft SQL Server (test/dev only): T-SQL lexer, statement parser and the
// T-SQL -> SQLite expression/statement translator. Execution is in Engine.cs, handing work to SQLite.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace SqlServerStub
{
    public class SqlErr : Exception
    {
        public int Number; public byte Class;
        public SqlErr(int number, string msg, byte cls = 16) : base(msg) { Number = number; Class = cls; }
    }
    public static class Err
    {
        public static SqlErr Syntax(string near) => new SqlErr(102, $"Incorrect syntax near '{near}'.", 15);
        public static SqlErr Keyword(string kw) => new SqlErr(156, $"Incorrect syntax near the keyword '{kw}'.", 15);
        public static SqlErr Conversion(object v, string type) => new SqlErr(245, $"Conversion failed when converting the value '{v}' to data type {type}.");
    }

    public enum TK { Ident, QIdent, Str, Num, Var, Op }
    public class Tok
    {
        public TK K; public string S;
        public Tok(TK k, string s) { K = k; S = s; }
        public string U => S.ToUpperInvariant();
        public bool Is(string s) => (K == TK.Ident || K == TK.Op) && string.Equals(S, s, StringComparison.OrdinalIgnoreCase);
        public bool IsName => K == TK.Ident || K == TK.QIdent;
        public override string ToString() => K switch { TK.Str => "'" + S.Replace("'", "''") + "'", TK.QIdent => "[" + S + "]", _ => S };
    }

    public static class Lexer
    {
        public static List<Tok> Lex(string s)
        {
            var r = new List<Tok>(); int i = 0, n = s.Length;
            while (i < n)
            {
                char c = s[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '-' && i + 1 < n && s[i + 1] == '-') { while (i < n && s[i] != '\n') i++; continue; }
                if (c == '/' && i + 1 < n && s[i + 1] == '*') { int e = s.IndexOf("*/", i + 2); i = e < 0 ? n : e + 2; continue; }
                if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && s[i + 1] == '\''))
                {
                    if (c != '\'') i++;
                    var sb = new StringBuilder(); i++;
                    while (true)
                    {
                        if (i >= n) throw new SqlErr(105, "Unclosed quotation mark after the character string '" + sb + "'.", 15);
                        if (s[i] == '\'') { if (i + 1 < n && s[i + 1] == '\'') { sb.Append('\''); i += 2; continue; } i++; break; }
                        sb.Append(s[i++]);
                    }
                    r.Add(new Tok(TK.Str, sb.ToString())); continue;
                }
                if (c == '[' || c == '"')
                {
                    char close = c == '[' ? ']' : '"'; var sb = new StringBuilder(); i++;
                    // An identifier whose closing bracket or quote never comes runs to the end of
                    // the batch without an error, unlike SQL Server, which reports an unclosed
                    // quotation mark.
                    while (i < n) { if (s[i] == close) { if (i + 1 < n && s[i + 1] == close) { sb.Append(close); i += 2; continue; } break; } sb.Append(s[i++]); }
                    i++; r.Add(new Tok(TK.QIdent, sb.ToString())); continue;
                }
                if (c == '@')
                {
                    int st = i; i++; if (i < n && s[i] == '@') i++;
                    while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(TK.Var, s.Substring(st, i - st))); continue;
                }
                if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(s[i + 1])))
                {
                    int st = i;
                    if (c == '0' && i + 1 < n && (s[i + 1] == 'x' || s[i + 1] == 'X')) { i += 2; while (i < n && Uri.IsHexDigit(s[i])) i++; }
                    else
                    {
                        while (i < n && (char.IsDigit(s[i]) || s[i] == '.')) i++;
                        if (i < n && (s[i] == 'e' || s[i] == 'E') && i + 1 < n && (char.IsDigit(s[i + 1]) || s[i + 1] == '-' || s[i + 1] == '+')) { i += 2; while (i < n && char.IsDigit(s[i])) i++; }
                    }
                    r.Add(new Tok(TK.Num, s.Substring(st, i - st))); continue;
                }
                if (char.IsLetter(c) || c == '_' || c == '#')
                {
                    int st = i; while (i < n && (char.IsLetterOrDigit(s[i]) || s[i] == '_' || s[i] == '#' || s[i] == '$')) i++;
                    r.Add(new Tok(TK.Ident, s.Substring(st, i - st))); continue;
                }
                string two = i + 1 < n ? s.Substring(i, 2) : "";
                if (two == "<>" || two == "!=" || two == ">=" || two == "<=" || two == "!<" || two == "!>" || two == "+=" || two == "-=" || two == "*=" || two == "/=" || two == "||")
                { r.Add(new Tok(TK.Op, two)); i += 2; continue; }
                r.Add(new Tok(TK.Op, c.ToString())); i++;
            }
            return r;
        }

        /// <summary>Splits a script into batches at lines holding only GO.</summary>
        public static List<string> SplitGo(string script)
        {
            var res = new List<string>(); var sb = new StringBuilder();
            foreach (var line in script.Replace("\r\n", "\n").Split('\n'))
            {
                if (line.Trim().Equals("GO", StringComparison.OrdinalIgnoreCase)) { res.Add(sb.ToString()); sb.Clear(); }
                else sb.Append(line).Append('\n');
            }
            res.Add(sb.ToString());
            return res.Where(b => b.Trim().Length > 0).ToList();
        }
    }

    // ---------------------------------------------------------------- statements
    public abstract class Stmt { }
    public class SBlock : Stmt { public List<Stmt> Body = new List<Stmt>(); }
    public class SIf : Stmt { public List<Tok> Cond; public Stmt Then, Else; }
    public class SSimple : Stmt { public string Kind; public List<Tok> T; public override string ToString() => string.Join(" ", T); }

    public class Parser
    {
        public static readonly HashSet<string> Starts = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "SELECT","INSERT","UPDATE","DELETE","DECLARE","SET","IF","ELSE","WHILE","BEGIN","END","RETURN","EXEC","EXECUTE",
            "TRUNCATE","CREATE","DROP","ALTER","PRINT","RAISERROR","COMMIT","ROLLBACK","SAVE","USE","DUMP","BACKUP","DBCC",
            "BREAK","CONTINUE","GRANT","DENY","REVOKE","MERGE","OPEN","CLOSE","FETCH","DEALLOCATE","GOTO","WAITFOR","RESTORE","CHECKPOINT","KILL","SHUTDOWN" };
        readonly List<Tok> t; int p;
        public Parser(List<Tok> toks) { t = toks; }
        public static SBlock ParseBatch(string sql) => new Parser(Lexer.Lex(sql)).Block(false);
        Tok Peek(int o = 0) => p + o < t.Count ? t[p + o] : null;
        bool At(string s, int o = 0) => Peek(o)?.Is(s) == true;
        bool IsStart(int i) => i < t.Count && t[i].K == TK.Ident && Starts.Contains(t[i].S);

        public SBlock Block(bool untilEnd)
        {
            var b = new SBlock();
            while (p < t.Count)
            {
                if (At(";")) { p++; continue; }
                if (At("END")) { if (untilEnd) { p++; return b; } throw Err.Keyword("END"); }
                b.Body.Add(Statement());
            }
            if (untilEnd) throw new SqlErr(102, "Incorrect syntax near the end of the batch (missing END).", 15);
            return b;
        }

        Stmt Statement()
        {
            var k = Peek();
            if (k.Is("ELSE")) throw Err.Keyword("ELSE");
            if (k.Is("BEGIN") && !(At("TRAN", 1) || At("TRANSACTION", 1) || At("DISTRIBUTED", 1))) { p++; return Block(true); }
            if (k.Is("IF"))
            {
                p++; var cond = Until(false);
                if (cond.Count == 0) throw Err.Syntax(Peek()?.S ?? k.S);
                if (p >= t.Count) throw new SqlErr(102, $"Incorrect syntax near '{cond.Last().S}'.", 15);
                var body = Statement();
                var s = new SIf { Cond = cond, Then = body };
                while (At(";")) p++;
                if (At("ELSE")) { p++; s.Else = Statement(); }
                return s;
            }
            int st = p; p++;
            string kind = k.K == TK.Ident ? k.U : "";
            if (kind == "EXECUTE") kind = "EXEC";
            if ((kind == "CREATE" || kind == "ALTER") && (At("PROC") || At("PROCEDURE")))
            { var all = t.GetRange(st, t.Count - st); p = t.Count; return new SSimple { Kind = kind + " " + all[1].U, T = all }; }
            var body2 = new List<Tok> { k }; body2.AddRange(Until(true, kind));
            if (At(";")) p++;
            return new SSimple { Kind = kind, T = body2 };
        }

        /// <summary>Collects tokens until the next statement at nesting depth 0.</summary>
        List<Tok> Until(bool simple, string kind = "")
        {
            var r = new List<Tok>(); int depth = 0, cases = 0; bool sawSet = false, sawSelect = false;
            while (p < t.Count)
            {
                var k = t[p];
                if (k.Is("CASE")) cases++;
                else if (cases > 0 && (k.Is("END") || k.Is("ELSE"))) { if (k.Is("END")) cases--; }
                else if (k.Is("(")) depth++;
                else if (k.Is(")")) depth--;
                else if (depth == 0)
                {
                    if (k.Is(";") && simple) break;
                    if (k.K == TK.Ident && IsStart(p))
                    {
                        var prev = r.Count > 0 ? r[r.Count - 1] : null;
                        bool cont = prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT"));
                        if (!simple && r.Count == 0) cont = false;
                        else if (kind == "UPDATE" && k.Is("SET") && !sawSet) { sawSet = true; cont = true; }
                        else if (kind == "INSERT" && (k.Is("SELECT") || k.Is("EXEC") || k.Is("EXECUTE")) && !sawSelect && !r.Any(x => x.Is("VALUES"))) { sawSelect = true; cont = true; }
                        else if (kind == "DECLARE" && k.Is("SELECT") && prev != null && prev.Is("FOR")) cont = true;
                        else if ((kind == "BEGIN" || kind == "COMMIT" || kind == "ROLLBACK" || kind == "SAVE") && r.Count == 0) cont = true;
                        else if (kind == "DELETE" && r.Count == 0 && k.Is("FROM")) cont = true;
                        if (!simple && r.Count == 0 && k.Is("NOT")) cont = true;
                        if (!cont) break;
                    }
                }
                r.Add(k); p++;
            }
            return r;
        }
    }

    // ---------------------------------------------------------------- translation to SQLite
    public interface IScope
    {
        string VarType(string name);           // declared type of a variable, or null
        bool IsCharColumn(string name);        // is a column of that name character-typed (and never numeric)
        bool IsDateColumn(string name);        // is a column of that name datetime-typed in every table
        List<string> InsertColumns(string table); // non-identity columns in table order
    }

    public class Translator
    {
        readonly IScope sc; public readonly HashSet<string> Vars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        public Translator(IScope scope) { sc = scope; }

        static readonly Dictionary<string, string> Funcs = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
            {"ISNULL","ifnull"},{"RIGHT","tsql_right"},{"SUBSTRING","substr"},{"SCOPE_IDENTITY","last_insert_rowid"},
            {"ISNUMERIC","tsql_isnumeric"},{"GETDATE","getdate"},{"NEWID","newid"},{"DATEADD","tsql_dateadd"} };
        /// <summary>
        /// Table hints in this set are dropped during translation, so the locking they request in
        /// SQL Server does not happen.
        /// </summary>
        static readonly HashSet<string> Hints = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "NOLOCK", "ROWLOCK", "UPDLOCK", "READPAST", "HOLDLOCK", "TABLOCK", "TABLOCKX", "PAGLOCK", "READUNCOMMITTED", "READCOMMITTED", "XLOCK", "INDEX", "NOWAIT", "SERIALIZABLE", "REPEATABLEREAD" };
        static readonly HashSet<string> StrFuncs = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "SUBSTRING", "LEFT", "RIGHT", "LTRIM", "RTRIM", "UPPER", "LOWER", "REPLACE", "STR", "CHAR", "NCHAR", "SPACE", "REPLICATE", "STUFF", "REVERSE", "NEWID", "DB_NAME", "ERROR_MESSAGE", "TRIM" };

        public static int Match(List<Tok> t, int i)
        {
            int d = 0;
            for (int j = i; j < t.Count; j++) { if (t[j].Is("(")) d++; else if (t[j].Is(")") && --d == 0) return j; }
            throw Err.Syntax(t[i].S);
        }
        /// <summary>Splits t[s..e) at commas of depth 0.</summary>
        public static List<(int s, int e)> SplitCommas(List<Tok> t, int s, int e)
        {
            var r = new List<(int, int)>(); int d = 0, st = s;
            for (int i = s; i < e; i++)
            {
                if (t[i].Is("(")) d++; else if (t[i].Is(")")) d--;
                else if (d == 0 && t[i].Is(",")) { r.Add((st, i)); st = i + 1; }
            }
            if (e > st) r.Add((st, e));
            return r;
        }
        public static string TypeText(List<Tok> t, int s, int e) => string.Join("", t.Skip(s).Take(e - s).Select(x => x.K == TK.QIdent ? x.S : x.S)).ToLowerInvariant();

        public string Tr(List<Tok> t) => Tr(t, 0, t.Count);

        /// <summary>Translates tokens t[s..e) of one scope (a statement or the inside of a parenthesis).</summary>
        public string Tr(List<Tok> t, int s, int e)
        {
            var o = new List<string>(); string limit = null; bool dot = false;
            for (int i = s; i < e; i++)
            {
                var k = t[i]; string u = k.K == TK.Ident ? k.U : null;
                Tok next = i + 1 < e ? t[i + 1] : null;
                if (k.Is("("))
                {
                    int m = Match(t, i);
                    if (m == i + 2 && Hints.Contains(t[i + 1].S)) { i = m; continue; }
                    o.Add("(" + Tr(t, i + 1, m) + ")"); i = m; continue;
                }
                switch (k.K)
                {
                    case TK.Str: o.Add(DateText(t, i, s, e, "'" + k.S.Replace("'", "''") + "'")); continue;
                    case TK.Num: o.Add(k.S.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? "X'" + k.S.Substring(2) + (k.S.Length % 2 == 1 ? "0" : "") + "'" : k.S); continue;
                    case TK.Var:
                        switch (k.U)
                        {
                            case "@@IDENTITY": o.Add("last_insert_rowid()"); continue;
                            case "@@ROWCOUNT": o.Add("@__rowcount"); Vars.Add("@__rowcount"); continue;
                            case "@@TRANCOUNT": o.Add("@__trancount"); Vars.Add("@__trancount"); continue;
                            case "@@ERROR": o.Add("@__error"); Vars.Add("@__error"); continue;
                            // @@SPID is always 51 here, unlike SQL Server, which gives the current
                            // session's id.
                            case "@@SPID": o.Add("51"); continue;
                            case "@@VERSION": o.Add("'Microsoft SQL Server 2012 (SQLite stand-in)'"); continue;
                            case "@@SERVERNAME": o.Add("'SQLSTUB'"); continue;
                            // @@FETCH_STATUS is always -1, as if every fetch had failed, whereas
                            // SQL Server gives 0 after a successful FETCH.
                            case "@@FETCH_STATUS": o.Add("-1"); continue;
                        }
                        o.Add(TI.FromDecl(sc.VarType(k.S))?.IsChar == true ? DateText(t, i, s, e, k.S.ToLowerInvariant()) : k.S.ToLowerInvariant()); Vars.Add(k.S); continue;
                    case TK.Op:
                        if (k.S == "+" && IsConcat(t, i, s, e)) { o.Add("||"); continue; }
                        if (k.S == "!<") { o.Add(">="); continue; }
                        if (k.S == "!>") { o.Add("<="); continue; }
                        if (k.S == "*" && dot) { dot = false; o[o.Count - 1] += "*"; continue; }
                        if (k.S == "." && dot) continue; // "..": empty schema part already dropped
                        if (k.S == ".") { if (o.Count > 0) o[o.Count - 1] += "."; else o.Add("."); dot = true; continue; }
                        o.Add(k.S); continue;
                }
                // names: strip catalog/schema parts ([POS].[dbo].[X], dbo.X, POS..X)
                if (k.IsName && next != null && next.Is(".") && (k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase)
                    || (i + 2 < e && (t[i + 2].Is(".") || (t[i + 2].IsName && t[i + 2].S.Equals("dbo", StringComparison.OrdinalIgnoreCase) && i + 3 < e && t[i + 3].Is("."))))))
                {
                    if (k.S.Equals("dbo", StringComparison.OrdinalIgnoreCase) || t[i + 2].Is(".")) { i += t[i + 2].Is(".") ? 2 : 1; continue; }
                    i += 3; continue; // POS.dbo.
                }
                string text = k.K == TK.QIdent ? "\"" + k.S.Replace("\"", "\"\"") + "\"" : k.S;
                if (dot) { dot = false; if (o.Count > 0 && o[o.Count - 1] != ".") { o[o.Count - 1] += text; continue; } o[o.Count - 1] = text; continue; }
                if (next != null && next.Is("=") && o.Count > 0 && InSelectList(t, s, i))
                {   // SELECT Alias = expr  ->  expr AS "Alias"
                    int end = i + 2, d = 0;
                    for (; end < e; end++) { if (t[end].Is("(")) d++; else if (t[end].Is(")")) d--; else if (d == 0 && (t[end].Is(",") || t[end].Is("FROM") || t[end].Is("INTO"))) break; }
                    o.Add(Tr(t, i + 2, end) + " AS \"" + k.S.Replace("\"", "") + "\""); i = end - 1; continue;
                }
                if (k.K == TK.QIdent) { o.Add(text); continue; }
                // keywords and functions
                if (next != null && next.Is("(") && Funcs.TryGetValue(u, out var fn))
                {
                    int m = Match(t, i + 1);
                    if (u.StartsWith("DATE") && i + 2 < m && t[i + 2].K == TK.Ident)
                        o.Add(fn + "('" + t[i + 2].S.ToLowerInvariant() + "'" + Tr(t, i + 3, m) + ")");
                    else o.Add(fn + "(" + Tr(t, i + 2, m) + ")");
                    i = m; continue;
                }
                if ((u == "CONVERT" || u == "CAST" || u == "TRY_CONVERT" || u == "TRY_CAST") && next != null && next.Is("("))
                {
                    int m = Match(t, i + 1);
                    if (u.EndsWith("CONVERT"))
                    {
                        var parts = SplitCommas(t, i + 2, m);
                        if (parts.Count < 2) throw Err.Syntax(")");
                        o.Add("tsql_convert('" + TypeText(t, parts[0].s, parts[0].e) + "', " + Tr(t, parts[1].s, parts[1].e) + (parts.Count > 2 ? ", " + Tr(t, parts[2].s, parts[2].e) : "") + ")");
                    }
                    else
                    {
                        int asAt = -1, d = 0;
                        for (int j = i + 2; j < m; j++) { if (t[j].Is("(")) d++; else if (t[j].Is(")")) d--; else if (d == 0 && t[j].Is("AS")) asAt = j; }
                        if (asAt < 0) throw Err.Syntax(")");
                        o.Add("tsql_convert('" + TypeText(t, asAt + 1, m) + "', " + Tr(t, i + 2, asAt) + ")");
                    }
                    i = m; continue;
                }
                if (u == "TOP" && o.Count > 0 && (o[o.Count - 1].Equals("SELECT", StringComparison.OrdinalIgnoreCase) || o[o.Count - 1].Equals("DISTINCT", StringComparison.OrdinalIgnoreCase)))
                {
                    i++;
                    if (t[i].Is("(")) { int m = Match(t, i); limit = "(" + Tr(t, i + 1, m) + ")"; i = m; }
                    else if (t[i].K == TK.Var) { limit = t[i].S.ToLowerInvariant(); Vars.Add(t[i].S); }
                    else limit = t[i].S;
                    // TOP n PERCENT drops the limit entirely, so every row comes back, where SQL
                    // Server returns only that share of the rows; WITH TIES is skipped as well, so
                    // tied rows beyond n are not added.
                    if (i + 1 < e && t[i + 1].Is("PERCENT")) { i++; limit = null; }
                    if (i + 2 < e && t[i + 1].Is("WITH") && t[i + 2].Is("TIES")) i += 2;
                    continue;
                }
                // COLLATE and the collation name after it are skipped, so the named collation is
                // ignored.
                if (u == "COLLATE") { i++; continue; }
                if (u == "WITH" && next != null && next.Is("(") && i + 2 < e && Hints.Contains(t[i + 2].S)) { i = Match(t, i + 1); continue; }
                // TRUNCATE TABLE runs as DELETE FROM, so the reset of the identity seed that SQL
                // Server's TRUNCATE performs is not reproduced.
                if (i == s && u == "TRUNCATE" && next != null && next.Is("TABLE")) { o.Add("DELETE FROM"); i++; continue; }
                if (i == s && u == "DELETE" && next != null && !next.Is("FROM")) { o.Add("DELETE FROM"); continue; }
                if (i == s && u == "INSERT")
                {
                    int j = i + 1; if (t[j].Is("INTO")) j++;
                    // table name: parts up to "(" / VALUES / SELECT
                    int ts = j; while (j < e && !(t[j].Is("(") || t[j].Is("VALUES") || t[j].Is("SELECT") || t[j].Is("EXEC") || t[j].Is("DEFAULT"))) j++;
                    o.Add("INSERT INTO " + Tr(t, ts, j));
                    if (j < e && !t[j].Is("(") && !t[j].Is("DEFAULT"))
                    {
                        var cols = sc.InsertColumns(t[j - 1].S);
                        if (cols != null) o.Add("(" + string.Join(", ", cols.Select(c => "\"" + c + "\"")) + ")");
                    }
                    i = j - 1; continue;
                }
                o.Add(k.S);
            }
            if (limit != null) o.Add("LIMIT " + limit);
            return string.Join(" ", o);
        }

        /// <summary>A text value t[i] compared with a datetime column (=, &lt;&gt;, &lt;, &lt;=, &gt;, &gt;=, BETWEEN) is converted to
        /// datetime first, as SQL Server does (data-type precedence); datetime is stored in one canonical text form.</summary>
        string DateText(List<Tok> t, int i, int s, int e, string value)
        {
            bool date = false;
            if (i + 2 < e && Cmp(t[i + 1]))
            {
                int j = i + 2; while (j + 2 < e && t[j].IsName && t[j + 1].Is(".")) j += 2; // [table].[column]
                date = t[j].IsName && !(j + 1 < e && t[j + 1].Is("(")) && sc.IsDateColumn(t[j].S);
            }
            int k = i - 1;
            if (k - 2 > s && t[k].Is("AND") && t[k - 2].Is("BETWEEN")) k -= 2; // column BETWEEN x AND y
            if (k > s && (Cmp(t[k]) || t[k].Is("BETWEEN")) && t[k - 1].IsName && sc.IsDateColumn(t[k - 1].S)) date = true;
            return date ? "tsql_dt(" + value + ")" : value;
        }
        static bool Cmp(Tok k) => k.K == TK.Op && (k.S == "=" || k.S == "<>" || k.S == "!=" || k.S == "<" || k.S == "<=" || k.S == ">" || k.S == ">=" || k.S == "!<" || k.S == "!>");

        /// <summary>Is t[i] at the start of an item of a SELECT list (same nesting level)?</summary>
        static bool InSelectList(List<Tok> t, int s, int i)
        {
            var p = t[i - 1];
            if (!(p.Is(",") || p.Is("SELECT") || p.Is("DISTINCT") || p.K == TK.Num && i >= 2 && t[i - 2].Is("TOP"))) return false;
            int d = 0;
            for (int j = i - 1; j >= s; j--)
            {
                if (t[j].Is(")")) d++; else if (t[j].Is("(")) { if (d == 0) return false; d--; }
                else if (d == 0 && (t[j].Is("FROM") || t[j].Is("WHERE") || t[j].Is("SET") || t[j].Is("VALUES") || t[j].Is("BY") || t[j].Is("ON"))) return false;
                else if (d == 0 && t[j].Is("SELECT")) return true;
            }
            return false;
        }

        bool IsConcat(List<Tok> t, int i, int s, int e) => i > s && i + 1 < e && (Stringy(t, LeftOperand(t, i - 1, s), true) || Stringy(t, i + 1, false));

        static int LeftOperand(List<Tok> t, int j, int s)
        {
            if (!t[j].Is(")")) return j;
            int d = 0;
            for (int k = j; k >= s; k--) { if (t[k].Is(")")) d++; else if (t[k].Is("(") && --d == 0) return k > s && t[k - 1].K == TK.Ident ? k - 1 : k; }
            return j;
        }

        bool Stringy(List<Tok> t, int j, bool left)
        {
            var k = t[j];
            switch (k.K)
            {
                case TK.Str: return true;
                case TK.Num: return false;
                case TK.Var:
                    var ty = sc.VarType(k.S);
                    return ty != null && (ty.Contains("char") || ty.Contains("text") || ty.Contains("sysname"));
                case TK.Op:
                    if (k.Is("(") && j + 1 < t.Count) return !t[j + 1].Is("SELECT") && Stringy(t, j + 1, false);
                    return false;
            }
            string u = k.U;
            if (j + 1 < t.Count && t[j + 1].Is("("))
            {
                if (StrFuncs.Contains(u)) return true;
                int m = Match(t, j + 1);
                if (u == "CONVERT") return j + 2 < m && t[j + 2].S.ToLowerInvariant().Contains("char");
                if (u == "CAST") return t[m - 1].S.ToLowerInvariant().Contains("char") || (t[m - 1].Is(")") && m - 4 > j && t[m - 4].S.ToLowerInvariant().Contains("char"));
                if (u == "ISNULL" || u == "COALESCE") return Stringy(t, j + 2, false);
                return false;
            }
            if (j + 2 < t.Count && t[j + 1].Is(".") && !left) return Stringy(t, j + 2, false);
            return k.IsName && sc.IsCharColumn(k.S);
        }
    }
}
