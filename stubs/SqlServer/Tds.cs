// Stand-in for Microsoft SQL Server (test/dev only): TDS 7.4 token writer and reader.
// The real work is handed to SQLite (see Engine.cs); this file only encodes/decodes the wire format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Numerics;
using System.Text;

namespace SqlServerStub
{
    /// <summary>A TDS TYPE_INFO (column, parameter or return value type) plus a name.</summary>
    public class TI
    {
        public byte Code; public int Len; public byte Prec, Scale; public byte[] Coll; public string Name = ""; public bool Ident, Nullable = true;
        public static readonly byte[] DefColl = { 0x04, 0x08, 0xD0, 0x00, 0x00 }; // Chinese_PRC_CI_AS (LCID 0x804, code page 936)
        public bool IsPlp => (Code == 0xE7 || Code == 0xA5 || Code == 0xA7) && Len == 0xFFFF;
        public bool IsChar => Code == 0xE7 || Code == 0xEF || Code == 0xA7 || Code == 0xAF || Code == 0x23 || Code == 0x63 || Code == 0x27 || Code == 0x2F;
        public bool IsUnicode => Code == 0xE7 || Code == 0xEF || Code == 0x63;

        public static TI Int(int size) => new TI { Code = 0x26, Len = size };
        public static TI Bit() => new TI { Code = 0x68, Len = 1 };
        public static TI Dec(int p, int s) => new TI { Code = 0x6A, Len = 17, Prec = (byte)p, Scale = (byte)s };
        public static TI Money() => new TI { Code = 0x6E, Len = 8 };
        public static TI Float() => new TI { Code = 0x6D, Len = 8 };
        public static TI DateTime() => new TI { Code = 0x6F, Len = 8 };
        public static TI Guid() => new TI { Code = 0x24, Len = 16 };
        public static TI NVarChar(int chars) => new TI { Code = 0xE7, Len = chars < 0 || chars > 4000 ? 0xFFFF : Math.Max(1, chars) * 2, Coll = DefColl };
        public static TI VarBinary(int n) => new TI { Code = 0xA5, Len = n < 0 || n > 8000 ? 0xFFFF : Math.Max(1, n) };

        /// <summary>Maps a declared T-SQL type ("nvarchar(50)", "decimal(18,2)", "money", ...) to a TDS type; null if unknown.</summary>
        public static TI FromDecl(string decl)
        {
            if (string.IsNullOrWhiteSpace(decl)) return null;
            string d = decl.ToLowerInvariant().Replace("[", "").Replace("]", "").Trim();
            string baseT = d, args = "";
            int p = d.IndexOf('(');
            if (p >= 0) { baseT = d.Substring(0, p).Trim(); args = d.Substring(p + 1).TrimEnd(')', ' '); }
            if (baseT.EndsWith(" real")) baseT = baseT.Substring(0, baseT.Length - 5).Trim();
            string[] a = args.Split(',');
            int A(int i, int def) => i < a.Length && int.TryParse(a[i].Trim(), out var v) ? v : (i < a.Length && a[i].Trim() == "max" ? -1 : def);
            switch (baseT)
            {
                case "int": case "integer": return Int(4);
                case "bigint": return Int(8);
                case "smallint": return Int(2);
                case "tinyint": return Int(1);
                case "bit": return Bit();
                case "decimal": case "numeric": return Dec(Math.Min(38, A(0, 18)), A(1, 0));
                case "money": case "smallmoney": return Money();
                // real becomes an 8-byte float here, although SQL Server's real is a 4-byte float.
                case "float": case "real": case "double": return Float();
                // date, smalldatetime and datetime2 are all treated as datetime, so a date value
                // keeps its time part through ToDecl and datetime2 loses the finer precision it
                // has in SQL Server.
                case "datetime": case "smalldatetime": case "date": case "datetime2": return DateTime();
                case "uniqueidentifier": return Guid();
                // char and varchar go out as nvarchar rather than as their own types; a type
                // written without a length gets 30 characters, which SQL Server uses for CAST and
                // CONVERT, but in DECLARE it means 1.
                case "char": case "varchar": case "nchar": case "nvarchar": case "sysname": return NVarChar(p < 0 ? 30 : A(0, 30));
                // text, ntext and xml are sent as nvarchar(max) rather than as their own wire
                // types.
                case "text": case "ntext": case "xml": return NVarChar(-1);
                case "binary": case "varbinary": return VarBinary(p < 0 ? 30 : A(0, 30));
                // timestamp and rowversion become varbinary(max), although in SQL Server they are
                // binary(8).
                case "image": case "timestamp": case "rowversion": return VarBinary(-1);
            }
            return null;
        }

