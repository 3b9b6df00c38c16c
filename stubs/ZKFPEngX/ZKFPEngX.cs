// Stand-in for the fingerprint reader's ActiveX control (ZKFPEngX.ocx, used through its aximp wrapper
// AxZKFPEngXControl.AxZKFPEngX). It is a device, so this is a plain control: a small panel where a person
// "places a finger" (number 1-10, button 按手指); tests call PlaceFinger(n). Templates are deterministic per
// finger, so the same finger always gives the same template (see ZKFPEngXControl.FingerTemplates).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZKFPEngXControl
{
    /// <summary>The stand-in reader's templates: 96 bytes ("ZKSI", finger number, pseudo-random bytes seeded by it), Base64.</summary>
    public static class FingerTemplates
    {
        public static byte[] Bytes(int finger)
        {
            var b = new byte[96];
            b[0] = (byte)'Z'; b[1] = (byte)'K'; b[2] = (byte)'S'; b[3] = (byte)'I'; b[4] = (byte)finger;
            uint x = (uint)finger * 2654435761u + 12345u;
            for (int i = 5; i < b.Length; i++) { x ^= x << 13; x ^= x >> 17; x ^= x << 5; b[i] = (byte)x; }
            return b;
        }
        public static string Of(int finger) { return Convert.ToBase64String(Bytes(finger)); }
    }
}

namespace AxZKFPEngXControl
{
    public class IZKFPEngXEvents_OnImageReceivedEvent
    {
        public bool aImageValid;
        public IZKFPEngXEvents_OnImageReceivedEvent(bool aImageValid) { this.aImageValid = aImageValid; }
    }
    public class IZKFPEngXEvents_OnFeatureInfoEvent
    {
        public int aQuality; // 0 good, 1 too few feature points, other bad
        public IZKFPEngXEvents_OnFeatureInfoEvent(int aQuality) { this.aQuality = aQuality; }
    }
    public class IZKFPEngXEvents_OnCaptureEvent
    {
        public bool actionResult;
        public object aTemplate; // byte[]
        public IZKFPEngXEvents_OnCaptureEvent(bool actionResult, object aTemplate) { this.actionResult = actionResult; this.aTemplate = aTemplate; }
    }
    public class IZKFPEngXEvents_OnEnrollEvent
    {
        public bool actionResult;
        public object aTemplate; // byte[], null when enrolment failed
        public IZKFPEngXEvents_OnEnrollEvent(bool actionResult, object aTemplate) { this.actionResult = actionResult; this.aTemplate = aTemplate; }
    }
    public delegate void IZKFPEngXEvents_OnImageReceivedEventHandler(object sender, IZKFPEngXEvents_OnImageReceivedEvent e);
    public delegate void IZKFPEngXEvents_OnFeatureInfoEventHandler(object sender, IZKFPEngXEvents_OnFeatureInfoEvent e);
    public delegate void IZKFPEngXEvents_OnCaptureEventHandler(object sender, IZKFPEngXEvents_OnCaptureEvent e);
    public delegate void IZKFPEngXEvents_OnEnrollEventHandler(object sender, IZKFPEngXEvents_OnEnrollEvent e);

    public class AxZKFPEngX : UserControl, ISupportInitialize
    {
        readonly NumericUpDown finger = new NumericUpDown { Minimum = 1, Maximum = 10, Value = 1 };
        readonly Button press = new Button { Text = "按手指", Enabled = false };
        bool running;
        int lastFinger;             // 0 = nothing captured yet
        string template = "";       // last captured / enrolled template
        int enrolFinger, enrolLeft;
        bool enrolling;

        public event IZKFPEngXEvents_OnImageReceivedEventHandler OnImageReceived;
        public event IZKFPEngXEvents_OnFeatureInfoEventHandler OnFeatureInfo;
        public event IZKFPEngXEvents_OnCaptureEventHandler OnCapture;
        public event IZKFPEngXEvents_OnEnrollEventHandler OnEnroll;

        public AxZKFPEngX()
        {
            var font = new Font(FontFamily.GenericSansSerif, 7.5f);
            finger.Font = font; press.Font = font;
            finger.SetBounds(0, 0, 44, 20);
            press.SetBounds(0, 21, 44, 26);
            press.Margin = Padding.Empty;
            press.Click += (s, e) => PlaceFinger((int)finger.Value);
            BackColor = SystemColors.Control;
            Controls.Add(finger); Controls.Add(press);
        }

