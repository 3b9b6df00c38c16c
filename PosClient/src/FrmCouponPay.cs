/*
 * Runs a point-of-sale coupon payment window: the cashier scans coupon barcodes into a text box,
 * and the scans are checked against discount, amount and mixing rules. Most scans must also match
 * activated coupon records loaded at construction. Accepted coupons collect in the table dt, which
 * the grid shows and the caller reads back through Dt. The caller supplies the sale's figures
 * through the public properties, and the validation reads them at each scan. After every change,
 * TotalRow recomputes the shown count and sum and writes the sum into Amount, which the next
 * scan's cap check uses. Closing only hides the form, so one instance and its entered coupons
 * persist.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using Melrorel.Pos.Data.Model;


namespace PosClient
{
    public class FrmCouponPay : Form
    {
        /// <summary>
        /// Lookup table of coupon detail rows filtered on the activated status. It is loaded once
        /// in the constructor and searched by barcode on each scan.
        /// </summary>
        DataTable dtCoupon = new DataTable();
        CouponDtl dtl = new CouponDtl();
        CouponHd hdCoupon = new CouponHd();
        /// <summary>
        /// Sum of Price over the grid's rows, rewritten by TotalRow. The eight-zero coupon cap
        /// check adds the scanned coupon's price to it.
        /// </summary>
        decimal m_amount;
        /// <summary>
        /// Read by the memo checks. A value below 0.9 or 0.8 refuses coupons whose looked-up memo
        /// demands that floor.
        /// </summary>
        decimal m_ago;

        decimal _totalCal = 0;
        /// <summary>
        /// Compared with Agio and the AmountTotal snapshot, and only for barcodes containing #, *
        /// or @.
        /// </summary>
        public decimal cal
        {
            get { return _totalCal; }
            set { _totalCal = value; }
        }
   
        /// <summary>
        /// Lowest item discount rate as the checks read it. Below 0.7 or 0.5 it refuses some
        /// prefixes, and codes starting with seven (not eight) eights need exactly 1 outside the
        /// one fixed shop.
        /// </summary>
        double min_ago;
        public double Minagio
        {
            get { return min_ago; }
            set { min_ago = value; }
        }
        public decimal AgoDs   //全部货品的折扣
        {
            get {return m_ago;}
            set {m_ago=value;}
        }
        public decimal Amount
        {
            get { return m_amount; }
           set { m_amount = value; }
        }


        //当前消费卡号
        string m_useVipNo = string.Empty;
        public string UseVipNo
        {
            get { return m_useVipNo; }
            set { m_useVipNo = value; }
        }

        //记录当前消费金额
        decimal m_accountDue = 0.0M;
        /// <summary>
        /// Sale amount that sets the eight-zero coupon cap: whole 500 steps times 100, so 1234
        /// gives 2 steps and a cap of 200.
        /// </summary>
        public decimal AccountDue
        {
            get { return m_accountDue; }
            set { m_accountDue = value; }
        }

        private decimal _amoutTotal = 0.0M;
        /// <summary>
        /// Copied into a local at the start of each scan and used only in the #, *, @ check.
        /// </summary>
        public decimal AmountTotal
        {
            get { return _amoutTotal; }
            set { _amoutTotal = value; }
        }

        private decimal _agio = 0.0M; //折扣
        public decimal Agio
        {
            get { return _agio; }
            set { _agio = value; }
        }

        //开关判断
        bool m_switchFlag = true;
        /// <summary>
        /// 如果标志
        /// </summary>
        private int _biao = 0;

        /// <summary>
        /// When 1, twelve-character codes beginning with eight eights are refused.
        /// </summary>
        public int Biao
        {
            get { return _biao; }
            set { _biao = value; }
        }

        
        public FrmCouponPay()
        {
            InitializeComponent();

            // Only the designer columns show. They bind to dt's columns by DataPropertyName, so
            // extra table columns stay hidden.
            this.dgvCoupon.AutoGenerateColumns = false;

            dtCoupon = dtl.GetCouponDtl("status='已激活'");

            // Clone copies the schema with no rows. As a result dt starts empty, accepts ImportRow
            // of lookup rows, and has the columns the grid binds to.
            dt = dtCoupon.Clone();
        }

        /// <summary>
        /// 给DataGridView表格前端加上序号
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dgvCoupon_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
        {
            System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(((DataGridView)sender).RowHeadersDefaultCellStyle.ForeColor);
            // Row numbers are 1-based and drawn in the row header, 5 pixels below the row's top.
            int rowNumber = e.RowIndex + 1;
            string Number = rowNumber.ToString();
            // Mono leaves the inherited row style without a font: the grid's own font stands in.
            e.Graphics.DrawString(Number, e.InheritedRowStyle.Font ?? ((DataGridView)sender).Font, brush, e.RowBounds.Location.X, e.RowBounds.Location.Y + 5);
            brush.Dispose();
        }

        //窗口载入
        private void FrmCouponPay_Load(object sender, EventArgs e)
        {
            bindingNavigatorCoupon.Focus();
            // The second Focus call decides where focus ends, so scanner input lands in the
            // barcode box.
            txtBarCode.Focus();

           
        }

        //保存BarCode扫描条码
        DataTable dt;
        private void txtBarCode_TextChanged(object sender, EventArgs e)
        {
            // Snapshot of AmountTotal, read only by the #, *, @ check further down.
            decimal TotalPrice = _amoutTotal;

            // Goes on only for a 13-character text, a 12-character text containing seven eights,
            // or the one special code. Every other text returns here, including the empty string
            // set after each handled scan, so clearing the box re-raises this event harmlessly.
            if ((txtBarCode.Text.Length != 12 || !txtBarCode.Text.Contains("8888888")) && (txtBarCode.Text.Length != 13) && txtBarCode.Text != "666666661234")
            {
             
                return;
            }

            // The first scan into an empty grid fixes the mode: a code starting with eight zeros
            // clears m_switchFlag, and any other code sets it. Substring(0, 8) cannot fail here
            // because the gate only passes 12 or more characters.
            if (dgvCoupon.Rows.Count == 0)
            {
                if (txtBarCode.Text.Substring(0, 8) == "00000000")
                {
                    m_switchFlag = false;
                }
                else
                {
                    m_switchFlag = true;
                }
            }
            if (!string.IsNullOrEmpty(txtBarCode.Text))
            {
                string barcode = txtBarCode.Text.Trim();
                // Lookups key on the code's tail: the last 4 characters first, then the last 5
                // through the second query if the first returns no rows.
                string memoNo = barcode.Substring(barcode.Length - 4);

                DataTable list = AttendClass.getDaijin(m_useVipNo, memoNo);
                if (list.Rows.Count == 0)
                {
                    string memoNo2 = barcode.Substring(barcode.Length - 5);
                    list = AttendClass.getDaijin2016(m_useVipNo, memoNo2);
                }
                // Each returned row sets a floor on AgoDs from its Memo: 0.9 for the first memo
                // text, 0.8 for the second, and 0.9 for any other. Failing any row clears the box
                // and stops the scan.
                if (barcode != "666666661234" && list.Rows.Count > 0)
                {
                    foreach (DataRow dr in list.Rows)
                    {
                        if (dr["Memo"].ToString() == "9折代金卷")
                        {
                            if (m_ago < 0.9M)
                            {
                                txtBarCode.Text = string.Empty;
                                MessageBox.Show("该代金卷:" + barcode + "使用折扣不低于9折", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        else if (dr["Memo"].ToString() == "8折代金卷")
                        {
                            if (m_ago < 0.8M)
                            {
                                txtBarCode.Text = string.Empty;
                                MessageBox.Show("该代金卷:" + barcode + "使用折扣不低于8折", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }
                        }
                        else if (m_ago < 0.9M)
                        {
                            txtBarCode.Text = string.Empty;
                            MessageBox.Show("该代金卷:" + barcode + "使用折扣不低于9折", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            return;
                        }
                    }
                }

                if (barcode != "666666661234")
                {
                    // Single quotes are doubled so the code forms a valid DataTable filter
                    // literal.
                    DataRow[] drCoupon = dtCoupon.Select("BarCode='" + txtBarCode.Text.Trim().Replace("'", "''") + "'");
                    if (drCoupon.Length > 0)
                    {
                        foreach (DataRow r in drCoupon)
                        {
                            if (!string.IsNullOrEmpty(txtBarCode.Text))
                            {
                                // An eight-zero code is refused when the grid already holds
                                // coupons and the first scan was not an eight-zero code. Otherwise
                                // the running total plus this coupon's price must not pass the
                                // cap.
                                if (txtBarCode.Text.Substring(0, 8) == "00000000")
                                {
                                    if (m_switchFlag && dgvCoupon.Rows.Count > 0)
                                    {
                                        MessageBox.Show("对不起！赠送或优惠的电子券不能与普通的券混用。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                      else
                                    {
                                        // The int cast drops the remainder: 1234 / 500 = 2.468,
                                        // cast to 2, cap 200. With 150 already entered, a 100
                                        // coupon gives 250 and is refused. Below 500 the cap is 0.
                                        decimal couponLimit = (int)(m_accountDue / 500M) * 100;
                                        if ((m_amount + Convert.ToDecimal(r["Price"])) > couponLimit)
                                        {
                                            MessageBox.Show("对不起！您此次消费$" + m_accountDue + "，只能使用电子券$" + couponLimit + "。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                    }
                                }

                                // Eight-eights codes with 13 characters need min_ago of at least
                                // 0.7. Those with 12 characters need at least 0.5 and Biao not
                                // equal to 1.
                                if (txtBarCode.Text.Substring(0, 8) == "88888888")
                                {

                                    if (txtBarCode.Text.Trim().Length == 13 && min_ago < 0.7)
                                    {
                                        MessageBox.Show("此单有货品折扣低于七折，故不能使用此代金卷。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                    if (txtBarCode.Text.Trim().Length == 12)
                                    {
                                        if (min_ago < 0.5)
                                        {
                                            MessageBox.Show("本券不适用于低于5折的货品。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                        if (_biao == 1)
                                        {
                                            MessageBox.Show("指定货品不能使用代金券。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                            return;
                                        }
                                    }
                                }
                                else
                                {
                                    // Other prefixes need min_ago of at least 0.7. The exception
                                    // is seven-eights codes, which instead need min_ago of exactly
                                    // 1 unless the upper-cased shop number is the one fixed code.
                                    if (txtBarCode.Text.Substring(0, 7) != "8888888" && min_ago < 0.7)
                                    {
                                        MessageBox.Show("此单的货品折扣不是七折以上，故不能使用此纸质代金卷。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                        return;
                                    }
                                    if (txtBarCode.Text.Substring(0, 7) == "8888888")
                                    {
                                        if (CommonHelper.ShpNo.ToUpper() != "BF-388001")
                                        {
                                            if (min_ago != 1)
                                            {
                                                MessageBox.Show("本券只适用于下一笔原价消费及当天抵扣。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                return;
                                            }
                                        }


                                    }
                                }
                            }
                            else if (!m_switchFlag && dgvCoupon.Rows.Count > 0)
                            {
                                MessageBox.Show("对不起！普通的券不能与电子券混用。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                return;
                            }

                            // Codes containing #, * or @ are refused when Agio exceeds cal and cal
                            // is below the AmountTotal snapshot. They skip the VIP owner
                            // comparison below.
                            if (txtBarCode.Text.Trim().Contains("#") || txtBarCode.Text.Trim().Contains("*") || txtBarCode.Text.Trim().Contains("@"))
                            {
                                if (Agio > cal && cal <TotalPrice)
                                {
                                    MessageBox.Show("此单的货品折扣不是七折以上，故不能使用次代金卷");
                                    return;
                                }
                            }
                            else if (r["VipNo"].ToString() != m_useVipNo)
                            {
                                if (!(DateTime.Parse("2017-12-08") <= DateTime.Now.Date && DateTime.Now.Date <= DateTime.Parse("2018-07-02")))
                                {
                                    MessageBox.Show("使用的VIP卡号与代金券所属的VIP卡号不一致，请再次确认。", "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                }
                            }


                            //检查则否重复输入相同的代金券

                            foreach (DataRow dr in dt.Rows)
                            {
                                // A code already in dt clears the box and returns without
                                // rebinding, so a repeated scan changes nothing.
                                if (dr["BarCode"].Equals(r["BarCode"]))
                                {
                                    txtBarCode.Text = string.Empty;
                                    return;
                                }
                            }

                            // ImportRow copies the lookup row into dt with its values and leaves
                            // the lookup table unchanged.
                            dt.ImportRow(r);

                            // Clearing re-raises TextChanged, which the gate ends at once.
                            txtBarCode.Text = string.Empty;
                        }

                        // Rebinding refreshes the grid, and TotalRow then recomputes the count and
                        // sum into the labels and m_amount.
                        bindingSourceCoupon.DataSource = dt;
                        dgvCoupon.DataSource = bindingSourceCoupon;
                        TotalRow(dgvCoupon);
                        //列置顶
                        for (int i = 0; i < dgvCoupon.RowCount; i++)
                        {
                            // Compares with the local barcode because the box was already cleared,
                            // and selects the newly added row's cell.
                            if (dgvCoupon.Rows[i].Cells["colBarCode"].Value.ToString().Equals(barcode))
                            {
                                dgvCoupon.Rows[i].Cells["colBarCode"].Selected = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show("你所输入条形码的代金券不存在或未激活!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        txtBarCode.Text = string.Empty;
                    }
                }
                else
                {

                    // The special code bypasses the lookup table and every check above. A row is
                    // built by hand with an empty VIP number and a price of 0.9, and the grid is
                    // refreshed the same way.
                    DataRow dr = dt.NewRow();
                    dr["CouponDtlID"] = Guid.Empty;
                    dr["VipNo"] = "";
                    dr["BarCode"] = "666666661234";
                    dr["Price"] = "0.9";
                    dr["Status"] = "已激活";
                    dr["BillNo"] = "";
                    dr["CouponID"] = "ECD52124-933F-4E98-A4DC-967A5538B1E5";

                    dt.Rows.Add(dr);

                    bindingSourceCoupon.DataSource = dt;
                    dgvCoupon.DataSource = bindingSourceCoupon;
                    TotalRow(dgvCoupon);
                    //列置顶
                    for (int i = 0; i < dgvCoupon.RowCount; i++)
                    {
                        if (dgvCoupon.Rows[i].Cells["colBarCode"].Value.ToString().Equals(txtBarCode.Text.Trim()))
                        {
                            dgvCoupon.Rows[i].Cells["colBarCode"].Selected = true;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 计算合计数量及金额
        /// </summary>
        private void TotalRow(DataGridView dgv)
        {
            decimal TotalPrice = 0.0M;

            // Sums the grid's colPrice cells rather than dt, so the grid must be rebound first. An
            // empty grid yields a sum of 0 and a count of 0.
            for (int i = 0; i < dgv.RowCount; i++)
            {
                TotalPrice += Convert.ToDecimal(dgv.Rows[i].Cells["colPrice"].Value);
            }
            this.lblAmount.Text = "总额：" + TotalPrice.ToString();
            this.lblBarCodeCount.Text = "总数：" + dgv.RowCount.ToString();
            // Writing m_amount here makes Amount the sum of entered coupons, which the next
            // eight-zero scan checks against its cap.
            m_amount = TotalPrice;
        }


        //列宽变化
        private void dgvCoupon_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Keeps the status strip labels lined up under their columns: the count under
            // barcodes, the sum under prices, and the caption under the row headers.
            if (e.Column.Name == "colBarCode")
            {
                this.lblBarCodeCount.Width = e.Column.Width;
            }

            if (e.Column.Name == "colPrice")
            {
                this.lblAmount.Width = e.Column.Width;
            }
        }
        //表头变化
        private void dgvCoupon_RowHeadersWidthChanged(object sender, EventArgs e)
        {
            this.lblTotal.Width = this.dgvCoupon.RowHeadersWidth;
        }

        //窗口关闭时隐藏
        private void FrmCouponPay_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancelling the close and hiding keeps the instance, dt and the lookup table alive,
            // so Dt still holds the entered coupons after the window is closed.
            e.Cancel = true;
            this.Hide();
        }

        //删除一行记录
        private void btnDel_Click(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                // Needs a selected row; the barcode is read from the current row.
                if (dgvCoupon.SelectedRows.Count > 0)
                {
                    string barCode = dgvCoupon.CurrentRow.Cells["colBarCode"].Value.ToString().Trim();

                    // Cancel is the default button, so pressing Enter does not delete.
                    DialogResult dr = MessageBox.Show("确定要删除条形码为：'" + barCode + "'的代金券吗？", "操作提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                    if (dr == DialogResult.OK)
                    {
                        // Every dt row with that barcode is removed, then the grid is rebound and
                        // the totals are recomputed. Any exception is shown in a message, and the
                        // cursor is reset in finally.
                        DataRow[] drs = dt.Select("BarCode='" + barCode.Replace("'", "''") + "'");
                        if (drs.Length > 0)
                        {
                            foreach (DataRow row in drs)
                            {
                                dt.Rows.Remove(row);
                            }
                            bindingSourceCoupon.DataSource = dt;
                            dgvCoupon.DataSource = bindingSourceCoupon;

                            TotalRow(dgvCoupon);
                        }
                        else
                        {
                            MessageBox.Show("你所指定的条形码不存在!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("删除失败。\r\n" + ex.Message, "操作提示", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        //右键删除
        private void delToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Context-menu delete takes the same path as the toolbar button.
            this.btnDel_Click(sender, e);
        }

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.BindingNavigator bindingNavigatorCoupon;
        private System.Windows.Forms.ToolStripLabel bindingNavigatorCountItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveFirstItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMovePreviousItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator;
        private System.Windows.Forms.ToolStripTextBox bindingNavigatorPositionItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator1;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveNextItem;
        private System.Windows.Forms.ToolStripButton bindingNavigatorMoveLastItem;
        private System.Windows.Forms.ToolStripSeparator bindingNavigatorSeparator2;
        private System.Windows.Forms.StatusStrip statusStripCoupon;
        private System.Windows.Forms.ToolStripButton btnDel;
        private System.Windows.Forms.DataGridView dgvCoupon;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCouponDtlID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colVipNo1;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBarCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPrice;
        private System.Windows.Forms.DataGridViewTextBoxColumn colStatus;
        private System.Windows.Forms.BindingSource bindingSourceCoupon;
        private System.Windows.Forms.ToolStripStatusLabel lblTotal;
        private System.Windows.Forms.ToolStripStatusLabel lblBarCodeCount;
        private System.Windows.Forms.ToolStripStatusLabel lblAmount;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripCoupon;
        private System.Windows.Forms.ToolStripMenuItem delToolStripMenuItem;
        private System.Windows.Forms.ToolStripLabel lblBarCode;
        private System.Windows.Forms.ToolStripTextBox txtBarCode;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout. The bottom navigator carries paging, delete and the barcode
        /// box, whose input is lower-cased and whose TextChanged drives each scan. The grid is
        /// read-only with single full-row selection, and its ID, VIP and status columns are hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmCouponPay));
            this.bindingNavigatorCoupon = new System.Windows.Forms.BindingNavigator(this.components);
            this.bindingSourceCoupon = new System.Windows.Forms.BindingSource(this.components);
            this.bindingNavigatorCountItem = new System.Windows.Forms.ToolStripLabel();
            this.bindingNavigatorMoveFirstItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMovePreviousItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorPositionItem = new System.Windows.Forms.ToolStripTextBox();
            this.bindingNavigatorSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.bindingNavigatorMoveNextItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorMoveLastItem = new System.Windows.Forms.ToolStripButton();
            this.bindingNavigatorSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.btnDel = new System.Windows.Forms.ToolStripButton();
            this.lblBarCode = new System.Windows.Forms.ToolStripLabel();
            this.txtBarCode = new System.Windows.Forms.ToolStripTextBox();
            this.statusStripCoupon = new System.Windows.Forms.StatusStrip();
            this.lblTotal = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblBarCodeCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblAmount = new System.Windows.Forms.ToolStripStatusLabel();
            this.dgvCoupon = new System.Windows.Forms.DataGridView();
            this.colCouponDtlID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colVipNo1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBarCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colPrice = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colStatus = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.contextMenuStripCoupon = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.delToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorCoupon)).BeginInit();
            this.bindingNavigatorCoupon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCoupon)).BeginInit();
            this.statusStripCoupon.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCoupon)).BeginInit();
            this.contextMenuStripCoupon.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingNavigatorCoupon
            // 
            this.bindingNavigatorCoupon.AddNewItem = null;
            this.bindingNavigatorCoupon.AutoSize = false;
            this.bindingNavigatorCoupon.BindingSource = this.bindingSourceCoupon;
            this.bindingNavigatorCoupon.CountItem = this.bindingNavigatorCountItem;
            this.bindingNavigatorCoupon.DeleteItem = null;
            this.bindingNavigatorCoupon.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bindingNavigatorCoupon.ImeMode = System.Windows.Forms.ImeMode.Disable;
            this.bindingNavigatorCoupon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bindingNavigatorMoveFirstItem,
            this.bindingNavigatorMovePreviousItem,
            this.bindingNavigatorSeparator,
            this.bindingNavigatorPositionItem,
            this.bindingNavigatorCountItem,
            this.bindingNavigatorSeparator1,
            this.bindingNavigatorMoveNextItem,
            this.bindingNavigatorMoveLastItem,
            this.bindingNavigatorSeparator2,
            this.btnDel,
            this.lblBarCode,
            this.txtBarCode});
            this.bindingNavigatorCoupon.Location = new System.Drawing.Point(0, 392);
            this.bindingNavigatorCoupon.MoveFirstItem = this.bindingNavigatorMoveFirstItem;
            this.bindingNavigatorCoupon.MoveLastItem = this.bindingNavigatorMoveLastItem;
            this.bindingNavigatorCoupon.MoveNextItem = this.bindingNavigatorMoveNextItem;
            this.bindingNavigatorCoupon.MovePreviousItem = this.bindingNavigatorMovePreviousItem;
            this.bindingNavigatorCoupon.Name = "bindingNavigatorCoupon";
            this.bindingNavigatorCoupon.PositionItem = this.bindingNavigatorPositionItem;
            this.bindingNavigatorCoupon.Size = new System.Drawing.Size(624, 50);
            this.bindingNavigatorCoupon.TabIndex = 0;
            this.bindingNavigatorCoupon.Text = "bindingNavigator1";
            // 
            // bindingNavigatorCountItem
            // 
            this.bindingNavigatorCountItem.Name = "bindingNavigatorCountItem";
            this.bindingNavigatorCountItem.Size = new System.Drawing.Size(32, 47);
            this.bindingNavigatorCountItem.Text = "/ {0}";
            this.bindingNavigatorCountItem.ToolTipText = "总项数";
            // 
            // bindingNavigatorMoveFirstItem
            // 
            this.bindingNavigatorMoveFirstItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveFirstItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveFirstItem.Image")));
            this.bindingNavigatorMoveFirstItem.Name = "bindingNavigatorMoveFirstItem";
            this.bindingNavigatorMoveFirstItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveFirstItem.Size = new System.Drawing.Size(23, 47);
            this.bindingNavigatorMoveFirstItem.Text = "移到第一条记录";
            // 
            // bindingNavigatorMovePreviousItem
            // 
            this.bindingNavigatorMovePreviousItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMovePreviousItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMovePreviousItem.Image")));
            this.bindingNavigatorMovePreviousItem.Name = "bindingNavigatorMovePreviousItem";
            this.bindingNavigatorMovePreviousItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMovePreviousItem.Size = new System.Drawing.Size(23, 47);
            this.bindingNavigatorMovePreviousItem.Text = "移到上一条记录";
            // 
            // bindingNavigatorSeparator
            // 
            this.bindingNavigatorSeparator.Name = "bindingNavigatorSeparator";
            this.bindingNavigatorSeparator.Size = new System.Drawing.Size(6, 50);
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
            this.bindingNavigatorSeparator1.Size = new System.Drawing.Size(6, 50);
            // 
            // bindingNavigatorMoveNextItem
            // 
            this.bindingNavigatorMoveNextItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveNextItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveNextItem.Image")));
            this.bindingNavigatorMoveNextItem.Name = "bindingNavigatorMoveNextItem";
            this.bindingNavigatorMoveNextItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveNextItem.Size = new System.Drawing.Size(23, 47);
            this.bindingNavigatorMoveNextItem.Text = "移到下一条记录";
            // 
            // bindingNavigatorMoveLastItem
            // 
            this.bindingNavigatorMoveLastItem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bindingNavigatorMoveLastItem.Image = ((System.Drawing.Image)(resources.GetObject("bindingNavigatorMoveLastItem.Image")));
            this.bindingNavigatorMoveLastItem.Name = "bindingNavigatorMoveLastItem";
            this.bindingNavigatorMoveLastItem.RightToLeftAutoMirrorImage = true;
            this.bindingNavigatorMoveLastItem.Size = new System.Drawing.Size(23, 47);
            this.bindingNavigatorMoveLastItem.Text = "移到最后一条记录";
            // 
            // bindingNavigatorSeparator2
            // 
            this.bindingNavigatorSeparator2.Name = "bindingNavigatorSeparator2";
            this.bindingNavigatorSeparator2.Size = new System.Drawing.Size(6, 50);
            // 
            // btnDel
            // 
            this.btnDel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.btnDel.Image = global::PosClient.Properties.Resources.del3;
            this.btnDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDel.Name = "btnDel";
            this.btnDel.Size = new System.Drawing.Size(52, 47);
            this.btnDel.Text = "删除";
            this.btnDel.Click += new System.EventHandler(this.btnDel_Click);
            // 
            // lblBarCode
            // 
            this.lblBarCode.Name = "lblBarCode";
            this.lblBarCode.Size = new System.Drawing.Size(47, 47);
            this.lblBarCode.Text = "条形码:";
            // 
            // txtBarCode
            // 
            this.txtBarCode.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.txtBarCode.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.txtBarCode.Name = "txtBarCode";
            this.txtBarCode.Size = new System.Drawing.Size(200, 50);
            this.txtBarCode.TextChanged += new System.EventHandler(this.txtBarCode_TextChanged);
            // 
            // statusStripCoupon
            // 
            this.statusStripCoupon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblTotal,
            this.lblBarCodeCount,
            this.lblAmount});
            this.statusStripCoupon.Location = new System.Drawing.Point(0, 370);
            this.statusStripCoupon.Name = "statusStripCoupon";
            this.statusStripCoupon.Size = new System.Drawing.Size(624, 22);
            this.statusStripCoupon.TabIndex = 2;
            this.statusStripCoupon.Text = "statusStrip1";
            // 
            // lblTotal
            // 
            this.lblTotal.AutoSize = false;
            this.lblTotal.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblTotal.Font = new System.Drawing.Font("微软雅黑", 9F, System.Drawing.FontStyle.Bold);
            this.lblTotal.Name = "lblTotal";
            this.lblTotal.Size = new System.Drawing.Size(41, 17);
            this.lblTotal.Text = "合计:";
            // 
            // lblBarCodeCount
            // 
            this.lblBarCodeCount.AutoSize = false;
            this.lblBarCodeCount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblBarCodeCount.Name = "lblBarCodeCount";
            this.lblBarCodeCount.Size = new System.Drawing.Size(100, 17);
            this.lblBarCodeCount.Text = "总数：";
            // 
            // lblAmount
            // 
            this.lblAmount.AutoSize = false;
            this.lblAmount.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Size = new System.Drawing.Size(100, 17);
            this.lblAmount.Text = "总额：";
            // 
            // dgvCoupon
            // 
            this.dgvCoupon.AllowUserToAddRows = false;
            this.dgvCoupon.AllowUserToDeleteRows = false;
            this.dgvCoupon.AllowUserToOrderColumns = true;
            this.dgvCoupon.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvCoupon.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colCouponDtlID,
            this.colVipNo1,
            this.colBarCode,
            this.colPrice,
            this.colStatus});
            this.dgvCoupon.ContextMenuStrip = this.contextMenuStripCoupon;
            this.dgvCoupon.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvCoupon.Location = new System.Drawing.Point(0, 0);
            this.dgvCoupon.MultiSelect = false;
            this.dgvCoupon.Name = "dgvCoupon";
            this.dgvCoupon.ReadOnly = true;
            this.dgvCoupon.RowTemplate.Height = 23;
            this.dgvCoupon.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvCoupon.Size = new System.Drawing.Size(624, 370);
            this.dgvCoupon.TabIndex = 3;
            this.dgvCoupon.RowPostPaint += new System.Windows.Forms.DataGridViewRowPostPaintEventHandler(this.dgvCoupon_RowPostPaint);
            this.dgvCoupon.RowHeadersWidthChanged += new System.EventHandler(this.dgvCoupon_RowHeadersWidthChanged);
            this.dgvCoupon.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgvCoupon_ColumnWidthChanged);
            // 
            // colCouponDtlID
            // 
            this.colCouponDtlID.DataPropertyName = "CouponDtlID";
            this.colCouponDtlID.HeaderText = "CouponDtlID";
            this.colCouponDtlID.Name = "colCouponDtlID";
            this.colCouponDtlID.ReadOnly = true;
            this.colCouponDtlID.Visible = false;
            // 
            // colVipNo1
            // 
            this.colVipNo1.DataPropertyName = "VipNo";
            this.colVipNo1.HeaderText = "Vip号码";
            this.colVipNo1.Name = "colVipNo1";
            this.colVipNo1.ReadOnly = true;
            this.colVipNo1.Visible = false;
            // 
            // colBarCode
            // 
            this.colBarCode.DataPropertyName = "BarCode";
            this.colBarCode.HeaderText = "条形码";
            this.colBarCode.Name = "colBarCode";
            this.colBarCode.ReadOnly = true;
            // 
            // colPrice
            // 
            this.colPrice.DataPropertyName = "Price";
            this.colPrice.HeaderText = "金额";
            this.colPrice.Name = "colPrice";
            this.colPrice.ReadOnly = true;
            // 
            // colStatus
            // 
            this.colStatus.DataPropertyName = "status";
            this.colStatus.HeaderText = "状态";
            this.colStatus.Name = "colStatus";
            this.colStatus.ReadOnly = true;
            this.colStatus.Visible = false;
            // 
            // contextMenuStripCoupon
            // 
            this.contextMenuStripCoupon.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.delToolStripMenuItem});
            this.contextMenuStripCoupon.Name = "contextMenuStripCoupon";
            this.contextMenuStripCoupon.Size = new System.Drawing.Size(101, 26);
            // 
            // delToolStripMenuItem
            // 
            this.delToolStripMenuItem.Image = global::PosClient.Properties.Resources.del3;
            this.delToolStripMenuItem.Name = "delToolStripMenuItem";
            this.delToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
            this.delToolStripMenuItem.Text = "删除";
            this.delToolStripMenuItem.Click += new System.EventHandler(this.delToolStripMenuItem_Click);
            // 
            // FrmCouponPay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(624, 442);
            this.Controls.Add(this.dgvCoupon);
            this.Controls.Add(this.statusStripCoupon);
            this.Controls.Add(this.bindingNavigatorCoupon);
            this.Name = "FrmCouponPay";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "代金券支付";
            this.Load += new System.EventHandler(this.FrmCouponPay_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FrmCouponPay_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.bindingNavigatorCoupon)).EndInit();
            this.bindingNavigatorCoupon.ResumeLayout(false);
            this.bindingNavigatorCoupon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceCoupon)).EndInit();
            this.statusStripCoupon.ResumeLayout(false);
            this.statusStripCoupon.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvCoupon)).EndInit();
            this.contextMenuStripCoupon.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public DataTable Dt
        {
            // Returns the same table the grid binds to, so additions and deletions show here at
            // once.
            get { return dt; }
        }
    }
}
