// Stand-in for the head-office web service: its data store. A folder of DataSet XML files (with
// schema), one per download kind, made from the seed file on first start (a kind whose file is
// missing is made again); uploads go to <store>/upload/<shpNo>/<kind>.xml, appended.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace Hq
{
    public class UnknownKindException : Exception
    {
        public UnknownKindException(string kind) : base("Unknown data kind: '" + kind + "'") { }
    }

    public class Store
    {
        /// <summary>A download kind: its number column ("" = always in full) and its tables, in the
        /// order the client reads them. "Stock" (the goods the lines use, with goo_qty 0) and "Price"
        /// (the price list) are made from the seed's goods table "initstock".</summary>
        class Kind
        {
            public string Name, NumCol; public string[] Tables;
            public Kind(string name, string numCol, params string[] tables) { Name = name; NumCol = numCol; Tables = tables; }
        }

        static readonly Kind[] Kinds =
        {
            new Kind("InitPosClient", "", "initstock", "shop", "employee", "currency", "vipinfo", "vippoint", "viprule", "msguser"),
            new Kind("Information", "", "employee", "currency", "vipinfo", "vippoint", "viprule", "msguser",
                     "discount", "attendtime", "overtime", "shopdiscount"),
            new Kind("InOrderStock", "pl_id", "InOrderStock", "InOrderStockDetail", "Stock"),
            new Kind("Message", "id", "Message"),
            new Kind("Coupon", "", "CouponHd", "CouponDtl"),
            new Kind("InStock", "ch_id", "InStock", "InStockDetail", "Stock", "Price"),
        };

        /// <summary>Columns that carry the number of an uploaded table, first match wins.</summary>
        static readonly string[] NumberColumns = { "No", "ID", "pl_id", "ch_id", "MsgNo", "SaleNo" };

        readonly string folder;
        readonly object sync = new object();

        public Store(string folder, string seedFile)
        {
            this.folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(this.folder);
            if (Kinds.All(k => File.Exists(KindPath(k.Name)))) return;
            DataSet seed = new DataSet();
            seed.ReadXml(seedFile);
            foreach (Kind k in Kinds)
            {
                if (File.Exists(KindPath(k.Name))) continue;
                DataSet ds = new DataSet("NewDataSet");
                foreach (string name in k.Tables)
                {
                    string from = name == "Stock" || name == "Price" ? "initstock" : name;
                    if (!seed.Tables.Contains(from)) throw new InvalidDataException(seedFile + ": no table " + from);
                    DataTable t = seed.Tables[from].Copy();
                    t.TableName = name;
                    // the goods of an order carry no opening stock: Cargo.Add adds goo_qty to the stock
                    if (name == "Stock" && t.Columns.Contains("goo_qty")) foreach (DataRow r in t.Rows) r["goo_qty"] = 0;
                    ds.Tables.Add(t);
                }
                Write(KindPath(k.Name), ds);
                Console.WriteLine("Hq: store {0} made from the seed", KindPath(k.Name));
            }
        }

        string KindPath(string kind) { return Path.Combine(folder, kind + ".xml"); }

        string UploadPath(string shpNo, string kind)
        {
            return Path.Combine(Path.Combine(Path.Combine(folder, "upload"), Safe(shpNo)), Safe(kind) + ".xml");
        }

        static string Safe(string s)
        {
            s = string.IsNullOrEmpty(s) ? "_" : s;
            foreach (char c in Path.GetInvalidFileNameChars().Concat(new[] { '.', '/', '\\' })) s = s.Replace(c, '_');
            return s;
        }

        static DataSet Read(string path)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(path, XmlReadMode.ReadSchema);
            return ds;
        }

        static void Write(string path, DataSet ds)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string tmp = path + ".tmp";
            using (XmlWriter w = XmlWriter.Create(tmp, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
                ds.WriteXml(w, XmlWriteMode.WriteSchema);
            if (File.Exists(path)) File.Delete(path);
            File.Move(tmp, path);
        }

        /// <summary>Numbers compare as numbers when both are numeric, otherwise as text.</summary>
        static int Compare(string a, string b)
        {
            decimal x, y;
            if (decimal.TryParse(a, NumberStyles.Number, CultureInfo.InvariantCulture, out x) &&
                decimal.TryParse(b, NumberStyles.Number, CultureInfo.InvariantCulture, out y))
                return x.CompareTo(y);
            return string.CompareOrdinal(a, b);
        }

        /// <summary>
        /// The tables of a kind. For kinds with a number, only headers after lastNo (and, if they
        /// have shp_no, for this shop), the lines of those headers and the goods those lines use.
        /// A kind that is not a download kind answers what the shop has uploaded under it.
        /// </summary>
        public DataSet Down(string shpNo, string lastNo, string kind)
        {
            Kind k = Kinds.FirstOrDefault(x => string.Equals(x.Name, kind, StringComparison.OrdinalIgnoreCase));
            lock (sync)
            {
                if (k == null)
                {
                    string up = UploadPath(shpNo, kind ?? "");
                    if (kind == null || !File.Exists(up)) throw new UnknownKindException(kind);
                    return Accepted(Read(up));
                }
                DataSet ds = Read(KindPath(k.Name));
                if (k.NumCol == "" || ds.Tables.Count == 0) return Accepted(ds);

                DataTable head = ds.Tables[0];
                HashSet<string> nos = new HashSet<string>();
                foreach (DataRow r in head.Select())
                {
                    string no = r[k.NumCol].ToString();
                    bool shopOk = !head.Columns.Contains("shp_no") || string.IsNullOrEmpty(shpNo)
                        || r["shp_no"].ToString() == "" || string.Equals(r["shp_no"].ToString(), shpNo, StringComparison.OrdinalIgnoreCase);
                    if (shopOk && (string.IsNullOrEmpty(lastNo) || Compare(no, lastNo) > 0)) nos.Add(no);
                    else r.Delete();
                }
                HashSet<string> goods = new HashSet<string>();
                foreach (DataTable t in ds.Tables)
                {
                    if (t == head || !t.Columns.Contains(k.NumCol)) continue;
                    foreach (DataRow r in t.Select())
                        if (!nos.Contains(r[k.NumCol].ToString())) r.Delete();
                        else if (t.Columns.Contains("goo_no")) goods.Add(r["goo_no"].ToString());
                }
                if (ds.Tables.Contains("Stock"))
                    foreach (DataRow r in ds.Tables["Stock"].Select())
                        if (!goods.Contains(r["goo_no"].ToString())) r.Delete();
                return Accepted(ds);
            }
        }

        static DataSet Accepted(DataSet ds)
        {
            ds.DataSetName = "NewDataSet";
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>
        /// Appends the rows sent to <store>/upload/<shpNo>/<kind>.xml and answers the highest number
        /// received (the first table's No/ID/... column), or lastNo when nothing numbered came.
        /// </summary>
        public string Up(string shpNo, string lastNo, string kind, DataSet ds)
        {
            if (string.IsNullOrEmpty(kind)) throw new UnknownKindException(kind);
            if (ds == null || ds.Tables.Count == 0) return lastNo ?? "";
            DataSet inc = ds.Copy();
            inc.Relations.Clear();
            foreach (DataTable t in inc.Tables)
                foreach (Constraint c in t.Constraints.OfType<ForeignKeyConstraint>().ToList()) t.Constraints.Remove(c);
            foreach (DataTable t in inc.Tables) { t.PrimaryKey = null; t.Constraints.Clear(); }

            lock (sync)
            {
                string path = UploadPath(shpNo, kind);
                DataSet stored = File.Exists(path) ? Read(path) : new DataSet("NewDataSet");
                stored.Merge(inc, false, MissingSchemaAction.Add);
                Write(path, stored);
            }

            DataTable first = inc.Tables[0];
            string col = NumberColumns.FirstOrDefault(c => first.Columns.Contains(c));
            string max = null;
            if (col != null)
                foreach (DataRow r in first.Rows)
                {
                    if (r.RowState == DataRowState.Deleted) continue;
                    string no = r[col].ToString().Trim();
                    if (no != "" && (max == null || Compare(no, max) > 0)) max = no;
                }
            return max ?? lastNo ?? "";
        }
    }
}