        public static Encoding Enc(byte[] coll)
        {
            try
            {
                int lcid = coll == null ? 0x804 : (coll[0] | coll[1] << 8 | (coll[2] & 0x0F) << 16);
                if (coll != null && coll[4] != 0) return Encoding.GetEncoding(1252); // SQL collations: Latin1
                return Encoding.GetEncoding(new CultureInfo(lcid).TextInfo.ANSICodePage);
            }
            catch { return Encoding.Latin1; }
        }
    }

    /// <summary>Builds a TDS response (token stream); Session splits it into packets.</summary>
    public class TdsOut
    {
        public readonly MemoryStream Ms = new MemoryStream();
        readonly BinaryWriter W;
        long lastDone = -1;
        public TdsOut() { W = new BinaryWriter(Ms, Encoding.Unicode); }

        public void B(byte b) => W.Write(b);
        public void U16(int v) => W.Write((ushort)v);
        public void I32(int v) => W.Write(v);
        public void U64(ulong v) => W.Write(v);
        public void Bytes(byte[] b) => W.Write(b);
        public void BVar(string s) { s = s ?? ""; B((byte)s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }
        public void USVar(string s) { s = s ?? ""; U16(s.Length); W.Write(Encoding.Unicode.GetBytes(s)); }

        // A token with a USHORT length prefix: the body is written by f into a separate buffer.
        void LenToken(byte tok, Action<TdsOut> f) { var t = new TdsOut(); f(t); B(tok); U16((int)t.Ms.Length); Bytes(t.Ms.ToArray()); }

        public void EnvChange(byte type, string nv, string ov) => LenToken(0xE3, t => { t.B(type); t.BVar(nv); t.BVar(ov); });
        public void EnvChangeBin(byte type, byte[] nv, byte[] ov) => LenToken(0xE3, t =>
        { t.B(type); t.B((byte)(nv?.Length ?? 0)); if (nv != null) t.Bytes(nv); t.B((byte)(ov?.Length ?? 0)); if (ov != null) t.Bytes(ov); });
        /// <summary>
        /// The login acknowledgement always reports TDS 7.4 and server version 11.0.0.0.
        /// </summary>
        public void LoginAck() => LenToken(0xAD, t => { t.B(1); t.Bytes(new byte[] { 0x74, 0, 0, 4 }); t.BVar("Microsoft SQL Server"); t.Bytes(new byte[] { 11, 0, 0, 0 }); });
        public void Message(bool error, int number, byte cls, string msg, string proc, int line = 1) => LenToken(error ? (byte)0xAA : (byte)0xAB, t =>
        { t.I32(number); t.B(1); t.B(cls); t.USVar(msg); t.BVar("SQLSTUB"); t.BVar(proc ?? ""); t.I32(line); });
        public void ReturnStatus(int v) { B(0x79); I32(v); }

        public const ushort MORE = 1, ERROR = 2, COUNT = 0x10, ATTN = 0x20;
        public void Done(byte tok, ushort status, ushort curCmd, long count)
        { lastDone = Ms.Length; B(tok); U16(status); U16(curCmd); U64((ulong)Math.Max(0, count)); }
        /// <summary>Ends a response: clears the MORE bit of a trailing DONE, or appends a final DONE.</summary>
        public void Finish(byte tok = 0xFD)
        {
            if (lastDone >= 0 && lastDone == Ms.Length - 13 && Ms.GetBuffer()[lastDone] == tok) Ms.GetBuffer()[lastDone + 1] &= 0xFE;
            else Done(tok, 0, 0, 0);
        }

        public void ColMetadata(IList<TI> cols)
        {
            B(0x81); U16(cols.Count);
            foreach (var c in cols)
            {
                I32(0); U16((c.Nullable ? 1 : 0) | 0x08 | (c.Ident ? 0x10 : 0));
                TypeInfo(c); BVar(c.Name);
            }
        }
        public void Row(IList<TI> cols, object[] vals) { B(0xD1); for (int i = 0; i < cols.Count; i++) Value(cols[i], vals[i]); }
        public void ReturnValue(int ordinal, string name, TI t, object v)
        { B(0xAC); U16(ordinal); BVar(name); B(1); I32(0); U16(1); TypeInfo(t); Value(t, v); }

        public void TypeInfo(TI c)
        {
            B(c.Code);
            switch (c.Code)
            {
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: B((byte)c.Len); break;
                case 0x6A: case 0x6C: B((byte)c.Len); B(c.Prec); B(c.Scale); break;
                case 0xA5: case 0xAD: U16(c.Len); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: U16(c.Len); Bytes(c.Coll ?? TI.DefColl); break;
                default: throw new NotSupportedException("type 0x" + c.Code.ToString("X2"));
            }
        }

        public void Value(TI c, object v)
        {
            if (v is DBNull) v = null;
            if (c.IsChar || c.Code == 0xA5 || c.Code == 0xAD)
            {
                byte[] data = null;
                if (v != null)
                    data = c.IsChar ? (c.IsUnicode ? Encoding.Unicode : TI.Enc(c.Coll)).GetBytes(Conv.ToStr(v)) : Conv.ToBytes(v);
                if (c.IsPlp)
                {
                    if (data == null) { U64(ulong.MaxValue); return; }
                    U64((ulong)data.Length); if (data.Length > 0) { I32(data.Length); Bytes(data); } I32(0);
                }
                else if (data == null) U16(0xFFFF);
                else { if (data.Length > c.Len) Array.Resize(ref data, c.Len); U16(data.Length); Bytes(data); }
                return;
            }
            if (v == null) { B(0); return; }
            switch (c.Code)
            {
                case 0x26:
                    long l = Conv.ToLong(v); B((byte)c.Len);
                    if (c.Len == 1) B((byte)l); else if (c.Len == 2) W.Write((short)l); else if (c.Len == 4) W.Write((int)l); else W.Write(l);
                    break;
                case 0x68: B(1); B((byte)(Conv.ToLong(v) != 0 ? 1 : 0)); break;
                case 0x6D:
                    if (c.Len == 4) { B(4); W.Write((float)Conv.ToDouble(v)); } else { B(8); W.Write(Conv.ToDouble(v)); }
                    break;
                case 0x6E:
                    long m = (long)Math.Round(Conv.ToDecimal(v) * 10000m);
                    if (c.Len == 4) { B(4); W.Write((int)m); } else { B(8); W.Write((int)(m >> 32)); W.Write((int)m); }
                    break;
                case 0x6A: case 0x6C:
                    {
                        decimal d = Math.Round(Conv.ToDecimal(v), c.Scale);
                        var mag = new BigInteger(Math.Abs(d) * (decimal)BigInteger.Pow(10, c.Scale));
                        var bytes = mag.ToByteArray(); var buf = new byte[16]; Array.Copy(bytes, buf, Math.Min(16, bytes.Length));
                        B(17); B((byte)(d < 0 ? 0 : 1)); Bytes(buf);
                        break;
                    }
                case 0x6F:
                    {
                        DateTime dt = Conv.ToDate(v);
                        int days = (dt.Date - new DateTime(1900, 1, 1)).Days;
                        uint ticks = (uint)Math.Min(25919999, Math.Round(dt.TimeOfDay.Ticks / 10000.0 * 0.3));
                        if (c.Len == 4) { B(4); W.Write((ushort)days); W.Write((ushort)dt.TimeOfDay.TotalMinutes); }
                        else { B(8); W.Write(days); W.Write(ticks); }
                        break;
                    }
                case 0x24: B(16); Bytes(Conv.ToGuid(v).ToByteArray()); break;
                default: throw new NotSupportedException("type 0x" + c.Code.ToString("X2"));
            }
        }
    }

