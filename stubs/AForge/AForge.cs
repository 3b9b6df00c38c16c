// Stand-in for the AForge.NET camera library (AForge.Video, AForge.Video.DirectShow, AForge.Controls), a device:
// one DirectShow-like camera, "Stand-in camera", giving generated 320x240 frames (moving gradient and the time)
// about 10 times a second on a background thread, and the VideoSourcePlayer control that shows them.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;

namespace AForge.Video
{
    public class NewFrameEventArgs : EventArgs
    {
        public NewFrameEventArgs(Bitmap frame) { Frame = frame; }
        public Bitmap Frame { get; private set; } // owned by the source: disposed after the event, clone to keep
    }
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public interface IVideoSource
    {
        event NewFrameEventHandler NewFrame;
        bool IsRunning { get; }
        void Start();
        void SignalToStop();
        void WaitForStop();
    }
}

namespace AForge.Video.DirectShow
{
    using AForge.Video;

    public static class FilterCategory
    {
        public static readonly Guid VideoInputDevice = new Guid("860BB310-5D01-11d0-BD3B-00A0C911CE86");
    }

    public class FilterInfo
    {
        /// <summary>
        /// Name is always the fixed camera name, whatever the moniker, whereas AForge reads the
        /// device's own name.
        /// </summary>
        public FilterInfo(string monikerString) { MonikerString = monikerString; Name = VideoCaptureDevice.CameraName; }
        public string Name { get; private set; }
        public string MonikerString { get; private set; }
    }

    /// <summary>The devices of a category: the one stand-in camera for VideoInputDevice.</summary>
    public class FilterInfoCollection : ReadOnlyCollection<FilterInfo>
    {
        public FilterInfoCollection(Guid category) : base(List(category)) { }
        static IList<FilterInfo> List(Guid category)
        {
            var l = new List<FilterInfo>();
            // Lists one fixed device for video input and none for any other category, whereas
            // AForge enumerates the installed DirectShow devices.
            if (category == FilterCategory.VideoInputDevice) l.Add(new FilterInfo(VideoCaptureDevice.CameraMoniker));
            return l;
        }
    }

    public class VideoCaptureDevice : IVideoSource
    {
        public const string CameraName = "Stand-in camera";
        public const string CameraMoniker = @"@device:pnp:\\?\stand-in#camera#0";
        Thread thread;
        ManualResetEvent stop;

        public VideoCaptureDevice(string deviceMoniker) { Source = deviceMoniker; }
        public event NewFrameEventHandler NewFrame;
        public string Source { get; private set; }
        /// <summary>Kept for the callers; the stand-in camera always gives 320x240 at about 10 frames a second.</summary>
        public Size DesiredFrameSize { get; set; }
        /// <summary>
        /// Ignored here, as frames always come about every 100 ms; AForge passes the requested rate
        /// to the device.
        /// </summary>
        public int DesiredFrameRate { get; set; }
        public bool IsRunning { get { var t = thread; return t != null && t.IsAlive; } }

        public void Start()
        {
            if (IsRunning) return;
            if (Source != CameraMoniker) throw new ArgumentException("No such video device: " + Source);
            stop = new ManualResetEvent(false);
            thread = new Thread(Run) { IsBackground = true, Name = CameraName };
            thread.Start();
        }
        public void SignalToStop() { if (stop != null) stop.Set(); }
        public void WaitForStop() { var t = thread; if (t != null && t != Thread.CurrentThread) t.Join(); thread = null; }

        /// <summary>
        /// Frames are drawn in code rather than captured from hardware as AForge does.
        /// </summary>
        void Run()
        {
            var stopEvent = stop;
            do
            {
                using (Bitmap f = Frame(DateTime.Now))
                {
                    NewFrame?.Invoke(this, new NewFrameEventArgs(f));
                }
            } while (!stopEvent.WaitOne(100));
        }

        /// <summary>The picture the camera shows at a given time.</summary>
        static Bitmap Frame(DateTime t)
        {
            var bmp = new Bitmap(320, 240);
            float angle = (float)(t.TimeOfDay.TotalSeconds * 36 % 360);
            using (var g = Graphics.FromImage(bmp))
            using (var brush = new LinearGradientBrush(new Rectangle(0, 0, 320, 240), Color.SteelBlue, Color.Orange, angle))
            using (var font = new Font(FontFamily.GenericSansSerif, 16f, FontStyle.Bold))
            {
                g.FillRectangle(brush, 0, 0, 320, 240);
                g.DrawString(CameraName, font, Brushes.White, 10, 10);
                g.DrawString(t.ToString("HH:mm:ss.f"), font, Brushes.White, 10, 200);
            }
            return bmp;
        }
    }
}

namespace AForge.Controls
{
    using AForge.Video;

    /// <summary>Shows the frames of a video source and keeps the latest one.</summary>
    public class VideoSourcePlayer : Control
    {
        IVideoSource source;
        Bitmap current;
        readonly object sync = new object();

        public VideoSourcePlayer() { DoubleBuffered = true; BackColor = SystemColors.ControlDark; }

        public IVideoSource VideoSource
        {
            get { return source; }
            set
            {
                if (source != null) { source.NewFrame -= OnNewFrame; source.SignalToStop(); source.WaitForStop(); }
                lock (sync) { if (current != null) current.Dispose(); current = null; }
                source = value;
                if (source != null) source.NewFrame += OnNewFrame;
                Invalidate();
            }
        }
        public bool IsRunning { get { return source != null && source.IsRunning; } }
        public void Start() { if (source != null) source.Start(); }
        public void SignalToStop() { if (source != null) source.SignalToStop(); }
        public void WaitForStop() { if (source != null) source.WaitForStop(); Invalidate(); }

        /// <summary>A copy of the latest frame, or null before the first one.</summary>
        public Bitmap GetCurrentVideoFrame() { lock (sync) return current == null ? null : (Bitmap)current.Clone(); }

        void OnNewFrame(object sender, NewFrameEventArgs e)
        {
            lock (sync) { if (current != null) current.Dispose(); current = (Bitmap)e.Frame.Clone(); }
            try { if (IsHandleCreated && !IsDisposed) BeginInvoke((MethodInvoker)Invalidate); }
            catch (InvalidOperationException) { } // the window went away meanwhile
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            lock (sync)
            {
                if (current != null && IsRunning) e.Graphics.DrawImage(current, ClientRectangle);
                else e.Graphics.DrawString(source == null ? "Not connected" : "Connecting ...", Font, Brushes.White, 4, 4);
            }
            base.OnPaint(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && source != null) { source.NewFrame -= OnNewFrame; source.SignalToStop(); }
            base.Dispose(disposing);
        }
    }
}