        // The designer gives the OCX 24x24; the panel needs a little more room.
        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            base.SetBoundsCore(x, y, Math.Max(width, 44), Math.Max(height, 47), specified);
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public AxHost.State OcxState { get; set; }
        public void BeginInit() { }
        public void EndInit() { if (Parent != null) BringToFront(); }
        protected override void OnHandleCreated(EventArgs e) { base.OnHandleCreated(e); BringToFront(); }

        public int SensorIndex { get; set; }
        /// <summary>"9" by default, so the forms match with process(); set "10" to use process10().</summary>
        public string FPEngineVersion { get; set; } = "9";
        public int EnrollCount { get; set; } = 3;

        /// <summary>0 = OK, 2 = no device (the one stand-in reader is sensor 0).</summary>
        public int InitEngine()
        {
            if (SensorIndex != 0) return 2;
            running = true; press.Enabled = true;
            return 0;
        }
        public void EndEngine() { running = false; enrolling = false; press.Enabled = false; }

        public void BeginEnroll() { enrolling = true; enrolLeft = EnrollCount; enrolFinger = 0; }
        public void CancelEnroll() { enrolling = false; }

        public string GetTemplateAsString() { return template; }

        /// <summary>A finger (1-10) is put on the sensor: OnImageReceived, OnFeatureInfo(quality), then OnCapture
        /// (quality 0 only), or during enrolment, after EnrollCount presses of the same finger, OnEnroll.
        /// Returns false when the engine is not running.</summary>
        public bool PlaceFinger(int finger, int quality = 0)
        {
            if (finger < 1 || finger > 10) throw new ArgumentOutOfRangeException("finger");
            if (!running) return false;
            lastFinger = finger;
            OnImageReceived?.Invoke(this, new IZKFPEngXEvents_OnImageReceivedEvent(true));
            OnFeatureInfo?.Invoke(this, new IZKFPEngXEvents_OnFeatureInfoEvent(quality));
            if (quality != 0) return true;
            string t = ZKFPEngXControl.FingerTemplates.Of(finger);
            if (enrolling)
            {
                if (enrolFinger == 0) enrolFinger = finger;
                if (enrolFinger != finger) { enrolling = false; RaiseEnroll(false, null); return true; }
                if (--enrolLeft > 0) return true;
                enrolling = false; template = t;
                RaiseEnroll(true, Convert.FromBase64String(t));
                return true;
            }
            template = t;
            OnCapture?.Invoke(this, new IZKFPEngXEvents_OnCaptureEvent(true, Convert.FromBase64String(t)));
            return true;
        }
        void RaiseEnroll(bool ok, byte[] t) { OnEnroll?.Invoke(this, new IZKFPEngXEvents_OnEnrollEvent(ok, t)); }

        void DrawFinger(Graphics g, int x, int y, int w, int h)
        {
            g.FillRectangle(Brushes.White, x, y, w, h);
            if (lastFinger == 0) return;
            using (var pen = new Pen(Color.DimGray, 2))
                for (int r = 6 + lastFinger; r < Math.Max(w, h); r += 7)
                    g.DrawEllipse(pen, x + w / 2 - r * 2 / 3, y + h / 2 - r, r * 4 / 3, r * 2);
            g.DrawString(lastFinger.ToString(), SystemFonts.DefaultFont, Brushes.Red, x + 2, y + 2);
        }

        /// <summary>Draws the last image into a device context. Under Mono an hdc is libgdiplus's Graphics pointer,
        /// which an int holds whole only in a 32-bit process: on 64-bit nothing is drawn.</summary>
        public void PrintImageAt(int hdc, int x, int y, int w, int h)
        {
            if (hdc == 0 || IntPtr.Size != 4) return;
            using (var g = Graphics.FromHdc(new IntPtr(hdc))) DrawFinger(g, x, y, w, h);
        }

        // Cache DB (1:N in the engine): the forms create one and match templates themselves through match.dll.
        public int CreateFPCacheDB() { return 1; }

        protected override void Dispose(bool disposing) { if (disposing) running = false; base.Dispose(disposing); }
    }
}