    /// <summary>Reads client messages: LOGIN7, RPC parameters, bulk-load rows.</summary>
    public class TdsIn
    {
        public readonly byte[] D; public int P;
        public TdsIn(byte[] d, int p = 0) { D = d; P = p; }
        public bool Eof => P >= D.Length;
        public byte U8() => D[P++];
        public ushort U16() { var v = BitConverter.ToUInt16(D, P); P += 2; return v; }
        public int I32() { var v = BitConverter.ToInt32(D, P); P += 4; return v; }
        public long I64() { var v = BitConverter.ToInt64(D, P); P += 8; return v; }
        public byte[] Take(int n) { var b = new byte[n]; Array.Copy(D, P, b, 0, n); P += n; return b; }
        public string Str(int chars) { var s = Encoding.Unicode.GetString(D, P, chars * 2); P += chars * 2; return s; }
        public string BVar() => Str(U8());
        public void SkipAllHeaders() { int len = BitConverter.ToInt32(D, P); P += len; }

        public TI TypeInfo(bool colMeta = false)
        {
            var t = new TI { Code = U8() };
            switch (t.Code)
            {
                case 0x1F: case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x7F:
                    t.Len = t.Code switch { 0x1F => 0, 0x30 => 1, 0x32 => 1, 0x34 => 2, 0x38 => 4, 0x3A => 4, 0x3B => 4, 0x3C => 8, 0x3D => 8, 0x3E => 8, 0x7A => 4, _ => 8 };
                    break;
                case 0x24: case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x25: case 0x2D: t.Len = U8(); break;
                case 0x27: case 0x2F: t.Len = U8(); t.Coll = Take(5); break;
                case 0x37: case 0x3F: case 0x6A: case 0x6C: t.Len = U8(); t.Prec = U8(); t.Scale = U8(); break;
                case 0x28: break;
                case 0x29: case 0x2A: case 0x2B: t.Scale = U8(); break;
                case 0xA5: case 0xAD: t.Len = U16(); break;
                case 0xA7: case 0xAF: case 0xE7: case 0xEF: t.Len = U16(); t.Coll = Take(5); break;
                case 0x22: case 0x23: case 0x63:
                    t.Len = I32(); if (t.Code != 0x22) t.Coll = Take(5);
                    if (colMeta) { int parts = U8(); for (int i = 0; i < parts; i++) Str(U16()); }
                    break;
                default: throw new NotSupportedException("TDS type 0x" + t.Code.ToString("X2"));
            }
            return t;
        }

