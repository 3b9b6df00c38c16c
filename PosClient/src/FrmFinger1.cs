/*
 * Runs a fingerprint clock-in screen: the constructor starts the fingerprint engine, and each
 * captured print is compared against the stored templates read from WorkAttendInfo. On the first
 * match, the selected shift, any late reason and a webcam snapshot are inserted into
 * WorkAttendDetail. A network check then runs before a modal upload progress dialog. Load finds
 * and starts the webcam and builds the SqlConnection, so capture events rely on Load having run
 * first. The one shared connection is closed and reopened around each query, and closing the form
 * stops the camera, ends the engine and disposes the connection.
 */
#region 引用命名空间
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using AForge.Controls;
using AForge.Video;
using AForge.Video.DirectShow;
using AxZKFPEngXControl;
using Melrorel.Pos.Data;
#endregion


namespace PosClient
{
    public partial class FrmFinger1 : Form
    {
        #region 声明参数
        /// <summary>
        /// Filled in Load with DirectShow video input devices in the same order as the tscbxCameras
        /// items, so a combo index selects the matching device; set to null when none exist.
        /// </summary>
        private FilterInfoCollection videoDevices;//摄像头设备
        private VideoCaptureDevice videoSource = null;

        /// <summary>
        /// Handle returned by CreateFPCacheDB, assigned only when InitEngine succeeds.
        /// </summary>
        private int fpcHandle;
        private bool isConnected;

        private bool one_to_one;//一对一
        private Int32 fingerid;//指静脉ID
        private Int32 fingerindex;//指静脉值
        #endregion

        #region 数据库连接、数据集、操作对象等声明
        /// <summary>
        /// Created in Load from appSettings and never held open; each query and insert closes and
        /// reopens it.
        /// </summary>
        private SqlConnection conn;
        private SqlCommand cmd;
        private SqlDataReader reader;
        #endregion
        public FrmFinger1()
        {
            InitializeComponent();
            txt_FingerInfo.ForeColor = Color.Red;
            statusbar0.BorderStyle = StatusBarPanelBorderStyle.Raised;
            // Selecting the placeholder item fires com_Banci_SelectedIndexChanged, which replaces
            // the designer text of lab_info with the choose-a-shift prompt.
            this.com_Banci.SelectedIndex = 0;

            axZKFPEngX1.SensorIndex = 0;
            // InitEngine returns 0 on success; only then is the cache created and the connected
            // text written to status panel 1 and the info label.
            if (axZKFPEngX1.InitEngine() == 0)
            {
                fpcHandle = axZKFPEngX1.CreateFPCacheDB();
                isConnected = true;
                statusBar1.Panels[1].Text = "指纹仪已连接...";
                this.txt_FingerInfo.Text = "指纹仪已连接...";
            }
            else
            {
                isConnected = false;
                statusBar1.Panels[1].Text = "指纹仪未连接...";
                this.txt_FingerInfo.Text = "指纹仪未连接...";
            }
        }

        #region 导入算法的DLL

        /// <summary>
        /// Template comparison for engines whose FPEngineVersion is not "10"; true means a match.
        /// </summary>
        [DllImport("C:\\WINDOWS\\system32\\match.dll")]
        public static extern bool process(string ARegTemplate, string AVerTemplate);

        /// <summary>
        /// Comparison used for engine version 10, where a return of 1 means a match.
        /// </summary>
        [DllImport("C:\\WINDOWS\\system32\\match.dll")]
        public static extern int process10(string ARegTemplate, string AVerTemplate);

        /// <summary>
        /// Frees the HBITMAP that GetHbitmap creates in Photograph_Click.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(IntPtr hObject);
        #endregion

        #region 指纹仪操作事件
        private void axZKFPEngX1_OnFeatureInfo(object sender, IZKFPEngXEvents_OnFeatureInfoEvent e)
        {
            string sQuality = "指纹质量";
            // Quality 0 is accepted, 1 means too few feature points, and any other value is
            // rejected; only the two failure cases overwrite the info label with a failed clock-in
            // message, while panel 2 gets the quality text every time.
            if (e.aQuality == 0)
                sQuality += "合格";
            else
            {            
                if (e.aQuality == 1)
                    sQuality += "特征点不够";
                else
                    sQuality += "不合格";
                this.txt_FingerInfo.Text = "\r\n" + sQuality + "考勤签到失败...";
            }
            statusBar1.Panels[2].Text = sQuality;
        }

