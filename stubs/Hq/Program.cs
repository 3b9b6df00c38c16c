// Stand-in for the head-office web service (DataService.asmx, SOAP 1.1), which can't be had here.
// A small HTTP server on 127.0.0.1 (System.Net.HttpListener) answering the two web methods the
// client's proxy (PosClient/src/Application.cs) calls:
//   DataSet DownDataInfo(string shpNo, string lastNo, string kind)
//   string  UploadDataInfo(string shpNo, string lastNo, string kind, DataSet ds)
// DataSets travel as ASMX does it (XmlSerializer: inline schema + diffgram), from and into the
// store (Store.cs). GET /update/<file> serves <storeFolder>/update/<file> for the auto-updater.
// Start: mono Hq.exe <port> <storeFolder> <seedFile>
using System;
using System.Data;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Hq
{
    /// <summary>
    /// Runs a local HTTP endpoint and hands each request to a pool thread. POST bodies are read as
    /// SOAP 1.1 envelopes and answered by DownDataInfo or UploadDataInfo through the shared store.
    /// Other requests under /update/ return files from the update folder, and anything else gets a
    /// plain-text banner. A failed SOAP call comes back as a SOAP fault with status 500.
    /// </summary>
    public static class Program
    {
        public const string Ns = "http://tempuri.org/";
        const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";
        static Store store;
        static string updateDir;

        public static int Main(string[] args)
        {
            int port;
            if (args.Length < 3 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono Hq.exe <port> <storeFolder> <seedFile>");
                return 2;
            }
            store = new Store(args[1], args[2]);
            updateDir = Path.GetFullPath(Path.Combine(args[1], "update"));
            Directory.CreateDirectory(updateDir);

            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            Console.WriteLine("Hq: head-office stand-in on http://127.0.0.1:{0}/DataService.asmx, store {1}",
                port, Path.GetFullPath(args[1]));
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                ThreadPool.QueueUserWorkItem(delegate { Handle(ctx); });
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            try
            {
                string path = ctx.Request.Url.AbsolutePath;
                if (ctx.Request.HttpMethod == "POST")
                    Soap(ctx);
                else if (path.StartsWith("/update/", StringComparison.OrdinalIgnoreCase))
                    StaticFile(ctx, Uri.UnescapeDataString(path.Substring("/update/".Length)));
                else
                    Send(ctx, 200, "text/plain; charset=utf-8",
                        Encoding.UTF8.GetBytes("DataService (head-office stand-in): DownDataInfo, UploadDataInfo\n"));
            }
            catch (Exception ex)
            {
                Console.WriteLine("Hq: " + ex);
                try { ctx.Response.Abort(); } catch { }
            }
        }

        static void StaticFile(HttpListenerContext ctx, string rel)
        {
            string file = Path.GetFullPath(Path.Combine(updateDir, rel.Replace('\\', '/')));
            if (!file.StartsWith(updateDir + Path.DirectorySeparatorChar) || !File.Exists(file))
            {
                Send(ctx, 404, "text/plain", Encoding.ASCII.GetBytes("404 not found\n"));
                return;
            }
            string ext = Path.GetExtension(file).ToLowerInvariant();
            string type = ext == ".xml" || ext == ".config" || ext == ".manifest" ? "text/xml"
                : ext == ".txt" ? "text/plain" : "application/octet-stream";
            ctx.Response.Headers["Last-Modified"] = File.GetLastWriteTimeUtc(file).ToString("r");
            Send(ctx, 200, type, ctx.Request.HttpMethod == "HEAD" ? null : File.ReadAllBytes(file),
                new FileInfo(file).Length);
        }

        static void Send(HttpListenerContext ctx, int status, string type, byte[] body, long length = -1)
        {
            HttpListenerResponse r = ctx.Response;
            r.StatusCode = status;
            r.ContentType = type;
            r.ContentLength64 = body != null ? body.Length : Math.Max(length, 0);
            if (body != null) r.OutputStream.Write(body, 0, body.Length);
            r.OutputStream.Close();
        }

        // ---- SOAP ----------------------------------------------------------------------------

        [XmlRoot("DownDataInfo", Namespace = Ns)]
        public class DownRequest { public string shpNo; public string lastNo; public string kind; }

        [XmlRoot("DownDataInfoResponse", Namespace = Ns)]
        public class DownResponse { public DataSet DownDataInfoResult; }

        [XmlRoot("UploadDataInfo", Namespace = Ns)]
        public class UpRequest { public string shpNo; public string lastNo; public string kind; public DataSet ds; }

        [XmlRoot("UploadDataInfoResponse", Namespace = Ns)]
        public class UpResponse { public string UploadDataInfoResult; }

        static readonly XmlSerializer downReq = new XmlSerializer(typeof(DownRequest), Ns);
        static readonly XmlSerializer downResp = new XmlSerializer(typeof(DownResponse), Ns);
        static readonly XmlSerializer upReq = new XmlSerializer(typeof(UpRequest), Ns);
        static readonly XmlSerializer upResp = new XmlSerializer(typeof(UpResponse), Ns);

        static void Soap(HttpListenerContext ctx)
        {
            XmlSerializer respSer = null;
            object resp = null;
            string fault = null, faultCode = "soap:Server";
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.PreserveWhitespace = true;
                doc.Load(ctx.Request.InputStream);
                XmlElement body = null;
                foreach (XmlNode n in doc.DocumentElement.ChildNodes)
                    if (n is XmlElement && n.LocalName == "Body") body = (XmlElement)n;
                XmlElement op = null;
                if (body != null)
                    foreach (XmlNode n in body.ChildNodes)
                        if (n is XmlElement) { op = (XmlElement)n; break; }
                // The operation is chosen by the name of the first element in the Body, not by the
                // SOAPAction header that ASMX routes on by default; here the header appears only
                // in the fault text.
                string name = op == null ? "" : op.LocalName;
                if (name == "DownDataInfo")
                {
                    DownRequest q = (DownRequest)downReq.Deserialize(new XmlNodeReader(op));
                    DataSet ds = store.Down(q.shpNo, q.lastNo, q.kind);
                    Console.WriteLine("DownDataInfo({0},'{1}',{2}) -> {3}", q.shpNo, q.lastNo, q.kind, Describe(ds));
                    respSer = downResp;
                    resp = new DownResponse { DownDataInfoResult = ds };
                }
                else if (name == "UploadDataInfo")
                {
                    UpRequest q = (UpRequest)upReq.Deserialize(new XmlNodeReader(op));
                    string no = store.Up(q.shpNo, q.lastNo, q.kind, q.ds);
                    Console.WriteLine("UploadDataInfo({0},'{1}',{2},{3}) -> '{4}'", q.shpNo, q.lastNo, q.kind, Describe(q.ds), no);
                    respSer = upResp;
                    resp = new UpResponse { UploadDataInfoResult = no };
                }
                else
                {
                    faultCode = "soap:Client";
                    fault = "Server did not recognize the value of HTTP Header SOAPAction: " + ctx.Request.Headers["SOAPAction"];
                }
            }
            catch (UnknownKindException ex) { faultCode = "soap:Client"; fault = ex.Message; }
            catch (Exception ex) { fault = "Server was unable to process request. ---> " + (ex.InnerException ?? ex).Message; }
            if (fault != null) Console.WriteLine("fault: " + fault);

            MemoryStream ms = new MemoryStream();
            XmlWriter w = XmlWriter.Create(ms, new XmlWriterSettings { Encoding = new UTF8Encoding(false) });
            w.WriteStartDocument();
            w.WriteStartElement("soap", "Envelope", SoapNs);
            w.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
            w.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
            w.WriteStartElement("soap", "Body", SoapNs);
            if (fault == null)
                respSer.Serialize(w, resp);
            else
            {
                w.WriteStartElement("soap", "Fault", SoapNs);
                w.WriteElementString("faultcode", faultCode);
                w.WriteElementString("faultstring", fault);
                w.WriteElementString("detail", "");
                w.WriteEndElement();
            }
            w.WriteEndElement();
            w.WriteEndElement();
            w.WriteEndDocument();
            w.Flush();
            Send(ctx, fault == null ? 200 : 500, "text/xml; charset=utf-8", ms.ToArray());
        }

        static string Describe(DataSet ds)
        {
            if (ds == null) return "null";
            StringBuilder sb = new StringBuilder();
            foreach (DataTable t in ds.Tables)
                sb.Append(sb.Length == 0 ? "" : ", ").Append(t.TableName).Append('[').Append(t.Rows.Count).Append(']');
            return sb.ToString();
        }
    }
}