        byte[] Plp()
        {
            ulong total = (ulong)I64(); if (total == ulong.MaxValue) return null;
            var ms = new MemoryStream();
            for (int n; (n = I32()) != 0;) ms.Write(Take(n), 0, n);
            return ms.ToArray();
        }

        /// <summary>Reads one value; returns long/double/decimal/DateTime/Guid/string/byte[] or null.</summary>
        public object Value(TI t, bool bulkRow = false)
        {
            byte[] raw;
            switch (t.Code)
            {
                case 0x22: case 0x23: case 0x63:
                    if (bulkRow) { int tp = U8(); if (tp == 0) return null; P += tp + 8; }
                    int ll = I32(); if (ll == -1) return null; raw = Take(ll); break;
                case 0xA5: case 0xAD: case 0xA7: case 0xAF: case 0xE7: case 0xEF:
                    if (t.Len == 0xFFFF) raw = Plp(); else { int n = U16(); raw = n == 0xFFFF ? null : Take(n); }
                    break;
                case 0x1F: return null;
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x3A: case 0x3B: case 0x3C: case 0x3D: case 0x3E: case 0x7A: case 0x7F:
                    raw = Take(t.Len); break;
                default: { int n = U8(); raw = n == 0 ? null : Take(n); break; }
            }
            if (raw == null) return null;
            switch (t.Code)
            {
                case 0x30: case 0x32: case 0x34: case 0x38: case 0x7F: case 0x26: case 0x68:
                    return raw.Length switch { 1 => (long)raw[0], 2 => (long)BitConverter.ToInt16(raw, 0), 4 => (long)BitConverter.ToInt32(raw, 0), _ => BitConverter.ToInt64(raw, 0) };
                case 0x3B: case 0x3E: case 0x6D: return raw.Length == 4 ? BitConverter.ToSingle(raw, 0) : BitConverter.ToDouble(raw, 0);
                case 0x3C: case 0x7A: case 0x6E:
                    return raw.Length == 4 ? BitConverter.ToInt32(raw, 0) / 10000m
                        : (((long)BitConverter.ToInt32(raw, 0) << 32) | BitConverter.ToUInt32(raw, 4)) / 10000m;
                case 0x37: case 0x3F: case 0x6A: case 0x6C:
                    {
                        var mag = new BigInteger(raw.AsSpan(1), isUnsigned: true);
                        decimal d = (decimal)mag / (decimal)BigInteger.Pow(10, t.Scale);
                        return raw[0] == 0 ? -d : d;
                    }
                case 0x3A: case 0x3D: case 0x6F:
                    if (raw.Length == 4) return new DateTime(1900, 1, 1).AddDays(BitConverter.ToUInt16(raw, 0)).AddMinutes(BitConverter.ToUInt16(raw, 2));
                    return new DateTime(1900, 1, 1).AddDays(BitConverter.ToInt32(raw, 0)).AddTicks((long)Math.Round(BitConverter.ToUInt32(raw, 4) / 0.3) * 10000);
                case 0x28: return Date3(raw, 0);
                case 0x2A: case 0x2B:
                    {
                        int tl = raw.Length - 3 - (t.Code == 0x2B ? 2 : 0);
                        long units = 0; for (int i = tl - 1; i >= 0; i--) units = units << 8 | raw[i];
                        return Date3(raw, tl).AddTicks(units * (long)Math.Pow(10, 7 - t.Scale));
                    }
                case 0x24: return new Guid(raw);
                case 0xE7: case 0xEF: case 0x63: return Encoding.Unicode.GetString(raw);
                case 0xA7: case 0xAF: case 0x23: case 0x27: case 0x2F: return TI.Enc(t.Coll).GetString(raw);
                default: return raw;
            }
        }
        static DateTime Date3(byte[] r, int o) => new DateTime(1, 1, 1).AddDays(r[o] | r[o + 1] << 8 | r[o + 2] << 16);
    }