        private void axZKFPEngX1_OnCapture(object sender, IZKFPEngXEvents_OnCaptureEvent e)
        {
            // The template the engine just captured is passed as a string to the scan of stored
            // templates.
            this.Verify_finger_one_to_one(axZKFPEngX1.GetTemplateAsString());
        }

        private void Verify_finger_one_to_one(string capturedTemplate)
        {
            // Without a chosen shift nothing is read or written; the user is prompted and the
            // capture is dropped.
            if (com_Banci.Text.Trim() == "--请选择--")
            {
                MessageBox.Show("请选择打卡班次！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            string storedTemplate = "";
            // Both engine versions read the same three columns, template, employee ID and name, in
            // the order that the reader indexes 0 to 2 below rely on.
            if (axZKFPEngX1.FPEngineVersion == "10")
            {
                cmd = new SqlCommand("select FingerTemp,ID,CnName from WorkAttendInfo ", conn);
            }
            else
            {
                cmd = new SqlCommand("select FingerTemp,ID,CnName from WorkAttendInfo ", conn);
            }
            // SqlConnection.Open throws if the connection is already open, so it is closed first.
            if (conn.State == ConnectionState.Open)
            {
                conn.Close();
            }
            conn.Open();
            try
            {
                // A query failure is shown in full and the connection closed, so the capture ends
                // without a record.
                reader = cmd.ExecuteReader();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.ToString());
                conn.Close();
                return;
            }            

            // Rows are scanned in the order the server returns them and the first matching
            // template wins; rows with a NULL template are skipped.
            while (reader.Read())
            {
                if(!(reader[0] is DBNull))
                {
                    storedTemplate = (string)reader[0];
                    // Engine version 10 matches with process10 (1 = match), older versions with
                    // process; either match records the clock-in below.
                    if (axZKFPEngX1.FPEngineVersion == "10" ? process10(storedTemplate, capturedTemplate) == 1 : process(storedTemplate, capturedTemplate))
                    {
                        // The ID is parsed from its string form, so a non-numeric value throws
                        // here.
                        Int32 empID= Int32.Parse(reader[1].ToString());
                        string empName = reader[2].ToString();

                        // Taken before the insert so the photo bytes fill the img column; when the
                        // camera is not running this is a one-byte array.
                        byte[] img = CapturePhoto();

                        this.statusBar1.Panels[2].Text = "已签到...谢谢！姓名：" + empName.ToString();
                        // When a late reason is entered, the message also says the reason was
                        // saved.
                        if (this.txt_Reason.Text.Trim().Length < 1)
                        {
                            this.txt_FingerInfo.Text = "\r\n" + DateTime.Now + "已签到...谢谢！姓名：" + empName.ToString();
                        }
                        else
                        {
                            this.txt_FingerInfo.Text = "\r\n" + DateTime.Now + "已签到...谢谢！姓名：" + empName.ToString() + "\r\n 迟到打卡原因已经保存了!";
                        }
                        cmd = new SqlCommand("insert into WorkAttendDetail(WAI_ID,CnName,Class,Reason,img) " +
                            "values(@WAI_ID,@CnName,@Class,@Reason,@img)", conn);
                        cmd.Parameters.Add("@WAI_ID", SqlDbType.Int).Value = empID.ToString();
                        cmd.Parameters.Add("@CnName", SqlDbType.NVarChar).Value = empName.ToString();
                        cmd.Parameters.Add("@Class", SqlDbType.NVarChar).Value = this.com_Banci.Text.Trim();
                        cmd.Parameters.Add("@Reason", SqlDbType.NVarChar).Value = this.txt_Reason.Text.Trim();
                        cmd.Parameters.Add("@img", SqlDbType.Image).Value = img;
                        // The insert runs on the same shared connection, reopened from the closed
                        // state.
                        if (conn.State == ConnectionState.Open)
                        {
                            conn.Close();
                        }
                        conn.Open();
                        cmd.ExecuteNonQuery();
                        conn.Close();
                        // The reason is cleared after saving so the next clock-in does not reuse
                        // it.
                        this.txt_Reason.Text = "";
                        // Upload starts only after the local insert completes, and the return ends
                        // the scan, so one capture records at most one row.
                        this.UploadInfo();
                        return;
                    }
                }
            }
            // After the loop the reader is exhausted, so this Read returns false and the
            // not-registered message shows whenever no template matched, including when the table
            // is empty.
            if (!reader.Read())
            {
                this.txt_FingerInfo.Text = "数据库没有登记指纹，请先登记......";
            }
            conn.Close();
        }
        private void axZKFPEngX1_OnEnroll(object sender, IZKFPEngXEvents_OnEnrollEvent e)
        {
            string sTmpData = axZKFPEngX1.GetTemplateAsString();
            byte[] aTemplate = (byte[])e.aTemplate;
        }
        #endregion

        private void FrmFinger_Load(object sender, EventArgs e)
        {
            #region 加载摄像头
            try
            {
                // FilterInfoCollection lists DirectShow video input devices; an empty list is
                // turned into ApplicationException so it shares the no-camera path below.
                videoDevices = new FilterInfoCollection(FilterCategory.VideoInputDevice);
                if (videoDevices.Count == 0)
                    throw new ApplicationException();

                foreach (FilterInfo device in videoDevices)
                {
                    tscbxCameras.Items.Add(device.Name);
                }

                // Selects the first camera so that CameraConn's lookup by SelectedIndex is valid.
                tscbxCameras.SelectedIndex = 0;

                CameraConn();

            }
            catch (ApplicationException)
            {
                // In this case the player is never started, so CapturePhoto later returns its
                // one-byte default.
                tscbxCameras.Items.Add("No local capture devices");
                videoDevices = null;
            }
            #endregion

            #region 连接数据库
            {
                // Only constructs the connection from the "ConnectionString" app setting; until
                // Load runs, conn is null and a capture would throw.
                string strConnectionString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
                this.conn = new SqlConnection(strConnectionString);
            } 
            #endregion
        }

        /// <summary>
        /// 考勤摄像头
        /// </summary>
        private void CameraConn()
        {
            // Looks the device up by the combo's selected index, so videoDevices must already be
            // filled by Load.
            VideoCaptureDevice device = new VideoCaptureDevice(videoDevices[tscbxCameras.SelectedIndex].MonikerString);
            // Requests 320x240 at one frame per second; these are requests, and the device may
            // deliver other values.
            device.DesiredFrameSize = new System.Drawing.Size(320, 240);
            device.DesiredFrameRate = 1;
            videoSourcePlayer1.VideoSource = device;
            videoSourcePlayer1.Start();
        }

        private byte[] CapturePhoto()
        {
            // Returned unchanged when the player is not running or an exception occurs, so the
            // insert always receives a non-null array.
            byte[] buff = new byte[1];
            try
            {
                if (videoSourcePlayer1.IsRunning)
                {
                    // The current preview frame is encoded as PNG with GDI+ (System.Drawing), which
                    // also runs under Mono, where the WPF encoder is missing.
                    Bitmap frame = videoSourcePlayer1.GetCurrentVideoFrame();
                    // Time parts are not zero-padded, so hour 9, minute 7, second 2 gives "9 7 2"
                    // in the name; two captures in the same second share one file, and the delete
                    // below lets the later one replace it.
                    string fName = GetImagePath() + "\\" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + DateTime.Now.Hour + " " + DateTime.Now.Minute + " " + DateTime.Now.Second + "wangxm.jpg";
                    if (File.Exists(fName))
                    {
                        File.Delete(fName);
                    }
                    using (Stream stream = File.Create(fName))
                    {
                        frame.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                    }
                    // The saved file is read back whole into the returned array.
                    if (videoSourcePlayer1 != null && videoSourcePlayer1.IsRunning)
                    {
                        FileStream fs = new FileStream(fName, FileMode.Open);

                        BinaryReader r = new BinaryReader(fs);
                        byte[] mybytearray = r.ReadBytes(Convert.ToInt32(fs.Length));
                        fs.Close();
                        buff = mybytearray;
                    }
                }
                return buff;
            }
            catch (Exception ex)
            {
                MessageBox.Show("摄像头异常：" + ex.Message);
                return buff;
            }

        }

        /// <summary>
        /// 拍照
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Photograph_Click(object sender, EventArgs e)
        {
            try
            {
                // Does nothing when the player is not running.
                if (videoSourcePlayer1.IsRunning)
                {
                    Bitmap frame = videoSourcePlayer1.GetCurrentVideoFrame();
                    IntPtr hBitmap = frame.GetHbitmap();
                    // Converts the GDI+ frame to a WPF BitmapSource through an HBITMAP so that
                    // PngBitmapEncoder can write it.
                    BitmapSource bitmapSource = Imaging.CreateBitmapSourceFromHBitmap(hBitmap, IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    // The BitmapSource holds its own copy, so the GDI bitmap and the frame are
                    // released here.
                    DeleteObject(hBitmap);
                    frame.Dispose();
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(bitmapSource));
                    // Names the file the same way as CapturePhoto, to the second, so both methods can
                    // overwrite each other's files within one second.
                    string fName = GetImagePath() + "\\" + DateTime.Now.Year + "-" + DateTime.Now.Month + "-" + DateTime.Now.Day + " " + DateTime.Now.Hour + " " + DateTime.Now.Minute + " " + DateTime.Now.Second + "wangxm.jpg";
                    if (File.Exists(fName))
                    {
                        File.Delete(fName);
                    }
                    using (Stream stream = File.Create(fName))
                    {
                        encoder.Save(stream);
                    }
                    // After saving, the camera is stopped and waited on before the form closes.
                    if (videoSourcePlayer1 != null && videoSourcePlayer1.IsRunning)
                    {
                        videoSourcePlayer1.SignalToStop();
                        videoSourcePlayer1.WaitForStop();
                    }
                    Close();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("摄像头异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 获取或生成存储照片的文件夹路径
        /// </summary>
        /// <returns></returns>
        private string GetImagePath()
        {
            // The folder is created on first use, so CapturePhoto and Photograph_Click can write without
            // checking. Under Mono (MONO_IOMAP) file names map '\\' to '/', so the folder is made
            // with the platform's separator.
            string path = "D:\\PersonImg";
            // Creates the folder only when it is missing; CreateDirectory also creates any missing
            // parent folders.
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path.Replace('\\', Path.DirectorySeparatorChar));
            }
            return path;
        }

        private void axZKFPEngX1_OnImageReceived(object sender, IZKFPEngXEvents_OnImageReceivedEvent e)
        {
            // The fingerprint image is drawn only after a shift is chosen, using the same
            // placeholder check as Verify_finger_one_to_one.
            if (com_Banci.Text.Trim() != "--请选择--")
            {
                Graphics myGraphics = pic_Box.CreateGraphics();
                myGraphics.Dispose();
                // A bitmap the size of pic_Box is the target, and the engine draws the current
                // print into it through its device context.
                System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(pic_Box.Width, pic_Box.Height);
                myGraphics = Graphics.FromImage(bitmap);
                int img_dc = myGraphics.GetHdc().ToInt32();
                axZKFPEngX1.PrintImageAt(img_dc, 0, 0, bitmap.Width, bitmap.Height);
                // The HDC is released before the Graphics is disposed and before the bitmap is
                // shown.
                myGraphics.ReleaseHdc();
                myGraphics.Dispose();
                // The previous image is disposed before it is replaced, so repeated captures do
                // not accumulate GDI+ bitmaps.
                if (pic_Box.Image != null)
                    pic_Box.Image.Dispose();
                pic_Box.Image = bitmap;
            }
        }

        private void FrmFinger1_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the camera thread and waits for it before the engine is ended and the
            // connection disposed.
            videoSourcePlayer1.SignalToStop();
            videoSourcePlayer1.WaitForStop();
            //关闭指纹（释放资源）
            axZKFPEngX1.EndEngine();
            this.isConnected = false;
            this.conn.Dispose();
        }

        private void com_Banci_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Compares against the same placeholder string that is checked before a capture is
            // accepted.
            if (com_Banci.Text != "--请选择--")
            {
                this.lab_info.Text = "你选择的是：" + this.com_Banci.Text + " 签到";
            }
            else
            {
                this.lab_info.Text = "请选择你要打开的班次......!";
            }
        }

        #region 考勤上传
        private void UploadInfo()
        {
            #region 判断宽带连接状态

            // The ping target comes from the "PingHost" app setting; a failed reply or any
            // exception, such as a missing host, shows the warning and skips the upload, while the
            // clock-in row stays saved.
            Ping p = new Ping();
            try
            {
                PingReply pr = p.Send(ConfigurationSettings.AppSettings["PingHost"]);
                if (pr.Status != IPStatus.Success)
                {
                    MessageBox.Show("网络连接失败,请检查宽带是否已连接。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            catch
            {
                MessageBox.Show("网络连接失败,请检查宽带是否已连接。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            #endregion

            #region 上传考勤数据

            // ShowDialog blocks this handler until the progress dialog closes; TitleMsg and
            // IsClose are set before it is shown.
            FrmFingerProgess2016 updatebar = new FrmFingerProgess2016();
            updatebar.TitleMsg = "正在上传打卡数据，请稍候。。。";
            updatebar.IsClose = false;
            updatebar.ShowDialog();

            #endregion
        }
        #endregion

    }
}
