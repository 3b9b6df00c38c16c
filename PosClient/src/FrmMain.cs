/*
 * Builds the main window in code: an order-number box, an amount box, and a menu strip whose items
 * each open a feature form through a delegate. The sale entries read the order-number box when
 * they are clicked and query that Sales row through SaleValue, so they use whatever number is
 * typed at that moment. Menu adds a top-level entry to the strip, and Add hangs a titled item with
 * its click handler under that entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace PosClient
{
    /// <summary>
    /// 主窗口：菜单打开各功能窗体；单号、金额供单据窗体使用
    /// </summary>
    public class FrmMain : Form
    {
        private MenuStrip menu = new MenuStrip();
        private TextBox txtNo = new TextBox();
        private TextBox txtAmount = new TextBox();

        public FrmMain()
        {
            // The shop number and user name are read once, at construction, so later changes to
            // CommonHelper do not update the title.
            this.Text = "POS 客户端 - " + CommonHelper.ShpNo + " / " + CommonHelper.UserName;
            this.Size = new Size(800, 500);
            this.Font = new Font("WenQuanYi Micro Hei", 10F);
            Label lblNo = new Label();
            lblNo.Text = "单号";
            lblNo.Location = new Point(20, 60);
            lblNo.AutoSize = true;
            txtNo.Location = new Point(80, 56);
            txtNo.Width = 240;
            Label lblAmount = new Label();
            lblAmount.Text = "金额";
            lblAmount.Location = new Point(20, 100);
            lblAmount.AutoSize = true;
            txtAmount.Location = new Point(80, 96);
            txtAmount.Width = 120;

            ToolStripMenuItem data = Menu("数据(&D)");
            Add(data, "数据更新", delegate { new frmInit().Show(); });
            Add(data, "上传销售单", delegate { new FrmUploadSale().Show(); });
            Add(data, "上传退货单", delegate { new FrmUploadOrder().Show(); });
            Add(data, "自动更新", delegate { new FrmAutoUpdate().Show(); });
            ToolStripMenuItem sale = Menu("销售(&S)");
            Add(sale, "预售单", delegate { new FrmPreSale().Show(); });
            Add(sale, "优惠券付款（金额）", delegate
            {
                FrmCouponPay pay = new FrmCouponPay();
                // The amount box gives the amount due; Minagio and AgoDs start at 1 and keep that
                // value when the typed number finds no sale.
                pay.AccountDue = Chill.Framework.Common.Validator.ConvertToDecimal(txtAmount.Text);
                pay.Minagio = 1;
                pay.AgoDs = 1;
                // 单号为销售单时：该单的会员卡号、整单折扣和明细的最低折扣
                if (SaleValue("No") != null)
                {
                    pay.UseVipNo = Convert.ToString(SaleValue("VipNo"));
                    pay.AgoDs = Chill.Framework.Common.Validator.ConvertToDecimal(SaleValue("SumAgio"));
                    // The column text is a correlated subquery, so this returns the lowest Agio
                    // among the typed sale's SaleDetail rows.
                    pay.Minagio = Convert.ToDouble(SaleValue("(select min(Agio) from SaleDetail where SaleNo = Sales.No)"));
                }
                pay.Show();
            });
            Add(sale, "抽奖码（单号）", delegate
            {
                // Runs two separate queries on the typed number before opening the lottery form
                // with the trimmed number, the member card and the total.
                string vipNo = Convert.ToString(SaleValue("VipNo"));
                decimal money = Chill.Framework.Common.Validator.ConvertToDecimal(SaleValue("TotalMoney"));
                new FrmLotteryGod(txtNo.Text.Trim(), "", vipNo, money, "", 0).Show();
            });
            Add(sale, "预售单明细（单号）", delegate { new Frm_SaleSingleDetail(txtNo.Text.Trim()).ShowDialog(this); });
            Add(sale, "销售单明细（单号）", delegate { new FrmSalesOrderDetail(txtNo.Text.Trim()).Show(); });
            Add(sale, "日结打印", delegate { new Frmsumdailyprint().Show(); });
            Add(sale, "日结打印(HK)", delegate { new FrmsumdailyprintHK().Show(); });
            ToolStripMenuItem rpt = Menu("报表(&R)");
            string[,] reports = {
                { "", "会员消费" }, { "sale", "销售业绩" }, { "vipsale", "会员销售" }, { "vipsalesort", "会员销售排行" },
                { "vipinfo", "会员资料" }, { "vippoints", "会员积分" }, { "salesort", "销售排行" },
                { "stock", "库存查询" }, { "jxc", "进销存" } };
            // Each row of reports pairs a report type with its menu title; the first row has an
            // empty type.
            for (int i = 0; i < reports.GetLength(0); i++)
            {
                // These locals are declared inside the loop, so each delegate captures its own
                // type and title. Capturing i instead would leave every handler reading i after
                // the loop has ended.
                string type = reports[i, 0], title = reports[i, 1];
                Add(rpt, title, delegate { new FrmRpt(type, title).Show(); });
            }
            ToolStripMenuItem attend = Menu("考勤(&K)");
            Add(attend, "指纹打卡", delegate { new FrmFinger().Show(); });
            Add(attend, "指纹拍照打卡", delegate { new FrmFinger1().Show(); });
            Add(attend, "考勤报表", delegate { new FrmFingerAttend().Show(); });
            ToolStripMenuItem msg = Menu("留言(&M)");
            Add(msg, "留言簿", delegate { new FrmSendMsg().Show(); });
            ToolStripMenuItem help = Menu("帮助(&H)");
            Add(help, "关于(&A)", delegate { new FAboutBox().ShowDialog(this); });

            this.Controls.Add(lblNo);
            this.Controls.Add(txtNo);
            this.Controls.Add(lblAmount);
            this.Controls.Add(txtAmount);
            this.Controls.Add(menu);
            this.MainMenuStrip = menu;
        }

        /// <summary>
        /// 单号所指销售单的某列
        /// </summary>
        private object SaleValue(string column)
        {
            // The trimmed order number is sent as the @No parameter, while column is spliced into
            // the SQL text, so callers pass a column name or an expression over Sales.
            return Melrorel.Pos.Data.SQLServerDAL.DbHelperSQL.GetSingle("select " + column + " from Sales where No=@No",
                new System.Data.SqlClient.SqlParameter("@No", txtNo.Text.Trim()));
        }

        private ToolStripMenuItem Menu(string text)
        {
            ToolStripMenuItem item = new ToolStripMenuItem(text);
            menu.Items.Add(item);
            return item;
        }

        private void Add(ToolStripMenuItem parent, string text, EventHandler open)
        {
            // Adds a text item with no image, whose Click event runs open.
            parent.DropDownItems.Add(text, null, open);
        }
    }
}