    /// <summary>Value conversions between wire values, SQLite values and T-SQL declared types.</summary>
    public static class Conv
    {
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>Canonical stored form: 'yyyy-MM-dd' at midnight, else 'yyyy-MM-dd HH:mm:ss[.fff]' (sorts chronologically).</summary>
        public static string DateStr(DateTime d) => d.ToString(d.TimeOfDay.Ticks == 0 ? "yyyy-MM-dd" : d.Ticks % 10000000 == 0 ? "yyyy-MM-dd HH:mm:ss" : "yyyy-MM-dd HH:mm:ss.fff", Inv);
        static readonly string[] DateFormats = { "yyyy-MM-dd HH:mm:ss.FFFFFFF", "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss.FFFFFFF", "yyyy/MM/dd HH:mm:ss.FFFFFFF", "yyyy/MM/dd", "yyyyMMdd HH:mm:ss.FFFFFFF", "yyyy-M-d H:m:s.FFFFFFF", "yyyy-M-d H:m:s", "yyyy-M-d" };
        public static bool TryDate(object v, out DateTime d)
        {
            d = default;
            if (v is DateTime dt) { d = dt; return true; }
            if (v is string s)
            {
                s = s.Trim();
                return DateTime.TryParseExact(s, DateFormats, Inv, DateTimeStyles.None, out d) || DateTime.TryParse(s, Inv, DateTimeStyles.None, out d);
            }
            if (v is long || v is double) { d = new DateTime(1900, 1, 1).AddDays(ToDouble(v)); return true; }
            return false;
        }
        public static DateTime ToDate(object v) => TryDate(v, out var d) ? d : v is string s && s.Trim() == "" ? new DateTime(1900, 1, 1) // as SQL Server: convert(datetime, '')
            : throw new SqlErr(241, "Conversion failed when converting date and/or time from character string.");
        /// <summary>
        /// A string 'true' or 'false' becomes 1 or 0 even when the target is int, where SQL Server
        /// raises a conversion error and accepts those strings only for bit.
        /// </summary>
        public static long ToLong(object v) => v switch
        {
            long l => l, int i => i, double d => (long)d, decimal m => (long)m, bool b => b ? 1 : 0,
            string s when s.Trim() == "" => 0,   // as SQL Server: convert(int, '') is 0
            string s => long.TryParse(s.Trim(), NumberStyles.Integer, Inv, out var r) ? r
                        : (s.Trim().Equals("true", StringComparison.OrdinalIgnoreCase) ? 1 : s.Trim().Equals("false", StringComparison.OrdinalIgnoreCase) ? 0 : throw Err.Conversion(v, "int")),
            _ => Convert.ToInt64(v, Inv)
        };
        public static double ToDouble(object v) => v is string s ? (double.TryParse(s.Trim(), NumberStyles.Float, Inv, out var r) ? r : throw Err.Conversion(v, "float")) : Convert.ToDouble(v, Inv);
        public static decimal ToDecimal(object v) => v switch
        {
            double d => (decimal)d, string s => decimal.TryParse(s.Trim(), NumberStyles.Float, Inv, out var r) ? r : throw Err.Conversion(v, "numeric"),
            _ => Convert.ToDecimal(v, Inv)
        };
        public static Guid ToGuid(object v) => v is Guid g ? g : v is byte[] b && b.Length == 16 ? new Guid(b)
            : Guid.TryParse(Convert.ToString(v, Inv)?.Trim('{', '}', ' '), out var r) ? r : throw Err.Conversion(v, "uniqueidentifier");
        public static string ToStr(object v) => v switch
        {
            null => null, DBNull _ => null, string s => s, DateTime d => DateStr(d), Guid g => g.ToString().ToUpperInvariant(),
            double d => d.ToString("R", Inv), byte[] b => Encoding.UTF8.GetString(b), _ => Convert.ToString(v, Inv)
        };
        public static byte[] ToBytes(object v) => v is byte[] b ? b : v is Guid g ? g.ToByteArray() : Encoding.UTF8.GetBytes(ToStr(v));

