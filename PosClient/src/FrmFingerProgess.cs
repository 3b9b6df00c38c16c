/*
 * Shows a small dialog that uploads pending attendance punch details in the background and then
 * closes itself. Once the form is shown, a BackgroundWorker runs UploadAttendData, which takes
 * data from the overridable GetAttendData and passes its first table to UploadData.Uploadtimecard.
 * The completion handler sets IsClose and then either closes at once on success or shows the error
 * in red and closes after a 3-second timer. Until IsClose is true, the closing handler blocks
 * closes whose reason is UserClosing.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace PosClient
{
    /// <summary>
    /// 考勤上传进度窗口。FrmFinger 打卡成功后以模态打开（TitleMsg、IsClose 由调用者设置）：
    /// 把未上传的打卡明细（存储过程 WorkAttendInfo_UploadDetailData）上传总部，
    /// 记下总部返回的最后记录号（SysLog 类型 timecard），然后自行关闭。
    /// </summary>
    public class FrmFingerProgess : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lab_Title;
        private ProgressBar progressBar1;
        private BackgroundWorker bgw_Upload;
        private Timer tim_Close;

        public FrmFingerProgess()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 窗口上显示的提示文字
        /// </summary>
        public string TitleMsg
        {
            get { return lab_Title.Text; }
            set { lab_Title.Text = value; }
        }

        /// <summary>
        /// 是否可以关闭：为 false 时（上传中）用户不能关闭窗口，上传结束后置为 true 并关闭。
        /// </summary>
        public bool IsClose { get; set; }

        /// <summary>未上传的打卡明细</summary>
        protected virtual DataSet GetAttendData()
        {
            // Subclasses override this to read details from another source, and the rest of the
            // upload path stays the same.
            return AttendClass.GetAttendDetailData();
        }

        /// <summary>
        /// 上传未上传的打卡明细（UploadData.Uploadtimecard 记下总部返回的最后记录号）；没有新的打卡数据时不上传。
        /// 出错时抛出异常（窗口里由调用者处理）。
        /// </summary>
        public void UploadAttendData()
        {
            DataSet ds = GetAttendData();
            // With no table, or an empty first table, nothing is sent and the completion handler
            // still reports success.
            if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
            {
                return;
            }
            // Only the first table is sent, under this fixed name whatever name the query gave it.
            ds.Tables[0].TableName = "WorkAttendDetail";
            UploadData.Uploadtimecard(ds);
        }

        #region Windows 窗体设计器生成的代码

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lab_Title = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.bgw_Upload = new System.ComponentModel.BackgroundWorker();
            this.tim_Close = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lab_Title
            // 
            this.lab_Title.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lab_Title.ForeColor = System.Drawing.SystemColors.HotTrack;
            this.lab_Title.Location = new System.Drawing.Point(12, 9);
            this.lab_Title.Name = "lab_Title";
            this.lab_Title.Size = new System.Drawing.Size(356, 40);
            this.lab_Title.TabIndex = 0;
            this.lab_Title.Text = "正在上传打卡数据，请稍候。。。";
            this.lab_Title.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(12, 55);
            this.progressBar1.MarqueeAnimationSpeed = 50;
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(356, 20);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.TabIndex = 1;
            // 
            // bgw_Upload
            // 
            this.bgw_Upload.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bgw_Upload_DoWork);
            this.bgw_Upload.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.bgw_Upload_RunWorkerCompleted);
            // 
            // tim_Close
            // 
            this.tim_Close.Interval = 3000;
            this.tim_Close.Tick += new System.EventHandler(this.tim_Close_Tick);
            // 
            // FrmFingerProgess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 88);
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lab_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmFingerProgess";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "考勤数据上传";
            this.Shown += new System.EventHandler(this.FrmFingerProgess_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmFingerProgess_FormClosing);
            this.ResumeLayout(false);

        }
        #endregion

        private void FrmFingerProgess_Shown(object sender, EventArgs e)
        {
            // 窗口显示出来之后才开始上传，上传在后台线程进行，窗口不会失去响应
            bgw_Upload.RunWorkerAsync();
        }

        private void bgw_Upload_DoWork(object sender, DoWorkEventArgs e)
        {
            // This runs on the worker thread, so it must not touch controls. Any exception it
            // throws reaches the completion handler as e.Error.
            UploadAttendData();
        }

        private void bgw_Upload_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A marquee bar ignores Value, so the style is switched before Value is set below.
            progressBar1.Style = ProgressBarStyle.Blocks;
            // This is set before either Close() path so the closing handler, which only lets
            // UserClosing through once IsClose is true, does not cancel it.
            IsClose = true;
            if (e.Error != null)
            {
                // 上传失败（总部或本地数据库连不上等）：打卡已存在本地，下次打卡时再传。
                // 失败信息显示在窗口上，稍后自动关闭。
                progressBar1.Value = 0;
                lab_Title.ForeColor = Color.Red;
                TitleMsg = "打卡数据上传失败：" + e.Error.Message;
                tim_Close.Start();
                return;
            }
            progressBar1.Value = progressBar1.Maximum;
            TitleMsg = "打卡数据上传完成。";
            Close();
        }

        private void tim_Close_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it cannot tick again while the form is closing.
            tim_Close.Stop();
            Close();
        }

        private void FrmFingerProgess_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 上传中不能由用户关闭
            if (!IsClose && e.CloseReason == CloseReason.UserClosing)
            {
                // Other close reasons, such as Windows shutting down, are not blocked.
                e.Cancel = true;
            }
        }
    }
}
