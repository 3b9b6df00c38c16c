/*
 * Downloads store data from the service and writes it into the local database, showing progress
 * and the data on one screen. Load queues StartDownload on the form's own thread. Start runs a
 * warm-up, lets DownDataInfo fill the DataSet fields, then writes coupons, prices, messages, the
 * per-table sets and the stock adjustment orders, reporting each step to
 * frmInit_onDownLoadProgress, which moves the bar and rebinds the grid. The same user-name check
 * chooses between the full set ds and the difference set dsInfo in several methods, so all of them
 * must agree. Later, the update button, Enter and skip move the shared classType through the shown
 * tables, and action picks the DataSet and writer group.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Chill.Framework.Common;
using Chill.Framework.DataGrid;
using Chill.Framework.Web;
using Melrorel.Pos.Data.Model;

namespace PosClient
{
    /// <summary>
    /// Data update screen. Downloading and writing to the local database run on the form's own
    /// thread, started from frmInit_Load. Progress reaches the UI through the onDownLoadProgress event, which
    /// is handled in frmInit_onDownLoadProgress.
    /// </summary>
    public class frmInit : Form
    {
        /// <summary>
        /// Wraps the private downLoadProgressHandler field. Start calls that field directly,
        /// checking it for null each time, and does not raise the event through this accessor.
        /// </summary>
        public event dDownloadProgress onDownLoadProgress
        {
            // Add and remove lock on this instance, so a handler can be attached from the worker
            // thread while the UI thread is also touching the event.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { downLoadProgressHandler += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { downLoadProgressHandler -= value; }
        }

        /// <summary>
        /// total becomes the progress bar's Maximum and current becomes its Value, so current must
        /// stay between 0 and total. Both are cast to int by the handler.
        /// </summary>
        public delegate void dDownloadProgress(long total, long current, string sContent);

        /// <summary>
        /// Index of the table shown or written next. Start, the Enter/update button and the skip
        /// button all advance it, so they share one position.
        /// </summary>
        private int classType;
        /// <summary>
        /// Selects which update path BtnUpdateClick and btnJump_Click follow: "" is the full
        /// initial set in ds, "diff" is dsInfo, "order" is dsStock and "msg" is messages.
        /// </summary>
        private string action;
        /// <summary>
        /// Set once stock adjustment orders start being written. From then on every progress report
        /// also rebinds the grid to dsInSt.
        /// </summary>
        private bool isInst;
        /// <summary>
        /// Null until StartDownload subscribes. Every report in Start is guarded, so running Start
        /// with no subscriber writes the data without any progress display.
        /// </summary>
        private dDownloadProgress downLoadProgressHandler;
        /// <summary>
        /// Holds the last answer from the update confirmation box.
        /// </summary>
        private DialogResult result = DialogResult.No;
        /// <summary>
        /// Filled by DownDataInfo only for the initial-load user and null for everyone else. Any
        /// code that reads it must sit behind the same user check, or behind action "", which
        /// InitForm derives from that check.
        /// </summary>
        private DataSet ds;
        /// <summary>
        /// Incoming stock orders. After a successful run StartDownload reads its Tables[0] to
        /// decide whether to offer the order screen, and the order buttons pass it to FrmOrder.
        /// </summary>
        private DataSet dsStock;
        /// <summary>
        /// Difference set used by every user except the initial-load one. Table positions must
        /// follow the order that Start's else branch and UpdateDiffInformation switch on.
        /// </summary>
        private DataSet dsInfo;
        /// <summary>
        /// Start reads Tables[0], [1] and [2] of this set without checking the count, so the
        /// download must return all three tables.
        /// </summary>
        private DataSet dsInSt;
        /// <summary>
        /// Start writes only the first table, and only when at least one table exists.
        /// </summary>
        private DataSet dsMsg;
        /// <summary>
        /// UpdatePriceInfo reads only the last table of this set.
        /// </summary>
        private DataSet dsPrice;
        /// <summary>
        /// Headers come in table 0 and details in table 1. UpdateCoupon skips the whole set when
        /// fewer than two tables arrive.
        /// </summary>
        private DataSet dsCoupon;
        private DataSet dsDiscount;
        /// <summary>
        /// AddSchedu checks only Tables.Count, so this field must hold a DataSet before that call.
        /// </summary>
        private DataSet dsShifts;
        /// <summary>
        /// Read by AddOverTime, which has the same precondition as dsShifts.
        /// </summary>
        private DataSet dsOverTime;
        private DataSet m_DsSource;
        /// <summary>
        /// Start returns this field. Its value is DownDataInfo's result unless the stock adjustment
        /// catch lowers it.
        /// </summary>
        private bool status;
        /// <summary>
        /// Result of Stock.UpdatePrice. 1 means some goods have a new price. 9 means the price
        /// download brought no tables.
        /// </summary>
        private int priceUpdateResult;
        /// <summary>
        /// Text sent with each progress report. Start overwrites it for each step, and
        /// UpdatePriceInfo appends to it, so the price notice is carried on the next report.
        /// </summary>
        private string m_sContent = string.Empty;
        
        /// <summary>
        /// InitializeComponent must run before InitForm, because InitForm sets properties on
        /// btnUpdate and btnInit.
        /// </summary>
        public frmInit()
        {
            InitializeComponent();
            InitForm();
            // Turns off the cross-thread check for every control in the process. Start and
            // StartDownload set label text and progress values directly, as they did from a worker
            // thread.
            Control.CheckForIllegalCrossThreadCalls = false;
        }

        /// <summary>
        /// This overload does not switch off the cross-thread check. Starting the download from a
        /// form built this way depends on the check already being off in the process.
        /// </summary>
        public frmInit(DataSet ds)
        {
            InitializeComponent();
            InitForm();
            DsSource = ds;
        }

        /// <summary>
        /// Plain get/set over m_DsSource, with no checks, so null is accepted.
        /// </summary>
        public DataSet DsSource
        {
            get { return m_DsSource; }
            set { m_DsSource = value; }
        }

        /// <summary>
        /// Runs from StartDownload. It downloads everything, then writes coupons, prices, the
        /// table sets and stock adjustments into the local database, in that order. It returns the
        /// download status, which a failure while writing the stock adjustments also turns false;
        /// any other failure while writing throws.
        /// </summary>
        public bool Start()
        {
            bool ok = true;

            if (ok)
            {
                // Every one of the 30 warm-up reports below carries this text.
                m_sContent = "开始准备下载数据...";
                // 30 steps at 50 ms fill a progress bar with a maximum of 100 up to 29 over about
                // 1.5 seconds before any network call is made.
                for (int i = 0; i < 30; i++)
                {
                    // Start runs on the form's thread, so this call runs the handler
                    // synchronously. The bar and grid are updated before Sleep starts.
                    if (downLoadProgressHandler != null)
                        downLoadProgressHandler(100, i, m_sContent);

                    // Sleep blocks the form's thread, so the window repaints only through the
                    // Refresh that the handler calls.
                    System.Threading.Thread.Sleep(50);
                }
                // DownDataInfo either returns true or rethrows, so in practice status is false
                // only while it still holds its default.
                status = DownDataInfo();
                // When status is false, none of the writes run and Start goes straight to
                // returning false.
                if (status)
                {
                    // Stops the timers so a tick cannot re-enable the update button while the
                    // worker is writing.
                    timerUpdData.Enabled = false;
                    timerDown.Enabled = false;
                    m_sContent = "数据下载完成。";
                    // Only the last of these assignments is ever reported; the completion text is
                    // overwritten straight away.
                    m_sContent = "正在更新代金券。";
                    // Coupons and prices are written before the table loop. Their texts go out
                    // only through the single report that follows.
                    UpdateCoupon();
                    // UpdatePriceInfo may append a new-price notice to this text, so this
                    // assignment must come before that call and not after it.
                    m_sContent = "正在检查价格信息";
                    UpdatePriceInfo();
                    // Head office's messages newer than MessageLastNo, through UpdateMsg's writer.
                    if (dsMsg.Tables.Count > 0)
                        new Melrorel.Pos.Data.Model.Message().Add(string.Empty, dsMsg.Tables[0]);
                    // Reporting total 0 and current 0 resets the bar before the per-table loop
                    // sets a new maximum.
                    if (downLoadProgressHandler != null)
                        downLoadProgressHandler(0, 0, m_sContent);
                    // The one-second pause keeps the reset bar visible before the table loop
                    // starts.
                    System.Threading.Thread.Sleep(1000);
                    // Assigned directly, which works because Start runs on the form's own thread.
                    label2.Text = "正在更新数据，请稍候。。。";
                    // The initial-load user downloads into ds with the InitPosClient set; everyone
                    // else gets dsInfo. This check must match the same branch in DownDataInfo and
                    // in the progress handler, or a null DataSet is read.
                    if (CommonHelper.UserName.ToLower() == "admin123")
                    {
                        // In this loop the position in ds decides which writer gets the table.
                        // Case 0 must stay goods, 1 shops, 2 staff and so on, in the order the
                        // server returns them.
                        for (int i = 0; i < ds.Tables.Count; i++)
                        {
                            DataTable dtTemp = ds.Tables[i];
                            // A table past index 7 keeps the previous text. It is reported but not
                            // written, because the second switch has no case for it.
                            switch (i)
                            {
                                case 0:
                                    m_sContent = "正在更新货物信息...";
                                    break;
                                case 1:
                                    m_sContent = "正在更新店铺信息...";
                                    break;
                                case 2:
                                    m_sContent = "正在更新员工信息...";
                                    break;
                                case 3:
                                    m_sContent = "正在更新汇率信息...";
                                    break;
                                case 4:
                                    m_sContent = "正在更新VIP信息...";
                                    break;
                                case 5:
                                    m_sContent = "正在更新VIP积分...";
                                    break;
                                case 6:
                                    m_sContent = "正在更新积分规则...";
                                    break;
                                case 7:
                                    m_sContent = "正在更新消息发送权限...";
                                    break;
                            }
                            // classType is set before the report so the progress handler shows the
                            // table that follows the one being written.
                            classType = i + 1;
                            // Total is the table count and current is i. With 8 tables the bar
                            // reads 0/8 while goods are written and 7/8 while permits are written,
                            // so it never reaches full inside the loop.
                            if (downLoadProgressHandler != null)
                                downLoadProgressHandler(ds.Tables.Count, i, m_sContent);
                            System.Threading.Thread.Sleep(50);
                            switch (i)
                            {
                                case 0:

                                    new Cargo().Add(dtTemp, lblMsg);
                                    break;
                                case 1:
                                    new Shop().Add(dtTemp, lblMsg);
                                    break;
                                case 2:
                                    new Employee().Add(dtTemp, lblMsg);
                                    break;
                                case 3:
                                    new ExchargeRate().Add(dtTemp, lblMsg);
                                    break;
                                case 4:
                                    new vipInfo().Add(dtTemp, lblMsg);
                                    break;
                                // VIP info in table 4 is written before VIP points in table 5,
                                // within the same loop.
                                case 5:
                                    new vipInfo().UpdatePoints(dtTemp, lblMsg);
                                    break;
                                case 6:
                                    new PointsRule().Add(dtTemp, lblMsg);
                                    break;
                                case 7:
                                    new MessagePermit().Add(dtTemp, lblMsg);
                                    break;
                            }
                        }
                        // Set only after the loop. If a writer throws, the exception leaves Start
                        // without a handler here, this text never appears, and StartDownload's
                        // catch shows the failure.
                        lblContent.Text = "基本数据更新完成";
                    }
                    else
                    {
                        // Non-initial path. dsInfo is expected in this order: staff, rates, VIP
                        // info, VIP points, points rule, message permit, discount, shifts,
                        // overtime, shop minimum discount. Any extra tables get a progress report
                        // but are not written.
                        for (int i = 0; i < dsInfo.Tables.Count; i++)
                        {
                            DataTable dtTemp = dsInfo.Tables[i];
                            switch (i)
                            {
                                case 0:
                                    m_sContent = "正在更新员工信息...";
                                    break;
                                case 1:
                                    m_sContent = "正在更新汇率信息...";
                                    break;
                                case 2:
                                    m_sContent = "正在更新VIP信息...";
                                    break;
                                case 3:
                                    m_sContent = "正在更新VIP积分...";
                                    break;
                                case 4:
                                    m_sContent = "正在更新积分规则...";
                                    break;
                                case 5:
                                    m_sContent = "正在更新消息发送权限...";
                                    break;
                                case 6:
                                    m_sContent = "正在更新货品折扣信息...";
                                    break;
                                case 7:
                                    m_sContent = "正在更新考勤排班信息...";
                                    break;
                                case 8:
                                    m_sContent = "正在更新考勤加班信息...";
                                    break;
                                case 9:
                                    m_sContent = "正在更门店最低折扣信息...";
                                    break;
                            }
                            classType = i + 1;
                            // With the ten listed tables the bar goes from 0/10 to 9/10 and does
                            // not read full during the loop.
                            if (downLoadProgressHandler != null)
                                downLoadProgressHandler(dsInfo.Tables.Count, i, m_sContent);
                            System.Threading.Thread.Sleep(50);
                            switch (i)
                            {
                                case 0:
                                    new Employee().Add(dtTemp, lblMsg);
                                    break;
                                case 1:
                                    new ExchargeRate().Add(dtTemp, lblMsg);
                                    break;
                                case 2:
                                    new vipInfo().Add(dtTemp, lblMsg);
                                    break;
                                case 3:
                                    new vipInfo().UpdatePoints(dtTemp, lblMsg);
                                    break;
                                case 4:
                                    new PointsRule().Add(dtTemp, lblMsg);
                                    break;
                                case 5:
                                    new MessagePermit().Add(dtTemp, lblMsg);
                                    break;
                                case 6:
                                    // The discount, shift, overtime and shop discount writers take
                                    // only the table, with no label, unlike the first six.
                                    new Discounter().AddDiscount(dtTemp);
                                    break;
                                case 7:
                                    new Attendtime().Add_AttendTimeData(dtTemp);
                                    break;
                                case 8:
                                    new Overtime().Add_OverTimeData(dtTemp);
                                    break;
                                case 9:
                                    // This replaces the case 9 text set before the report, so the
                                    // reset report ahead of the stock adjustments carries this
                                    // second wording.
                                    m_sContent = "正在更新门店最低折扣信息";
                                    new DiscountControl().AddShopDiscount(dtTemp);
                                    break;
                            }
                        }
                        lblContent.Text = "数据更新完成";
                    }
                    // dsInSt is expected to hold three tables: 0 is the order headers, 1 the
                    // details keyed by pl_id, and 2 the goods they reference.
                    if (dsInSt.Tables[0].Rows.Count > 0)
                    {
                        // The bar is emptied before the adjustment loop sets its own maximum from
                        // the header count.
                        if (downLoadProgressHandler != null)
                            downLoadProgressHandler(0, 0, m_sContent);
                        System.Threading.Thread.Sleep(1000);
                        // One Order and one OrderDetail instance are reused for every header row.
                        Order orderM = new Order();
                        OrderDetail orderDetail = new OrderDetail();
                        // Goods are written before the orders so the detail rows can point at
                        // goods already present locally.
                        new Cargo().Add(dsInSt.Tables[2], lblMsg);
                        // i counts the headers written. It is pre-incremented in the report, so
                        // with three headers the bar reads 1/3, 2/3 and then 3/3, and it ends
                        // full.
                        int i = 0;
                        // The flag is never cleared after the loop, so any later progress report
                        // on this form keeps binding the grid to dsInSt first.
                        isInst = true;
                        m_sContent = "正在更新库存调整单...";
                        try
                        {
                            // Each header is written, then its details. An exception stops the
                            // remaining headers, but the ones already written stay, the message is
                            // shown in lblContent and Start returns false.
                            foreach (DataRow dr in dsInSt.Tables[0].Rows)
                            {
                                orderM.AddProfit(dr, CommonHelper.UserName);

                                // Details are selected from Tables[1] by the header's pl_id,
                                // converted to a string.
                                orderDetail.AddProfitDetail(dr["pl_id"].ToString(), dsInSt.Tables[1], lblMsg);
                                if (downLoadProgressHandler != null)
                                    downLoadProgressHandler(dsInSt.Tables[0].Rows.Count, ++i, m_sContent);
                                System.Threading.Thread.Sleep(50);
                            }
                            lblContent.Text = "库存调整单更新完成。";
                        }
                        catch (Exception e)
                        {
                            status = false;
                            lblContent.Text = e.Message;
                        }
                    }
                }
            }
            // The field is returned rather than a local, so a successful download whose writes did
            // not throw gives true.
            return status;
        }

        /// <summary>
        /// Fetches every data set in sequence and moves the bar by fixed steps of 10–20. Each call
        /// uses the last number the store already holds, so only newer data comes back. An error is
        /// shown in a box and then rethrown to StartDownload.
        /// </summary>
        private bool DownDataInfo()
        {
            // The end time is appended to this same title after the downloads, so the window shows
            // both times.
            this.Text = "Pos数据正在更新---------开始下载:" + DateTime.Now.ToString() + "-------";
            try
            {
                // Counting the 29 left by Start's warm-up, the bar ends at 29 + 5×10 = 79 on this
                // path and 29 + 20 + 50 = 99 on the other. Both stay within the maximum of 100,
                // and setting a Value above it would throw.
                if (CommonHelper.UserName.ToLower() == "admin123")
                {
                    lblContent.Text = "正在下载库存期初数据...";
                    // The initial set and the difference set below start from the same LastMaxNo.
                    ds = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.LastMaxNo, "InitPosClient");
                }
                else
                {
                    // The bar reaches 20 + 5×10 = 70 after these steps. It relies on the bar's
                    // maximum being at least that, which it is after Start's warm-up, because
                    // Start reports 100.
                    this.progressBarUpdate.Value += 20;
                    lblContent.Text = "正在下载基本资料...";
                    dsInfo = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.LastMaxNo, "Information");
                }

                progressBarUpdate.Value += 10;
                lblContent.Text = "正在下载库存调整单...";
                // Starts from InOrderLastNo, so only adjustment orders after that number arrive.
                // Start then reads all three tables of the result.
                dsInSt = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.InOrderLastNo, "InOrderStock");

                progressBarUpdate.Value += 10;
                lblContent.Text = "正在下载留言信息...";
                // Messages start from MessageLastNo. Start writes the first table through the
                // Message model.
                dsMsg = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.MessageLastNo, "Message");

                progressBarUpdate.Value += 10;
                lblContent.Text = "正在下载代金券信息...";
                // The coupon request passes an empty last number, so coupons are always requested
                // in full. UpdateCoupon's insert-or-update makes repeated rows harmless.
                dsCoupon = Application.DataService.DownDataInfo(CommonHelper.ShpNo, "", "Coupon");

                progressBarUpdate.Value += 10;
                lblContent.Text = "正在下载入库单...";
                // Incoming orders start from OrderRecordNo. StartDownload's offer of the order
                // screen depends on this set's first table.
                dsStock = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.OrderRecordNo, "InStock");

                progressBarUpdate.Value += 10;
                lblContent.Text = "正在下载价格更新...";
                // The log entry is written before the request and uses code 99, the same code as
                // UpdatePriceInfo's entries.
                UploadData.AddUpdatePriceLog("开始下载价格表",99);
                dsPrice = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.OrderRecordNo, "InStock");

                // Lets queued messages be processed before the title and label are updated.
                System.Windows.Forms.Application.DoEvents();
                this.Text = this.Text + "结束下载:" + DateTime.Now.ToString();
                lblContent.Text = "已完成下载";
                // Reached only when every request returned. Any exception goes to the catch, and
                // the label keeps the text of the step that failed.
                return true;
            }
            catch (Exception ex)
            {
                // This box is shown here, and after the rethrow StartDownload shows its own
                // failure box, so one download error produces two boxes.
                MessageBox.Show(ex.Message);
                throw ex;
            }
        }

        /// <summary>
        /// The progress handler. When called off the UI thread it marshals to itself with Invoke,
        /// which blocks the worker until the grid is rebound. The else branch does the actual
        /// drawing.
        /// </summary>
        void frmInit_onDownLoadProgress(long total, long current, string sContent)
        {
            // False when the call comes from Start, which runs on the form's thread, so in that
            // case the else branch runs directly.
            if (this.InvokeRequired)
            {
                dDownloadProgress progressHandler = frmInit_onDownLoadProgress;
                this.Invoke(progressHandler, new object[] { total, current, sContent });
                // Runs on the calling thread after Invoke returns, and depends on the cross-thread
                // check being off.
                lblContent.Text = sContent;
            }
            else
            {
                // Maximum is set before Value. Setting a Value above the old Maximum first would
                // throw.
                progressBarUpdate.Maximum = (int)total;
                // A current above total throws here. A report of total 0 and current 0 empties the
                // bar.
                progressBarUpdate.Value = (int)current;
                // Once stock orders are in progress, the grid is bound to dsInSt first and then
                // rebound to the current table set, so the second binding is the one that stays.
                if (isInst)
                    ShowInformation(0, dsInSt);
                // Start sets classType to i + 1 before reporting. With 8 tables, writing table 7
                // sets it to 8, which ShowInformation ignores, so the grid stays on table 7 at the
                // end.
                if (CommonHelper.UserName.ToLower() == "admin123")
                    ShowInformation(classType, ds);
                else
                    ShowInformation(classType, dsInfo);
                // Forces a repaint, because the form's thread is busy inside Start and cannot
                // process paint messages on its own.
                this.Refresh();
            }
        }

        /// <summary>
        /// The order and page-turning buttons are disabled before the queued download begins, so
        /// neither can be used while it runs.
        /// </summary>
        private void frmInit_Load(object sender, EventArgs e)
        {
            btnInOrder.Enabled = false;
            tsbtnPageTurning.Enabled = false;
            // The download touches the form's controls throughout, which Mono's controls do not
            // allow from another thread, so it runs on the form's own thread once it is shown.
            this.BeginInvoke(new ThreadStart(StartDownload));
        }

        /// <summary>
        /// Entry point queued by Load. Exceptions from Start, including DownDataInfo's rethrow and
        /// any writer failure, end in the catch's box. A false return shows the same text without
        /// the exception message.
        /// </summary>
        public void StartDownload()
        {
            try
            {
                // The handler is attached on each run, so running StartDownload twice would
                // deliver every report twice.
                this.onDownLoadProgress += new dDownloadProgress(frmInit_onDownLoadProgress);
                if (Start())
                {
                    // Fills the bar, whatever Maximum the last report set.
                    progressBarUpdate.Value = progressBarUpdate.Maximum;
                    MessageBox.Show("数据更新完成!");
                    lblContent.Text = "数据已完成更新";
                    label2.Text = "数据更新成功。";
                    // Only offered after a successful run. ShowDialog makes the order screen modal
                    // while the download waits for it.
                    if (dsStock.Tables[0].Rows.Count > 0)
                    {
                        // Button2 is Cancel here, so pressing Enter declines the order screen.
                        DialogResult dr = MessageBox.Show("有新的入库单需要更新，是否进入入库单更新界面？", "操作提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                        if (dr == DialogResult.OK)
                        {
                            // The order screen receives the same dsStock together with the action
                            // text "order".
                            Form frm = new FrmOrder(dsStock, "order");
                            frm.ShowDialog();
                        }
                    }
                }
                else
                    MessageBox.Show("程序更新失败，请检查宽带连接或更新设置信息是否正确。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception e)
            {
                MessageBox.Show("程序更新失败，请检查宽带连接或更新设置信息是否正确。\r\n异常:" + e.Message, "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Called from both constructors after InitializeComponent. It fixes action and classType
        /// for the manual step-through and keeps btnUpdate off until timerUpdData ticks for the
        /// first time.
        /// </summary>
        private void InitForm()
        {
            // Only admin123 downloads the full set into ds; everyone else steps through dsInfo.
            action = CommonHelper.UserName.ToLower() == "admin123" ? "" : "diff";
            classType = 0;
            KeyPreview = true;
            btnUpdate.Enabled = false;
            // Users other than "admin" get a download caption on btnInit. The Tag "down" is not
            // read by any code in this form.
            if (CommonHelper.UserName != "admin")
            {
                // The condition above compares case-sensitively with a different name than the
                // lower-cased user checks elsewhere, so the caption choice and the data-set choice
                // are made independently.
                btnInit.Text = "下载(&D)";
                btnInit.Tag = "down";
            }
        }

        /// <summary>
        /// Disposing components also disposes the two timers, the binding source and the navigator,
        /// which InitializeComponent created with that container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Used as a delay. Three seconds after the timer is enabled, the update button becomes
        /// usable, and the timer switches itself off after one tick.
        /// </summary>
        private void timerUpdData_Tick(object sender, EventArgs e)
        {
            // The designer enables this timer at 3000 ms. Start switches it off, and
            // UpdateDiffInformation, UpdateMsg, UpdateOrderInfo and NextTableInfo switch it back
            // on after each step.
            timerUpdData.Enabled = false;
            btnUpdate.Enabled = true;
        }

        /// <summary>
        /// Tries the service host first and a public site second. Any result other than "access"
        /// counts as unreachable, and the second result picks which warning box appears.
        /// </summary>
        private bool PingNetWebServices()
        {
            string pingResult = NetPing.Ping("203.0.113.10");
            if (pingResult != "access")
            {
                pingResult = NetPing.Ping("www.baidu.com");
                if (pingResult != "access")
                    MessageBox.Show("网络不通!");
                else
                    MessageBox.Show("服务器无法连接，请检查!");
            }
            return true;
        }

        /// <summary>
        /// Writes only the first table of dsShifts through AttendClass. Any further tables are
        /// ignored.
        /// </summary>
        public void AddSchedu()
        {
            if (dsShifts.Tables.Count > 0)
            {

                DataTable dtTemp = dsShifts.Tables[0];

                AttendClass.InsertWorkAttendTime(dtTemp);
            }
        }

        /// <summary>
        /// Same pattern as AddSchedu, for the first table of dsOverTime.
        /// </summary>
        public void AddOverTime()
        {
            if (dsOverTime.Tables.Count > 0)
            {
                DataTable dtTemp = dsOverTime.Tables[0];

                AttendClass.InsertWorkAttendOverTime(dtTemp);
            }
        }

        /// <summary>
        /// Writes coupon headers and then details. It needs at least two tables (0 headers, 1
        /// details); with fewer it does nothing. Rows are matched by their GUID IDs, updating rows
        /// that already exist and inserting new ones.
        /// </summary>
        public void UpdateCoupon()
        {
            try
            {
                #region deal with dsCoupon
                if(dsCoupon.Tables.Count>1)
                {
                    DataTable dthd = dsCoupon.Tables[0];

                    // deal with the coupon head
                    CouponHd head;
                    foreach (DataRow dr in dthd.Rows)
                    {
                        head = new CouponHd();
                        // new Guid throws FormatException on a value that is not a GUID, including
                        // a DBNull, which ToString turns into an empty string. The catch below
                        // then rethrows it out of Start.
                        head.CouponID = new Guid(dr["vc_id"].ToString());
                        head.VipNo = dr["vip_cardno"].ToString();
                        head.PinNo = dr["pin_no"].ToString();
                        // An empty column comes as DBNull and leaves the default value.
                        if (dr["cash_amount"] != DBNull.Value) head.Amount = Convert.ToDecimal(dr["cash_amount"]);
                        if (dr["bl_date"] != DBNull.Value) head.DeliveryDate = Convert.ToDateTime(dr["bl_date"]);
                        if (dr["deadline"] != DBNull.Value) head.ExpiryDate = Convert.ToDateTime(dr["deadline"]);
                        // Memo and the other string columns are not checked for DBNull. DBNull's
                        // ToString gives an empty string, so those fields are stored empty.
                        head.Memo = dr["Memo"].ToString();

                        // The filter is built by formatting the Guid, which only ever contains hex
                        // digits and hyphens.
                        if (head.IsExistByFilter(string.Format("CouponID = '{0}'", head.CouponID)))
                            head.Update(head);
                        else
                            head.Insert(head);
                    }
                    // deal with the coupon details
                    DataTable dtdt = dsCoupon.Tables[1];
                    CouponDtl dtl;
                    foreach (DataRow dr in dtdt.Rows)
                    {
                        dtl = new CouponDtl();
                        dtl.CouponDtlID = new Guid(dr["vcd_id"].ToString());
                        dtl.CouponID = new Guid(dr["vc_id"].ToString());
                        // Detail strings are trimmed, while header strings are stored as received.
                        dtl.VipNo = dr["vip_cardno"].ToString().Trim();
                        dtl.Barcode = dr["barcode"].ToString().Trim();
                        if (dr["vc_amount"] != DBNull.Value) dtl.Price = Convert.ToDecimal(dr["vc_amount"]);
                        dtl.Status = dr["status"].ToString().Trim();
                        // BillNo is cleared on every write, including updates of details that
                        // already exist.
                        dtl.BillNo = string.Empty;
                        // An existing detail whose incoming status is "未激活" (not activated) is
                        // left as stored. New details are always inserted, whatever their status.
                        if (dtl.IsExist(dtl.CouponDtlID))
                        {
                            if (dtl.Status != "未激活")
                                dtl.Update(dtl);
                        }
                        else
                            dtl.Insert(dtl);
                    }
                }
                #endregion
            }
            catch (Exception e)
            {
                // Rethrows to Start, which has no handler around this call, so the failure reaches
                // StartDownload's catch and no table writes run.
                throw e;
            }
        }

        /// <summary>
        /// The last table in dsPrice holds the prices. Stock.UpdatePrice returning 1 adds a notice,
        /// which is appended to the current progress text.
        /// </summary>
        public void UpdatePriceInfo()
        {
            // With zero tables the result is logged and priceUpdateResult becomes 9. Otherwise
            // UpdatePrice's return value overwrites it.
            if (dsPrice.Tables.Count > 0)
            {
                DataTable dtTemp = dsPrice.Tables[dsPrice.Tables.Count - 1];
                this.priceUpdateResult = new Stock().UpdatePrice(dtTemp);
                if (this.priceUpdateResult == 1)
                {
                    UploadData.AddUpdatePriceLog("有货品有新价格，请留意！", 99);
                    m_sContent += "有货品有新价格，请留意!!";
                }
            }
            else
            {
                UploadData.AddUpdatePriceLog("没有货品有新价格:", 99);
                this.priceUpdateResult = 9;
            }
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        private void UpdateInformation()
        {
            // Takes the table from the grid's current view through DisplayStyles.CurrentView.
            // Whatever the grid is bound to is written, using the writer that classType selects.
            DataTable dtTemp = DisplayStyles.CurrentView(gridListInfo).Table;
            switch (classType)
            {
                case 0:
                    new Cargo().Add(dtTemp, lblMsg);
                    break;
                case 1:
                    new Shop().Add(dtTemp, lblMsg);
                    break;
                case 2:
                    new Employee().Add(dtTemp, lblMsg);
                    break;
                case 3:
                    new ExchargeRate().Add(dtTemp, lblMsg);
                    break;
                case 4:
                    new vipInfo().Add(dtTemp, lblMsg);
                    break;
                case 5:
                    new vipInfo().UpdatePoints(dtTemp, lblMsg);
                    break;
                case 6:
                    new PointsRule().Add(dtTemp, lblMsg);
                    break;
                case 7:
                    new MessagePermit().Add(dtTemp, lblMsg);
                    break;
            }
            // classType may reach ds.Tables.Count. With 8 tables, the call at 7 moves it to 8, and
            // the next call matches no case, writes nothing and shows the completion text.
            if (classType < ds.Tables.Count)
                classType++;
            else
                lblContent.Text = "数据更新完成";
            ShowInformation(classType, ds);
        }

        /// <summary>
        /// 更新差异信息
        /// </summary>
        private void UpdateDiffInformation()
        {
            // Writes the grid's current table using the difference-set order, so classType must
            // index dsInfo positions.
            DataTable dtTemp = DisplayStyles.CurrentView(gridListInfo).Table;

            switch (classType)
            {
                case 0:
                    new Employee().Add(dtTemp, lblMsg);
                    break;
                case 1:
                    new ExchargeRate().Add(dtTemp, lblMsg);
                    break;
                case 2:
                    new vipInfo().Add(dtTemp, lblMsg);
                    break;
                case 3:
                    new vipInfo().UpdatePoints(dtTemp, lblMsg);
                    break;
                case 4:
                    new PointsRule().Add(dtTemp, lblMsg);
                    break;
                case 5:
                    new MessagePermit().Add(dtTemp, lblMsg);
                    break;
                case 6:
                    new Discounter().AddDiscount(dtTemp);
                    break;
                case 7:
                    new Attendtime().Add_AttendTimeData(dtTemp);
                    break;
                case 8:
                    new Overtime().Add_OverTimeData(dtTemp);
                    break;
                case 9:
                    new DiscountControl().AddShopDiscount(dtTemp);
                    break;
            }
            // Uses the same end rule against dsInfo.Tables.Count, but shows a box at the end
            // instead of setting the label.
            if (classType < dsInfo.Tables.Count)
                classType++;
            else
                MessageBox.Show("数据更新完成!");
            ShowInformation(classType, dsInfo);
            timerUpdData.Enabled = true;
        }

        private void UpdateMsg()
        {
            #region
            // The grid's current table is written as messages. Any exception is absorbed into the
            // error box, unlike the other update paths.
            DataTable dtTemp = DisplayStyles.CurrentView(gridListInfo).Table;

            try
            {
                new Melrorel.Pos.Data.Model.Message().Add(string.Empty, dtTemp);
                MessageBox.Show("数据更新完成!");
            }
            catch
            {
                MessageBox.Show("数据更新出错!");
            }
            timerUpdData.Enabled = true;
            #endregion
        }

        private void UpdateOrderInfo()
        {
            // Only classType 0 writes anything: each row of the shown table goes to Order.Add in
            // turn.
            DataTable dtTemp = DisplayStyles.CurrentView(gridListInfo).Table;
            switch (classType)
            {
                case 0:

                    Order order = new Order();
                    OrderDetail orderDt = new OrderDetail();
                    foreach (DataRow dr in dtTemp.Rows)
                    {
                        order.Add(dr, lblMsg);
                    }
                    break;
            }
            if (classType < ds.Tables.Count)
                classType++;
            else
                MessageBox.Show("数据更新完成!");
            ShowInformation(classType, dsStock);
            timerUpdData.Enabled = true;
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            BtnUpdateClick();
        }

        /// <summary>
        /// Used by the button and by Enter. Nothing is written unless the user confirms with OK.
        /// Each action value runs at most one path.
        /// </summary>
        private void BtnUpdateClick()
        {
            #region
            // Every path starts with this confirmation, whether it comes from the button or from
            // Enter.
            result = MessageBox.Show("如果进行信息更新,请按点击确认!", "信息更新", MessageBoxButtons.OKCancel);
            if (result == DialogResult.OK)
            {
                if (action == "")
                    UpdateInformation();
                if (action == "diff")
                    UpdateDiffInformation();
                if (action == "order")
                    UpdateOrderInfo();
                if (action == "msg")
                    UpdateMsg();
            }
            #endregion
        }

        /// <summary>
        /// Binds to the table named Stock in dsStock. A null dsStock leaves the grid unchanged.
        /// </summary>
        private void ShowStock()
        {
            if (CheckDataSet(dsStock)) return;

            gridListInfo.DataSource = null;
            gridListInfo.SetDataBinding(dsStock, "Stock");
        }

        /// <summary>
        /// Binds to a table named Message inside dsStock, with the same null rule.
        /// </summary>
        private void ShowMessage()
        {
            if (CheckDataSet(dsStock)) return;

            gridListInfo.DataSource = null;
            gridListInfo.SetDataBinding(dsStock, "Message");
        }

        /// <summary>
        /// Binds to a table named InStock inside dsStock, with the same null rule.
        /// </summary>
        private void ShowInOrderStock()
        {
            if (CheckDataSet(dsStock)) return;

            gridListInfo.DataSource = null;
            gridListInfo.SetDataBinding(dsStock, "InStock");
        }

        /// <summary>
        /// Binds the grid to one table by name and applies the shared grid style. A null set or an
        /// index past the last table leaves the current binding as it is.
        /// </summary>
        private void ShowInformation(int tbIndex, DataSet ds)
        {
            if (CheckDataSet(ds)) return;
            if (tbIndex >= ds.Tables.Count)
                return;
            lblTitle.Text = ShowInitTitle(ds.Tables[tbIndex].TableName);
            // Clearing DataSource drops the old binding before the new table name is applied.
            gridListInfo.DataSource = null;
            bindingSourceListInfo.DataSource = ds;
            // DataMember is set before DataSource so the grid binds directly to the named table.
            gridListInfo.DataMember = ds.Tables[tbIndex].TableName;
            gridListInfo.DataSource = bindingSourceListInfo.DataSource; ;
            // The navigator is pointed at the same BindingSource on every call, although the
            // designer keeps it hidden.
            bindingNavigatorListInfo.BindingSource = bindingSourceListInfo;
            // A new InitInfoGridStyle is applied after each rebinding, so column styles follow
            // whichever table is now shown.
            DisplayStyles gridStyle = new InitInfoGridStyle();
            gridStyle.SetDataGridStyle(gridListInfo);
        }

        /// <summary>
        /// Maps server table names, ignoring case, to titles. Unknown names show "无信息".
        /// </summary>
        private string ShowInitTitle(string tableName)
        {
            // ToLower uses the current culture, and a name not listed here falls through to the
            // fallback title.
            switch (tableName.ToLower())
            {
                case "initstock":
                    return "货物信息下载：";
                case "shop":
                    return "店铺信息下载：";
                case "employee":
                    return "员工信息下载：";
                case "currency":
                    return "汇率下载：";
                case "vipinfo":
                    return "VIP信息下载：";
                case "vippoint":
                    return "VIP积分下载：";
                case "viprule":
                    return "积分规则下载：";
                case "msguser":
                    return "消息发送权限下载：";
            }
            return "无信息";
        }

        /// <summary>
        /// Opens the order screen without blocking, unlike the modal offer in StartDownload. The
        /// designer hides this button and Load disables it.
        /// </summary>
        private void btnInOrder_Click(object sender, EventArgs e)
        {
            Form frm = new FrmOrder(dsStock, "order");
            frm.Show();
        }

        /// <summary>
        /// Resetting classType to 0 makes the next update or skip start from the first table of the
        /// active set.
        /// </summary>
        private void btnInit_Click(object sender, EventArgs e)
        {
            classType = 0;
            InitInfo(sender);
        }

        private void InitInfo(object sender)
        {
        }

        private void InitInfo()
        {
        }

        /// <summary>
        /// Returns true for a null set, which tells the caller to stop. An empty set passes.
        /// </summary>
        private bool CheckDataSet(DataSet ds)
        {
            if (ds == null)
                return true;
            return false;
        }

        /// <summary>
        /// Marks grid changes as accepted in memory only; nothing is written to the database. It
        /// returns true in every case.
        /// </summary>
        public Boolean UpdateData()
        {
            // Only a grid whose DataSource is a DataSet is handled. ShowInformation leaves a
            // DataSet there, while the designer's BindingSource gives null here.
            DataSet tempDs = this.gridListInfo.DataSource as DataSet;
            if (tempDs == null) return true;
            if (!tempDs.HasChanges()) return true;

            tempDs.AcceptChanges();
            return true;  
        }
      
        /// <summary>
        /// Opens FrmOrder over the stock adjustment set with the action "inorder".
        /// </summary>
        private void btnDownStock_Click(object sender, EventArgs e)
        {
            Form frm = new FrmOrder(dsInSt, "inorder");
            frm.Show();
        }

        /// <summary>
        /// Switches the step-through to the difference set from its first table. When dsInfo is
        /// null, as for the initial-load user, the grid stays as it is.
        /// </summary>
        private void btnDownInformation_Click(object sender, EventArgs e)
        {
            action = "diff";
            classType = 0;
            ShowInformation(classType, dsInfo);
        }

        private void btnDownOrder_Click(object sender, EventArgs e)
        {
            Form frm = new FrmOrder(dsStock, "order");
            frm.Show();
        }

        private void btnBack_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Skip: moves to the next table in ds. Past the end it wraps classType to 0, shows the
        /// stock adjustment orders and does not restart the timer.
        /// </summary>
        private void NextTableInfo(DataSet ds)
        {
            // With 10 tables in dsInfo, skips move classType from 0 up to 10, showing tables 1 to
            // 9. At 10 the grid stays on table 9, and the next skip wraps back to 0.
            if (classType < ds.Tables.Count)
                classType++;
            else
            {
                classType = 0;
                ShowInformation(0, dsInSt);
                return;
            }
            ShowInformation(classType, ds);
            timerUpdData.Enabled = true;
        }

        private void frmInit_KeyDown(object sender, KeyEventArgs e)
        {
            myKeyDown(sender, e);
        }

        /// <summary>
        /// Enter anywhere on the form acts as the update button, because KeyPreview is set in
        /// InitForm.
        /// </summary>
        private void myKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                BtnUpdateClick();
            }
        }

        /// <summary>
        /// The "msg" action has no skip branch, so skip does nothing in that mode.
        /// </summary>
        private void btnJump_Click(object sender, EventArgs e)
        {
            if (action == "")
                NextTableInfo(ds);
            if (action == "diff")
                NextTableInfo(dsInfo);
            if (action == "order")
                NextTableInfo(dsStock);
        }

        /// <summary>
        /// Opens FrmvipOrder over dsStock with the action "order".
        /// </summary>
        private void btnMessage_Click(object sender, EventArgs e)
        {
            Form frm = new FrmvipOrder(dsStock, "order");
            frm.Show();
        }

        private void frmInit_Closing(object sender, CancelEventArgs e)
        {
        }

        /// <summary>
        /// The navigator's page-turning button shares the skip logic.
        /// </summary>
        private void tsbtnPageTurning_Click(object sender, EventArgs e)
        {
            btnJump_Click(sender, e);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Label lblMsg;
        /// <summary>
        /// 3000 ms interval, enabled from construction. Its tick enables btnUpdate once and then
        /// stops the timer.
        /// </summary>
        private System.Windows.Forms.Timer timerUpdData;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnInit;
        private System.Windows.Forms.Button btnDownStock;
        private System.Windows.Forms.Button btnBack;
        private System.Windows.Forms.Button btnDownInformation;
        private System.Windows.Forms.Button btnDownOrder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btnJump;
        private System.Windows.Forms.Button btnMessage;
        private System.Windows.Forms.SplitContainer splitContainerDownload;
        /// <summary>
        /// A classic DataGrid that ShowInformation binds through bindingSourceListInfo.
        /// </summary>
        private System.Windows.Forms.DataGrid gridListInfo;
        private System.Windows.Forms.BindingNavigator bindingNavigatorListInfo;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.Label lblUpdating;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The designer sets no range, so the bar keeps the control's default maximum of 100 until
        /// the first report changes it.
        /// </summary>
        private System.Windows.Forms.ProgressBar progressBarUpdate;
        private System.Windows.Forms.Label lblContent;
        private System.Windows.Forms.BindingSource bindingSourceListInfo;
        private System.Windows.Forms.ToolStripButton tsbtnPageTurning;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel4;
        private System.Windows.Forms.Button btnInOrder;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Timer timerDown;

        /// <summary>
        /// Builds the layout: the command buttons in groupBox1, then a split container with label2,
        /// the progress bar and lblContent on top and the grid with its hidden navigator below. It
        /// also creates the two timers and hooks Load, Closing and KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmInit));
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblMsg = new System.Windows.Forms.Label();
            this.timerUpdData = new System.Windows.Forms.Timer(this.components);
            this.btnUpdate = new System.Windows.Forms.Button();
            this.btnInit = new System.Windows.Forms.Button();
            this.btnDownStock = new System.Windows.Forms.Button();
            this.btnBack = new System.Windows.Forms.Button();
            this.timerDown = new System.Windows.Forms.Timer(this.components);
            this.btnDownInformation = new System.Windows.Forms.Button();
            this.btnDownOrder = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnMessage = new System.Windows.Forms.Button();
            this.btnJump = new System.Windows.Forms.Button();
            this.splitContainerDownload = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.progressBarUpdate = new System.Windows.Forms.ProgressBar();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.btnInOrder = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.lblContent = new System.Windows.Forms.Label();
            this.gridListInfo = new System.Windows.Forms.DataGrid();
            this.bindingSourceListInfo = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorListInfo = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbtnPageTurning = new System.Windows.Forms.ToolStripButton();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.button1 = new System.Windows.Forms.Button();
            this.lblUpdating = new System.Windows.Forms.Label();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.button2 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.splitContainerDownload.Panel1.SuspendLayout();
            this.splitContainerDownload.Panel2.SuspendLayout();
            this.splitContainerDownload.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridListInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceListInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorListInfo)).BeginInit();
            this.bindingNavigatorListInfo.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblTitle
            // 
            this.lblTitle.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(48, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(144, 23);
            this.lblTitle.TabIndex = 3;
            this.lblTitle.Text = "最新资料下载:";
            // 
            // lblMsg
            // 
            this.lblMsg.Font = new System.Drawing.Font("宋体", 11F, System.Drawing.FontStyle.Bold);
            this.lblMsg.Location = new System.Drawing.Point(216, 8);
            this.lblMsg.Name = "lblMsg";
            this.lblMsg.Size = new System.Drawing.Size(160, 23);
            this.lblMsg.TabIndex = 4;
            this.lblMsg.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // timerUpdData
            // 
            this.timerUpdData.Enabled = true;
            this.timerUpdData.Interval = 3000;
            this.timerUpdData.Tick += new System.EventHandler(this.timerUpdData_Tick);
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(680, 8);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(104, 23);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "更新(Enter)";
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // btnInit
            // 
            this.btnInit.Location = new System.Drawing.Point(8, 16);
            this.btnInit.Name = "btnInit";
            this.btnInit.Size = new System.Drawing.Size(104, 23);
            this.btnInit.TabIndex = 6;
            this.btnInit.Text = "初始化(&I)";
            this.btnInit.Click += new System.EventHandler(this.btnInit_Click);
            // 
            // btnDownStock
            // 
            this.btnDownStock.Location = new System.Drawing.Point(240, 16);
            this.btnDownStock.Name = "btnDownStock";
            this.btnDownStock.Size = new System.Drawing.Size(104, 23);
            this.btnDownStock.TabIndex = 7;
            this.btnDownStock.Text = "库存调整(&A)";
            this.btnDownStock.Click += new System.EventHandler(this.btnDownStock_Click);
            // 
            // btnBack
            // 
            this.btnBack.Location = new System.Drawing.Point(528, 8);
            this.btnBack.Name = "btnBack";
            this.btnBack.Size = new System.Drawing.Size(104, 23);
            this.btnBack.TabIndex = 8;
            this.btnBack.Text = "退回(F12)";
            this.btnBack.Click += new System.EventHandler(this.btnBack_Click);
            // 
            // btnDownInformation
            // 
            this.btnDownInformation.Location = new System.Drawing.Point(124, 16);
            this.btnDownInformation.Name = "btnDownInformation";
            this.btnDownInformation.Size = new System.Drawing.Size(104, 23);
            this.btnDownInformation.TabIndex = 9;
            this.btnDownInformation.Text = "资料数据(&D)";
            this.btnDownInformation.Click += new System.EventHandler(this.btnDownInformation_Click);
            // 
            // btnDownOrder
            // 
            this.btnDownOrder.Location = new System.Drawing.Point(356, 16);
            this.btnDownOrder.Name = "btnDownOrder";
            this.btnDownOrder.Size = new System.Drawing.Size(104, 23);
            this.btnDownOrder.TabIndex = 10;
            this.btnDownOrder.Text = "入库单(&O)";
            this.btnDownOrder.Click += new System.EventHandler(this.btnDownOrder_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnMessage);
            this.groupBox1.Controls.Add(this.btnJump);
            this.groupBox1.Controls.Add(this.btnInit);
            this.groupBox1.Controls.Add(this.btnDownInformation);
            this.groupBox1.Controls.Add(this.btnDownStock);
            this.groupBox1.Controls.Add(this.btnDownOrder);
            this.groupBox1.Location = new System.Drawing.Point(8, 40);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(776, 48);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            // 
            // btnMessage
            // 
            this.btnMessage.Location = new System.Drawing.Point(472, 16);
            this.btnMessage.Name = "btnMessage";
            this.btnMessage.Size = new System.Drawing.Size(104, 23);
            this.btnMessage.TabIndex = 12;
            this.btnMessage.Text = "VIP礼物(&G)";
            this.btnMessage.Click += new System.EventHandler(this.btnMessage_Click);
            // 
            // btnJump
            // 
            this.btnJump.Location = new System.Drawing.Point(624, 16);
            this.btnJump.Name = "btnJump";
            this.btnJump.Size = new System.Drawing.Size(144, 23);
            this.btnJump.TabIndex = 11;
            this.btnJump.Text = "跳    过 (&J)";
            this.btnJump.Click += new System.EventHandler(this.btnJump_Click);
            // 
            // splitContainerDownload
            // 
            this.splitContainerDownload.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitContainerDownload.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainerDownload.Location = new System.Drawing.Point(0, 96);
            this.splitContainerDownload.Name = "splitContainerDownload";
            this.splitContainerDownload.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerDownload.Panel1
            // 
            this.splitContainerDownload.Panel1.Controls.Add(this.tableLayoutPanel1);
            // 
            // splitContainerDownload.Panel2
            // 
            this.splitContainerDownload.Panel2.Controls.Add(this.gridListInfo);
            this.splitContainerDownload.Panel2.Controls.Add(this.bindingNavigatorListInfo);
            this.splitContainerDownload.Size = new System.Drawing.Size(791, 489);
            this.splitContainerDownload.SplitterDistance = 104;
            this.splitContainerDownload.TabIndex = 12;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.Controls.Add(this.progressBarUpdate, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.lblContent, 0, 3);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 4;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 30F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(791, 104);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // progressBarUpdate
            // 
            this.progressBarUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.progressBarUpdate.Location = new System.Drawing.Point(3, 54);
            this.progressBarUpdate.Name = "progressBarUpdate";
            this.progressBarUpdate.Size = new System.Drawing.Size(785, 25);
            this.progressBarUpdate.TabIndex = 4;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 85.82677F));
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 14.17323F));
            this.tableLayoutPanel4.Controls.Add(this.btnInOrder, 1, 0);
            this.tableLayoutPanel4.Controls.Add(this.label2, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 23);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(785, 25);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // btnInOrder
            // 
            this.btnInOrder.Location = new System.Drawing.Point(676, 3);
            this.btnInOrder.Name = "btnInOrder";
            this.btnInOrder.Size = new System.Drawing.Size(100, 19);
            this.btnInOrder.TabIndex = 6;
            this.btnInOrder.Text = "更新入库单";
            this.btnInOrder.UseVisualStyleBackColor = true;
            this.btnInOrder.Visible = false;
            this.btnInOrder.Click += new System.EventHandler(this.btnInOrder_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label2.Location = new System.Drawing.Point(3, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(229, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "正在下载数据，请稍候。。。";
            // 
            // lblContent
            // 
            this.lblContent.AutoSize = true;
            this.lblContent.Location = new System.Drawing.Point(3, 82);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(53, 12);
            this.lblContent.TabIndex = 5;
            this.lblContent.Text = "更新内容";
            // 
            // gridListInfo
            // 
            this.gridListInfo.DataMember = "";
            this.gridListInfo.DataSource = this.bindingSourceListInfo;
            this.gridListInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridListInfo.HeaderForeColor = System.Drawing.SystemColors.ControlText;
            this.gridListInfo.Location = new System.Drawing.Point(0, 0);
            this.gridListInfo.Name = "gridListInfo";
            this.gridListInfo.Size = new System.Drawing.Size(791, 477);
            this.gridListInfo.TabIndex = 3;
            // 
            // bindingNavigatorListInfo
            // 
            this.bindingNavigatorListInfo.AddNewItem = null;
            this.bindingNavigatorListInfo.BindingSource = this.bindingSourceListInfo;
            this.bindingNavigatorListInfo.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigatorListInfo.DeleteItem = null;
            this.bindingNavigatorListInfo.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bindingNavigatorListInfo.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.tsbtnPageTurning});
            this.bindingNavigatorListInfo.Location = new System.Drawing.Point(0, 452);
            this.bindingNavigatorListInfo.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigatorListInfo.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigatorListInfo.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigatorListInfo.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigatorListInfo.Name = "bindingNavigatorListInfo";
            this.bindingNavigatorListInfo.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigatorListInfo.Size = new System.Drawing.Size(791, 25);
            this.bindingNavigatorListInfo.TabIndex = 0;
            this.bindingNavigatorListInfo.Text = "bindingNavigator1";
            this.bindingNavigatorListInfo.Visible = false;
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(32, 22);
            this.bindingNavigatorCountItem.Text = "/ {0}";
            this.bindingNavigatorCountItem.ToolTipText = "总项数";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveFirstItem.Text = "移到第一条记录";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMovePreviousItem.Text = "移到上一条记录";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorPositionItem
            // 
            this.bindingNavigatorPositionItem.AccessibleName = "位置";
            this.bindingNavigatorPositionItem.AutoSize = false;
            this.bindingNavigatorPositionItem.Name = "bindingNavigatorPositionItem";
            this.bindingNavigatorPositionItem.Size = new System.Drawing.Size(50, 23);
            this.bindingNavigatorPositionItem.Text = "0";
            this.bindingNavigatorPositionItem.ToolTipText = "当前位置";
            // 
            // bindingNavigatorSeparator1
            // 
            this.bindingNavigatorSeparator1.Name = "bindingNavigatorSeparator1";
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveNextItem.Text = "移到下一条记录";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 22);
            this.bindingNavigatorMoveLastItem.Text = "移到最后一条记录";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbtnPageTurning
            // 
            this.tsbtnPageTurning.Image = ((System.Drawing.Image)(resources.GetObject("tsbtnPageTurning.Image")));
            this.tsbtnPageTurning.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbtnPageTurning.Name = "tsbtnPageTurning";
            this.tsbtnPageTurning.Size = new System.Drawing.Size(52, 22);
            this.tsbtnPageTurning.Text = "翻页";
            this.tsbtnPageTurning.Click += new System.EventHandler(this.tsbtnPageTurning_Click);
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.97459F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.02541F));
            this.tableLayoutPanel2.Controls.Add(this.button1, 0, 0);
            this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel2.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel2.TabIndex = 0;
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(3, 3);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(100, 18);
            this.button1.TabIndex = 11;
            this.button1.Text = "下载入库单";
            this.button1.UseVisualStyleBackColor = true;
            // 
            // lblUpdating
            // 
            this.lblUpdating.AutoSize = true;
            this.lblUpdating.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblUpdating.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.lblUpdating.Location = new System.Drawing.Point(292, 0);
            this.lblUpdating.Name = "lblUpdating";
            this.lblUpdating.Size = new System.Drawing.Size(127, 24);
            this.lblUpdating.TabIndex = 10;
            this.lblUpdating.Text = "正在更新程序，请稍候。。。";
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.ColumnCount = 2;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 66.97459F));
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.02541F));
            this.tableLayoutPanel3.Controls.Add(this.button2, 0, 0);
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 1;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(200, 100);
            this.tableLayoutPanel3.TabIndex = 0;
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(3, 3);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(100, 18);
            this.button2.TabIndex = 11;
            this.button2.Text = "下载入库单";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.label1.Location = new System.Drawing.Point(43, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(15, 24);
            this.label1.TabIndex = 10;
            this.label1.Text = "正在更新程序，请稍候。。。";
            // 
            // frmInit
            // 
            this.ClientSize = new System.Drawing.Size(791, 585);
            this.Controls.Add(this.splitContainerDownload);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.lblMsg);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.btnBack);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmInit";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pos系统数据更新";
            this.Load += new System.EventHandler(this.frmInit_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmInit_Closing);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmInit_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.splitContainerDownload.Panel1.ResumeLayout(false);
            this.splitContainerDownload.Panel2.ResumeLayout(false);
            this.splitContainerDownload.Panel2.PerformLayout();
            this.splitContainerDownload.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridListInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceListInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorListInfo)).EndInit();
            this.bindingNavigatorListInfo.ResumeLayout(false);
            this.bindingNavigatorListInfo.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