        /// <summary>Wire value to something SQLite stores (long, double, string, byte[], null).</summary>
        public static object ToSqlite(object v) => v switch
        {
            DateTime d => DateStr(d), Guid g => g.ToString().ToUpperInvariant(), decimal m => (double)m, bool b => b ? 1L : 0L,
            int i => (long)i, float f => (double)f, DBNull _ => null, _ => v
        };

        /// <summary>Converts a value to a declared T-SQL type (as assignment to a variable or parameter does).</summary>
        public static object ToDecl(string decl, object v)
        {
            v = ToSqlite(v);
            if (v == null || decl == null) return v;
            var t = TI.FromDecl(decl);
            if (t == null) return v;
            switch (t.Code)
            {
                // No range check is made, so a value too large for tinyint, smallint or int is
                // kept, where SQL Server raises an arithmetic overflow error.
                case 0x26: return t.Len == 8 || !(v is double) ? ToLong(v) : (long)Math.Truncate(ToDouble(v));
                case 0x68: return ToLong(v) != 0 ? 1L : 0L;
                // decimal and money values are stored as double, so digits beyond double precision
                // are lost, unlike SQL Server's exact numeric types.
                case 0x6A: return (double)Math.Round(ToDecimal(v), t.Scale);
                case 0x6E: return (double)Math.Round(ToDecimal(v), 4);
                case 0x6D: return ToDouble(v);
                case 0x6F: return DateStr(ToDate(v));
                case 0x24: return ToGuid(v).ToString().ToUpperInvariant();
                case 0xE7: { var s = ToStr(v); return t.Len != 0xFFFF && s.Length > t.Len / 2 ? s.Substring(0, t.Len / 2) : s; }
                default: return v;
            }
        }
    }
}
