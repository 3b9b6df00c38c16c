// Stand-in for the Microsoft.Samples.AppUpdater component (which can't be had here), written from
// its caller PosClient/src/FrmAutoUpdate.cs, not from the original.
//
// Layout ("AppStart"): the program runs from a version folder under an install root,
//   <install root>/<version>/PosClient.exe
// Update server, under UpdateUrl (a trailing '/' is added when missing):
//   version.txt          the newest version, e.g. "1.0.1.0"
//   files.txt            the files of that version, one relative name a line ('#' starts a comment)
//   <version>/<file>     each of those files
// A version newer than CurrentVersion (by default the running entry assembly's version) is fetched
// into <install root>/<version>/ (first into <version>.part, renamed when complete). Mode Size takes
// from the server only the files whose size (HEAD Content-Length) differs from the copy in the
// running folder and copies the others from there; DirectFileCheck and ServerManifestCheck fetch
// every file listed.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Microsoft.Samples.AppUpdater
{
    /// <summary>How the files of a new version are told apart from the local ones.</summary>
    public enum ChangeDetectionModes
    {
        DirectFileCheck,      // fetch every file listed
        ServerManifestCheck,  // the same: files.txt is the manifest
        Size                  // fetch only files whose size differs from the running copy
    }

    /// <summary>Checks UpdateUrl for a newer version and fetches it into a new version folder.</summary>
    public class AppUpdater : Component, ISupportInitialize
    {
        private string updateUrl = "";
        private bool autoFileLoad;
        private ChangeDetectionModes changeDetectionMode = ChangeDetectionModes.DirectFileCheck;
        private bool showDefaultUI;
        private string installRoot;
        private Version currentVersion;
        private System.Windows.Forms.Timer startTimer;

        public AppUpdater(IContainer container) { if (container != null) container.Add(this); }

        /// <summary>Address of the update folder on the server.</summary>
        public string UpdateUrl
        {
            get { return updateUrl; }
            set { updateUrl = value == null ? "" : value; }
        }

        /// <summary>When true, a check starts by itself once the message loop runs (after EndInit).</summary>
        public bool AutoFileLoad
        {
            get { return autoFileLoad; } set { autoFileLoad = value; }
        }

        public ChangeDetectionModes ChangeDetectionMode
        {
            get { return changeDetectionMode; } set { changeDetectionMode = value; }
        }

        /// <summary>When true, the automatic check asks whether to restart into a fetched version.</summary>
        public bool ShowDefaultUI
        {
            get { return showDefaultUI; } set { showDefaultUI = value; }
        }

        /// <summary>Folder holding the version folders; by default the parent of the running folder.</summary>
        public string InstallRoot
        {
            get { return installRoot ?? Path.GetDirectoryName(RunningFolder); }
            set { installRoot = value; }
        }

        /// <summary>The running version; by default the entry assembly's version (0.0.0.0 if none).</summary>
        public Version CurrentVersion
        {
            get
            {
                if (currentVersion != null) return currentVersion;
                Assembly entry = Assembly.GetEntryAssembly();
                return entry != null ? entry.GetName().Version : new Version(0, 0, 0, 0);
            }
            set { currentVersion = value; }
        }

        /// <summary>The version fetched by the last check and its folder, otherwise null.</summary>
        public Version NewVersion { get; private set; }
        public string NewVersionFolder { get; private set; }

        private static string RunningFolder { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'); } }

        public void BeginInit() { }

        /// <summary>
        /// Does not check: the owner sets UpdateUrl after EndInit. A timer is armed instead; a
        /// WinForms timer ticks only once the thread's message loop runs, when UpdateUrl is final.
        /// </summary>
        public void EndInit()
        {
            if (!autoFileLoad || DesignMode || startTimer != null) return;
            startTimer = new System.Windows.Forms.Timer();
            startTimer.Interval = 1000;
            startTimer.Tick += new EventHandler(StartTimer_Tick);
            startTimer.Start();
        }

        private void StartTimer_Tick(object sender, EventArgs e)
        {
            StopTimer();
            SynchronizationContext ui = SynchronizationContext.Current;
            Thread worker = new Thread(delegate ()
            {
                if (CheckForUpdate() && showDefaultUI && ui != null)
                    ui.Post(delegate { OfferRestart(); }, null);
            });
            worker.IsBackground = true;
            worker.Start();
        }

        private void StopTimer()
        {
            if (startTimer == null) return;
            startTimer.Stop(); startTimer.Dispose(); startTimer = null;
        }

        /// <summary>
        /// Checks UpdateUrl now and fetches a newer version; true if one was fetched. Shows no UI;
        /// an unreachable server or a failed fetch is logged and gives false.
        /// </summary>
        public bool CheckForUpdate()
        {
            NewVersion = null;
            NewVersionFolder = null;
            string baseUrl = updateUrl.Trim();
            if (baseUrl.Length == 0) { Log("no UpdateUrl"); return false; }
            if (!baseUrl.EndsWith("/")) baseUrl += "/";
            string part = null;
            try
            {
                Version latest = new Version(Encoding.UTF8.GetString(Get(baseUrl + "version.txt")).Trim());
                if (latest <= CurrentVersion)
                {
                    Log("up to date: " + CurrentVersion + " (server " + latest + ")");
                    return false;
                }
                string[] files = Encoding.UTF8.GetString(Get(baseUrl + "files.txt")).Split('\n');
                string target = Path.Combine(InstallRoot, latest.ToString());
                part = target + ".part";
                if (Directory.Exists(part)) Directory.Delete(part, true);
                foreach (string line in files)
                {
                    string name = line.Trim();
                    if (name.Length == 0 || name.StartsWith("#")) continue;
                    string local = Path.Combine(RunningFolder, name.Replace('/', Path.DirectorySeparatorChar));
                    string dest = Path.Combine(part, name.Replace('/', Path.DirectorySeparatorChar));
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    string url = baseUrl + latest + "/" + Uri.EscapeUriString(name);
                    if (changeDetectionMode == ChangeDetectionModes.Size && File.Exists(local)
                        && HeadLength(url) == new FileInfo(local).Length)
                        File.Copy(local, dest, true);
                    else { File.WriteAllBytes(dest, Get(url)); Log("fetched " + url); }
                }
                if (Directory.Exists(target)) Directory.Delete(target, true);
                Directory.Move(part, target);
                NewVersion = latest;
                NewVersionFolder = target;
                Log("version " + latest + " fetched into " + target);
                return true;
            }
            catch (Exception ex)
            {
                Log("update check failed: " + ex.Message);
                try { if (part != null && Directory.Exists(part)) Directory.Delete(part, true); }
                catch (Exception) { }
                return false;
            }
        }

        /// <summary>Asks to restart; on yes starts the new version's exe and exits this one.</summary>
        private void OfferRestart()
        {
            if (NewVersionFolder == null) return;
            if (MessageBox.Show("已下载新版本 " + NewVersion + "，是否立即重新启动程序？", "自动更新",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Assembly entry = Assembly.GetEntryAssembly();
            if (entry == null) return;
            string exe = Path.Combine(NewVersionFolder, Path.GetFileName(entry.Location));
            try
            {
                if (Type.GetType("Mono.Runtime") != null)
                    Process.Start("mono", "\"" + exe + "\"");
                else
                    Process.Start(exe);
                System.Windows.Forms.Application.Exit();
            }
            catch (Exception ex)
            {
                Log("restart failed: " + ex.Message);
            }
        }

        private static HttpWebRequest Request(string url, string method)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = method;
            req.Timeout = 15000;
            if (req.RequestUri.IsLoopback) req.Proxy = null;
            return req;
        }

        private static byte[] Get(string url)
        {
            using (WebResponse resp = Request(url, "GET").GetResponse())
            using (Stream s = resp.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                s.CopyTo(ms);
                return ms.ToArray();
            }
        }

        /// <summary>The server's size of a file, or -1 if it gives none.</summary>
        private static long HeadLength(string url)
        {
            using (WebResponse resp = Request(url, "HEAD").GetResponse())
                return resp.ContentLength;
        }

        private static void Log(string text)
        {
            Debug.WriteLine("AppUpdater: " + text); Console.WriteLine("AppUpdater: " + text);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) StopTimer(); base.Dispose(disposing);
        }
    }
}
