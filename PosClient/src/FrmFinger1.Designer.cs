using System.Windows.Forms;
using AxZKFPEngXControl;

namespace PosClient
{
    partial class FrmFinger1
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmFinger1));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tscbxCameras = new System.Windows.Forms.ComboBox();
            this.videoSourcePlayer1 = new AForge.Controls.VideoSourcePlayer();
            this.pic_Box = new System.Windows.Forms.PictureBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.videoSourcePlayer = new AForge.Controls.VideoSourcePlayer();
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
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tscbxCameras);
            this.groupBox1.Controls.Add(this.videoSourcePlayer1);
            this.groupBox1.Controls.Add(this.pic_Box);
            this.groupBox1.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox1.Location = new System.Drawing.Point(0, 1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(238, 393);
            this.groupBox1.TabIndex = 42;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "指纹图片";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 184);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 12);
            this.label2.TabIndex = 46;
            this.label2.Text = "视频输入设备：";
            // 
            // tscbxCameras
            // 
            this.tscbxCameras.FormattingEnabled = true;
            this.tscbxCameras.Location = new System.Drawing.Point(106, 180);
            this.tscbxCameras.Name = "tscbxCameras";
            this.tscbxCameras.Size = new System.Drawing.Size(121, 20);
            this.tscbxCameras.TabIndex = 45;
            // 
            // videoSourcePlayer1
            // 
            this.videoSourcePlayer1.Location = new System.Drawing.Point(12, 205);
            this.videoSourcePlayer1.Name = "videoSourcePlayer1";
            this.videoSourcePlayer1.Size = new System.Drawing.Size(215, 182);
            this.videoSourcePlayer1.TabIndex = 100;
            this.videoSourcePlayer1.Text = "videoSourcePlayer1";
            this.videoSourcePlayer1.VideoSource = null;
            // 
            // pic_Box
            // 
            this.pic_Box.Location = new System.Drawing.Point(62, 11);
            this.pic_Box.Name = "pic_Box";
            this.pic_Box.Size = new System.Drawing.Size(112, 162);
            this.pic_Box.TabIndex = 19;
            this.pic_Box.TabStop = false;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.videoSourcePlayer);
            this.groupBox2.Controls.Add(this.txt_FingerInfo);
            this.groupBox2.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.groupBox2.Location = new System.Drawing.Point(240, 168);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(337, 226);
            this.groupBox2.TabIndex = 43;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "打卡信息";
            // 
            // videoSourcePlayer
            // 
            this.videoSourcePlayer.Location = new System.Drawing.Point(-233, 27);
            this.videoSourcePlayer.Name = "videoSourcePlayer";
            this.videoSourcePlayer.Size = new System.Drawing.Size(214, 188);
            this.videoSourcePlayer.TabIndex = 20;
            this.videoSourcePlayer.Text = "videoSourcePlayer";
            this.videoSourcePlayer.VideoSource = null;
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
            // FrmFinger1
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
            this.Name = "FrmFinger1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "指纹考勤";
            this.Load += new System.EventHandler(this.FrmFinger_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmFinger1_FormClosed);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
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

        private AxZKFPEngX axZKFPEngX1;
        private System.Windows.Forms.PictureBox pic_Box;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label txt_FingerInfo;
        private System.Windows.Forms.StatusBarPanel statusBarPanel5;
        private System.Windows.Forms.StatusBarPanel sstatusbar2;
        private System.Windows.Forms.StatusBarPanel sstatusbar1;
        private System.Windows.Forms.StatusBarPanel statusbar0;
        private System.Windows.Forms.StatusBar statusBar1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox com_Banci;
        private Label lab_info;
        private TextBox txt_Reason;
        private Label label1;
        private AForge.Controls.VideoSourcePlayer videoSourcePlayer;
        private AForge.Controls.VideoSourcePlayer videoSourcePlayer1;
        private Label label2;
        private ComboBox tscbxCameras;
    }
}
