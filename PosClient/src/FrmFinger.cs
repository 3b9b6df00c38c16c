/*
 * Records fingerprint clock-ins against a chosen shift. The constructor starts the fingerprint
 * engine, and Load builds the shared SqlConnection from configuration. Engine events then drive
 * the rest: OnImageReceived draws the scan, OnFeatureInfo reports its quality, and OnCapture
 * passes the captured template to Verify_finger_one_to_one. That method compares the template with
 * every stored one through match.dll, writes a WorkAttendDetail row for the first match and then
 * calls UploadInfo. The conn, cmd and reader fields are shared across these calls, so Load must
 * have run before any capture is verified.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Configuration;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using Melrorel.Pos.Data.Model;

namespace PosClient
{
    /// <summary>
    /// FrmFinger 的摘要说明。
    /// </summary>
    public class FrmFinger : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Native matcher used when the engine version is not "10". It takes the registered and the
        /// captured template as ANSI strings, and a true result counts as a match.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\match.dll", EntryPoint = "process", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern bool process(string ARegTemplate, string AVerTemplate);

        /// <summary>
        /// Matcher used when FPEngineVersion is "10". Only a return value of 1 is treated as a
        /// match; any other integer means no match.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("C:\\WINDOWS\\system32\\match.dll", EntryPoint = "process10", CharSet = System.Runtime.InteropServices.CharSet.Ansi)]
        public static extern int process10(string ARegTemplate, string AVerTemplate);

        /// <summary>
        /// Set only when InitEngine returns 0, from the engine's CreateFPCacheDB.
        /// </summary>
        int fpcHandle;
        /// <summary>
        /// True after a successful InitEngine in the constructor; FrmFinger_FormClosed sets it back
        /// to false.
        /// </summary>
        bool isConnected;
        bool one_to_one;
        private AxZKFPEngXControl.AxZKFPEngX axZKFPEngX1;
        int fingerid;//指纹编号
        int fingerindex;//手指索引
        private System.Windows.Forms.PictureBox pic_Box;//指纹PICTRUE

        /// <summary>
        /// Created in FrmFinger_Load and opened and closed around each verification; disposed when
        /// the form closes.
        /// </summary>
        SqlConnection conn;
        /// <summary>
        /// Reassigned for every query and insert, so it only holds the last command built.
        /// </summary>
        SqlCommand cmd;
        SqlDataReader reader;
        private GroupBox groupBox1;
        private GroupBox groupBox2;
        private Label txt_FingerInfo;
        private StatusBarPanel statusBarPanel5;
        private StatusBarPanel sstatusbar2;
        private StatusBarPanel sstatusbar1;
        private StatusBarPanel statusbar0;
        private StatusBar statusBar1;
        private GroupBox groupBox3;
        private ComboBox com_Banci;
        private Label lab_info;
        private TextBox txt_Reason;
        private Label label1;//说明

        public FrmFinger()
        {
            // Must run first, because the lines below configure controls that it creates.
            InitializeComponent();
            this.txt_FingerInfo.ForeColor = Color.Red;
            //初始化窗体...
            statusbar0.BorderStyle = StatusBarPanelBorderStyle.Raised;
            // Index 0 is the "--请选择--" placeholder; capture and image handlers compare against
            // that text to block clock-ins until a shift is chosen.
            com_Banci.SelectedIndex = 0;
            // Set before InitEngine, so the engine starts with sensor index 0.
            this.axZKFPEngX1.SensorIndex = 0;
            // A zero result from InitEngine counts as connected; any other code leaves isConnected
            // false and skips creating the cache handle.
            int resultcode = this.axZKFPEngX1.InitEngine();
            if (resultcode == 0)
            {
                // The cache handle is requested only after InitEngine has succeeded.
                this.fpcHandle = this.axZKFPEngX1.CreateFPCacheDB();
                this.isConnected = true;
                //打开设备!
                this.statusBar1.Panels[1].Text = "指纹仪已连接...";
                this.txt_FingerInfo.Text = "指纹仪已连接...";

            }
            else
            {
                this.isConnected = false;
                this.statusBar1.Panels[1].Text = "指纹仪未连接...";
                this.txt_FingerInfo.Text = "指纹仪未连接...";
            }


        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// The handlers index the status bar panels and the shift list by position. Reordering the
        /// panel AddRange changes what Panels[1] and Panels[2] show. Moving "--请选择--" away from the
        /// top of the combo items changes what the constructor's SelectedIndex = 0 selects.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFinger));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.pic_Box = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.txt_FingerInfo = new System.Windows.Forms.Label();
            this.statusBarPanel5 = new System.Windows.Forms.StatusBarPanel();
            this.sstatusbar2 = new System.Windows.Forms.StatusBarPanel();
            this.sstatusbar1 = new System.Windows.Forms.StatusBarPanel();
            this.statusbar0 = new System.Windows.Forms.StatusBarPanel();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txt_Reason = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lab_info = new System.Windows.Forms.Label();
            this.com_Banci = new System.Windows.Forms.ComboBox();
            this.axZKFPEngX1 = new AxZKFPEngXControl.AxZKFPEngX();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Box)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sstatusbar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sstatusbar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar0)).BeginInit();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axZKFPEngX1)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.pic_Box);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox1.Location = new System.Drawing.Point(1, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 388);
            this.groupBox1.TabIndex = 42;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "指纹图片";
            // 
            // pic_Box
            // 
            this.pic_Box.Location = new System.Drawing.Point(6, 14);
            this.pic_Box.Name = "pic_Box";
            this.pic_Box.Size = new System.Drawing.Size(226, 368);
            this.pic_Box.TabIndex = 19;
            this.pic_Box.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.txt_FingerInfo);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox2.Location = new System.Drawing.Point(240, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 226);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "打卡信息";
            // 
            // txt_FingerInfo
            // 
            this.txt_FingerInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txt_FingerInfo.Font = new System.Drawing.Font("宋体", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.txt_FingerInfo.ForeColor = System.Drawing.Color.Red;
            this.txt_FingerInfo.Location = new System.Drawing.Point(3, 17);
            this.txt_FingerInfo.Name = "txt_FingerInfo";
            this.txt_FingerInfo.Size = new System.Drawing.Size(334, 203);
            this.txt_FingerInfo.TabIndex = 55;
            // 
            // statusBarPanel5
            // 
            this.statusBarPanel5.Name = "statusBarPanel5";
            this.statusBarPanel5.Width = 200;
            // 
            // sstatusbar2
            // 
            this.sstatusbar2.Name = "sstatusbar2";
            this.sstatusbar2.Text = "指纹状态";
            this.sstatusbar2.Width = 300;
            // 
            // sstatusbar1
            // 
            this.sstatusbar1.Name = "sstatusbar1";
            this.sstatusbar1.Text = "连接状态";
            this.sstatusbar1.Width = 200;
            // 
            // statusbar0
            // 
            this.statusbar0.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusbar0.Name = "statusbar0";
            this.statusbar0.Text = "状态:";
            this.statusbar0.Width = 80;
            // 
            // statusBar1
            // 
            this.statusBar1.Font = new System.Drawing.Font("宋体", 11F);
            this.statusBar1.Location = new System.Drawing.Point(0, 395);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
            this.statusbar0,
            this.sstatusbar1,
            this.sstatusbar2,
            this.statusBarPanel5});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(579, 26);
            this.statusBar1.TabIndex = 40;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txt_Reason);
            this.groupBox3.Controls.Add(this.label1);
            this.groupBox3.Controls.Add(this.lab_info);
            this.groupBox3.Controls.Add(this.com_Banci);
            this.groupBox3.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox3.Location = new System.Drawing.Point(242, 2);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(335, 160);
            this.groupBox3.TabIndex = 44;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "班次选择：";
            // 
            // txt_Reason
            // 
            this.txt_Reason.Location = new System.Drawing.Point(65, 101);
            this.txt_Reason.Multiline = true;
            this.txt_Reason.Name = "txt_Reason";
            this.txt_Reason.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txt_Reason.Size = new System.Drawing.Size(264, 53);
            this.txt_Reason.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 101);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "迟到原因:";
            // 
            // lab_info
            // 
            this.lab_info.AutoSize = true;
            this.lab_info.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lab_info.ForeColor = System.Drawing.Color.Red;
            this.lab_info.Location = new System.Drawing.Point(6, 60);
            this.lab_info.Name = "lab_info";
            this.lab_info.Size = new System.Drawing.Size(62, 16);
            this.lab_info.TabIndex = 1;
            this.lab_info.Text = "label1";
            // 
            // com_Banci
            // 
            this.com_Banci.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.com_Banci.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.com_Banci.FormattingEnabled = true;
            this.com_Banci.Items.AddRange(new object[] {
            "--请选择--",
            "早班开始",
            "早班结束",
            "中班开始",
            "中班结束",
            "晚班开始",
            "晚班结束",
            "全班开始",
            "全班结束",
            "串班开始",
            "串班结束",
            "主管巡店开始",
            "主管巡店结束",
            "离岗开始",
            "离岗结束",
            "加班开始",
            "加班结束"});
            this.com_Banci.Location = new System.Drawing.Point(6, 20);
            this.com_Banci.Name = "com_Banci";
            this.com_Banci.Size = new System.Drawing.Size(306, 24);
            this.com_Banci.TabIndex = 0;
            this.com_Banci.SelectedIndexChanged += new System.EventHandler(this.com_Banci_SelectedIndexChanged);
            // 
            // axZKFPEngX1
            // 
            this.axZKFPEngX1.Enabled = true;
            this.axZKFPEngX1.Location = new System.Drawing.Point(197, 227);
            this.axZKFPEngX1.Name = "axZKFPEngX1";
            this.axZKFPEngX1.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axZKFPEngX1.OcxState")));
            this.axZKFPEngX1.Size = new System.Drawing.Size(24, 24);
            this.axZKFPEngX1.TabIndex = 0;
            this.axZKFPEngX1.OnCapture += new AxZKFPEngXControl.IZKFPEngXEvents_OnCaptureEventHandler(this.axZKFPEngX1_OnCapture);
            this.axZKFPEngX1.OnImageReceived += new AxZKFPEngXControl.IZKFPEngXEvents_OnImageReceivedEventHandler(this.axZKFPEngX1_OnImageReceived);
            this.axZKFPEngX1.OnFeatureInfo += new AxZKFPEngXControl.IZKFPEngXEvents_OnFeatureInfoEventHandler(this.axZKFPEngX1_OnFeatureInfo);
            this.axZKFPEngX1.OnEnroll += new AxZKFPEngXControl.IZKFPEngXEvents_OnEnrollEventHandler(this.axZKFPEngX1_OnEnroll);
            // 
            // FrmFinger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(579, 421);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.statusBar1);
            this.Controls.Add(this.axZKFPEngX1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmFinger";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "指纹考勤";
            this.Load += new System.EventHandler(this.FrmFinger_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmFinger_FormClosed);
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Box)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sstatusbar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sstatusbar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusbar0)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axZKFPEngX1)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private void axZKFPEngX1_OnFeatureInfo(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnFeatureInfoEvent e)
        {
            string quality = "指纹质量";
            // Quality 0 counts as acceptable, 1 as too few feature points, and any other value as
            // failed; only the failing cases overwrite the clock-in panel.
            if (e.aQuality == 0)
            {
                quality += "合格";
            }
            else
            {
                if (e.aQuality == 1)
                {
                    quality += "特征点不够";
                }
                else
                {
                    quality += "不合格";
                }
                // Replaces any earlier clock-in confirmation, so a poor scan hides the previous
                // person's result.
                this.txt_FingerInfo.Text = "\r\n" + quality + "考勤签到失败...";
            }
            // Index 2 is sstatusbar2, the fingerprint-status panel, which shows the quality for
            // every reading. For example, quality 1 shows "指纹质量特征点不够".
            this.statusBar1.Panels[2].Text = quality;
        }
        private void axZKFPEngX1_OnCapture(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnCaptureEvent e)
        {
            // The template is read from the engine as a string right after capture. The same
            // string is compared with every stored row.
            this.Verify_finger_one_to_one(this.axZKFPEngX1.GetTemplateAsString());
        }

        /// <summary>
        /// Loads every registered template and compares each with the captured one in turn, so the
        /// first row that matches decides who is clocked in.
        /// </summary>
        private void Verify_finger_one_to_one(String capturedTemplate)
        {
            // Nothing is matched or written until a shift other than the placeholder has been
            // chosen.
            if (com_Banci.Text.Trim()=="--请选择--")
            {
                MessageBox.Show("请选择打卡班次！", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                string storedTemplate = "";

                // Both branches build the same query, so the engine version only decides which
                // matcher runs in the loop below.
                if (this.axZKFPEngX1.FPEngineVersion == "10")
                    cmd = new SqlCommand("select FingerTemp,ID,CnName from WorkAttendInfo ", conn);
                else
                    cmd = new SqlCommand("select FingerTemp,ID,CnName from WorkAttendInfo ", conn);

                // The shared connection is closed and reopened so each capture starts from a fresh
                // open state.
                if (conn.State == System.Data.ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();

                try
                {
                    // If the query fails, the exception text is shown, the connection is closed,
                    // and no matching happens for this capture.
                    reader = cmd.ExecuteReader();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.ToString());
                    conn.Close();
                    return;
                }

                // Rows with a null template are skipped, so staff without an enrolled finger never
                // match.
                while (reader.Read())
                {
                    if (!(reader[0] is System.DBNull))
                    {
                        // The cast expects FingerTemp to hold text, in the same string form that
                        // GetTemplateAsString returns.
                        storedTemplate = (String)reader[0];
                        // Engine version 10 matches with process10 (1 = match), older versions
                        // with process; either match records the clock-in below.
                        if (this.axZKFPEngX1.FPEngineVersion == "10" ? process10(storedTemplate, capturedTemplate) == 1 : process(storedTemplate, capturedTemplate))
                        {
                            // Column order follows the select list: 0 is FingerTemp, 1 is ID,
                            // 2 is CnName.
                            int user_ID = int.Parse(reader[1].ToString());
                            // Column 2 (CnName) is used both for the messages and for the CnName
                            // value of the insert.
                            string UserName = reader[2].ToString();
                            // Panel 2 switches from the quality text to the signed-in name.
                            this.statusBar1.Panels[2].Text = "" + "已签到...谢谢！姓名：" + UserName.ToString();
                            // A non-empty lateness reason only changes the confirmation text;
                            // it is saved either way, as an empty string when blank.
                            if (this.txt_Reason.Text.Trim().Length < 1)
                            {
                                this.txt_FingerInfo.Text = "\r\n" + DateTime.Now + "已签到...谢谢！姓名：" + UserName.ToString();
                            }
                            else
                            {
                                this.txt_FingerInfo.Text = "\r\n" + DateTime.Now + "已签到...谢谢！姓名：" + UserName.ToString()+"\r\n 迟到打卡原因已经保存了!";
                            }
                            // The row links the matched WorkAttendInfo ID to the shift text, for
                            // example "早班开始", and the trimmed reason.
                            cmd = new SqlCommand("insert into WorkAttendDetail(WAI_ID,CnName,Class,Reason) values(@WAI_ID,@CnName,@Class,@Reason)", conn);
                            cmd.Parameters.Add("@WAI_ID", System.Data.SqlDbType.Int).Value = user_ID.ToString();
                            cmd.Parameters.Add("@CnName", System.Data.SqlDbType.NVarChar).Value = UserName.ToString();
                            cmd.Parameters.Add("@Class", System.Data.SqlDbType.NVarChar).Value = com_Banci.Text.Trim();
                            cmd.Parameters.Add("@Reason", System.Data.SqlDbType.NVarChar).Value = txt_Reason.Text.Trim();
                            // Reopening the connection here ends the still-open reader, which
                            // would otherwise block running a second command on the same
                            // connection.
                            if (conn.State == System.Data.ConnectionState.Open)
                                conn.Close();
                            conn.Open();
                            // No exception from this insert is caught in this method. If it fails,
                            // the reason field is not cleared and UploadInfo does not run.
                            cmd.ExecuteNonQuery();
                            conn.Close();
                            // The reason is cleared after the insert so it is not carried over
                            // to the next person's clock-in.
                            txt_Reason.Text = "";
                            // Called only after a row has been written, once per successful
                            // clock-in.
                            this.UploadInfo();

                            // The method stops at the first match, so a later row holding the same
                            // template is never checked. The connection was already closed above,
                            // which ends the reader.
                            return;
                        }
                    }
                }
                // Reached only when no row matched; at that point the reader is exhausted, so this
                // message appears for any unmatched finger, even when templates are registered.
                if (!reader.Read())
                {
                    this.txt_FingerInfo.Text = "数据库没有登记指纹，请先登记......";
                }

                // Closing the connection also ends the reader left open by the scan loop.
                conn.Close();
            }
        }


        private void axZKFPEngX1_OnEnroll(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnEnrollEvent e)
        {
            String str = this.axZKFPEngX1.GetTemplateAsString();

            byte[] tem = (byte[])e.aTemplate;
        }

        private void FrmFinger_Load(object sender, EventArgs e)
        {
            // The connection string comes from the "ConnectionString" app setting. The connection
            // is only built here and is opened later, on each verification.
            String strcon = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
            conn = new SqlConnection(strcon);

        }

        private void axZKFPEngX1_OnImageReceived(object sender, AxZKFPEngXControl.IZKFPEngXEvents_OnImageReceivedEvent e)
        {
            // The captured image is only drawn once a shift has been chosen.
            if (com_Banci.Text.Trim()!="--请选择--")
            {
                Graphics g = pic_Box.CreateGraphics();
                g.Dispose();
                // The bitmap has the picture box size (226 by 368 in the designer), so the engine
                // fills the whole visible area.
                Bitmap bitmap = new Bitmap(pic_Box.Width, pic_Box.Height);
                g = Graphics.FromImage(bitmap);

                // The engine draws into the bitmap through a device context, so the picture box
                // shows a copy rather than a live surface.
                int dc = g.GetHdc().ToInt32();
                // The engine draws the scan from the origin over the whole bitmap while the device
                // context is held; ReleaseHdc must follow before the bitmap is used.
                axZKFPEngX1.PrintImageAt(dc, 0, 0, bitmap.Width, bitmap.Height);
                g.ReleaseHdc();
                g.Dispose();
                // The previous scan's bitmap is disposed before the new one takes its place, so
                // only one image per capture stays alive.
                if (this.pic_Box.Image != null)
                    this.pic_Box.Image.Dispose();
                this.pic_Box.Image = bitmap;
            }
        }

        private void FrmFinger_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Shuts down the fingerprint engine when the window closes, so the next FrmFinger
            // instance has to initialise it again.
            axZKFPEngX1.EndEngine();
            isConnected = false;
            // After this the shared connection cannot be reopened by this form instance.
            conn.Dispose();
        }

        private void com_Banci_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This compares the untrimmed Text, while the capture and image handlers trim it
            // first; both treat the placeholder item the same.
            if (com_Banci.Text!="--请选择--")
            {
                lab_info.Text = "你选择的是：" + com_Banci.Text + " 签到";
            }
            else
            {
                lab_info.Text = "请选择你要打开的班次......!";
            }
        }
        /// <summary>
        /// Runs only after a successful insert: a failed ping or an exception shows a network
        /// warning and skips the upload dialog. The clock-in row has already been written locally
        /// at that point.
        /// </summary>
        private void UploadInfo()
        {
            Ping p = new Ping();
            try
            {
                // The host name comes from the "PingHost" app setting. Any exception from Send
                // lands in the catch below and shows the same network message.
                PingReply reply = p.Send(ConfigurationSettings.AppSettings["PingHost"]);
                if (reply.Status != IPStatus.Success)
                {
                    MessageBox.Show("网络连接失败,请检查宽带是否已连接。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    return;
                }

            }
            catch
            {
                MessageBox.Show("网络连接失败,请检查宽带是否已连接。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The progress window gets its title and IsClose flag before it is shown.
            FrmFingerProgess pw = new FrmFingerProgess();
            pw.TitleMsg = "正在上传打卡数据，请稍候。。。";
            pw.IsClose = false;
            // The progress window is modal, so the form accepts no new captures until it closes.
            pw.ShowDialog();
           
        }
    }
}
