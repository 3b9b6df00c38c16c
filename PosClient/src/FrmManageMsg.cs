/*
 * Lists messages in a grid and shows the selected one in full below it. On load, LoadList merges
 * the operator's messages of the given type with those addressed to the shop under type 0, then
 * binds the first table. Both SelectionChanged and the end of LoadList call ShowCurrent, which
 * returns early when the current row is the one already shown. ShowCurrent prefers a fresh record
 * read by Id and falls back to the grid row's own columns.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Melrorel.Pos.Data;
using Melrorel.Pos.Data.Model;

namespace PosClient
{
    /// <summary>
    /// 留言管理：列出某一类型的留言，选中一行显示整条留言。
    /// </summary>
    public class FrmManageMsg : System.Windows.Forms.Form
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private DataGridView dgvMsg;
        private DataGridViewTextBoxColumn colDate;
        private DataGridViewTextBoxColumn colSend;
        private DataGridViewTextBoxColumn colRcv;
        private DataGridViewTextBoxColumn colMsg;
        private DataGridViewTextBoxColumn colCallBack;
        private Label lblContent;
        private TextBox txtMsg;
        private Button btnClose;
        // 留言类型（与 Message.Type 相同，留言簿为 1）
        private int msgType;
        // 文本框中正在显示的行
        private DataRow shownRow;

        public FrmManageMsg(int type)
        {
            msgType = type;
            //
            // Windows 窗体设计器支持所必需的
            //
            InitializeComponent();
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.dgvMsg = new System.Windows.Forms.DataGridView();
            this.colDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSend = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colRcv = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMsg = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCallBack = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lblContent = new System.Windows.Forms.Label();
            this.txtMsg = new System.Windows.Forms.TextBox();
            this.btnClose = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMsg)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvMsg
            // 
            this.dgvMsg.AllowUserToAddRows = false;
            this.dgvMsg.AllowUserToDeleteRows = false;
            this.dgvMsg.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMsg.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colDate,
            this.colSend,
            this.colRcv,
            this.colMsg,
            this.colCallBack});
            this.dgvMsg.Location = new System.Drawing.Point(7, 7);
            this.dgvMsg.MultiSelect = false;
            this.dgvMsg.Name = "dgvMsg";
            this.dgvMsg.ReadOnly = true;
            this.dgvMsg.RowHeadersVisible = false;
            this.dgvMsg.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvMsg.Size = new System.Drawing.Size(586, 230);
            this.dgvMsg.TabIndex = 0;
            this.dgvMsg.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgvMsg_CellFormatting);
            this.dgvMsg.SelectionChanged += new System.EventHandler(this.dgvMsg_SelectionChanged);
            // 
            // colDate
            // 
            this.colDate.DataPropertyName = "msgDate";
            this.colDate.DefaultCellStyle.Format = "yyyy-MM-dd HH:mm";
            this.colDate.HeaderText = "日期";
            this.colDate.Name = "colDate";
            this.colDate.ReadOnly = true;
            this.colDate.Width = 120;
            // 
            // colSend
            // 
            this.colSend.DataPropertyName = "MsgSend";
            this.colSend.HeaderText = "发送者";
            this.colSend.Name = "colSend";
            this.colSend.ReadOnly = true;
            this.colSend.Width = 80;
            // 
            // colRcv
            // 
            this.colRcv.DataPropertyName = "MsgRcv";
            this.colRcv.HeaderText = "接收者";
            this.colRcv.Name = "colRcv";
            this.colRcv.ReadOnly = true;
            this.colRcv.Width = 80;
            // 
            // colMsg
            // 
            this.colMsg.DataPropertyName = "Msg";
            this.colMsg.HeaderText = "留言内容";
            this.colMsg.Name = "colMsg";
            this.colMsg.ReadOnly = true;
            this.colMsg.Width = 240;
            // 
            // colCallBack
            // 
            this.colCallBack.DataPropertyName = "IsCallBack";
            this.colCallBack.HeaderText = "回信";
            this.colCallBack.Name = "colCallBack";
            this.colCallBack.ReadOnly = true;
            this.colCallBack.Width = 50;
            // 
            // lblContent
            // 
            this.lblContent.Location = new System.Drawing.Point(7, 244);
            this.lblContent.Name = "lblContent";
            this.lblContent.Size = new System.Drawing.Size(120, 18);
            this.lblContent.TabIndex = 1;
            this.lblContent.Text = "留言内容：";
            // 
            // txtMsg
            // 
            this.txtMsg.Location = new System.Drawing.Point(7, 264);
            this.txtMsg.Multiline = true;
            this.txtMsg.Name = "txtMsg";
            this.txtMsg.ReadOnly = true;
            this.txtMsg.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMsg.Size = new System.Drawing.Size(586, 130);
            this.txtMsg.TabIndex = 2;
            this.txtMsg.Text = "";
            // 
            // btnClose
            // 
            this.btnClose.Location = new System.Drawing.Point(518, 400);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 3;
            this.btnClose.Text = "关闭 (&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // FrmManageMsg
            // 
            this.AutoScale = false;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(600, 430);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.txtMsg);
            this.Controls.Add(this.lblContent);
            this.Controls.Add(this.dgvMsg);
            this.MaximizeBox = false;
            this.Name = "FrmManageMsg";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "留言管理";
            this.Load += new System.EventHandler(this.FrmManageMsg_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMsg)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        private void FrmManageMsg_Load(object sender, System.EventArgs e)
        {
            LoadList();
        }

        /// <summary>
        /// 读取当前操作员该类型的留言和总部发给本店的留言（UP_Message_GetList @UserId, @Type）。
        /// </summary>
        private void LoadList()
        {
            try
            {
                Melrorel.Pos.Data.Model.Message message = new Melrorel.Pos.Data.Model.Message();
                DataSet ds = message.GetList(msgType, CommonHelper.UserName);
                // 总部发给本店的留言（下载时 Type 为 0，接收者为店铺编号）
                ds.Merge(message.GetList(0, CommonHelper.ShpNo));
                // The grid uses the designer columns, bound through DataPropertyName;
                // auto-generation would add a column for every other field of the table.
                dgvMsg.AutoGenerateColumns = false;
                // Cleared before rebinding so the first current row of the new table is always
                // drawn.
                shownRow = null;
                dgvMsg.DataSource = ds.Tables.Count > 0 ? ds.Tables[0] : null;
            }
            catch
            {
                MessageBox.Show("读取留言失败!");
            }
            // Runs even after a failed read, so the text box shows whatever row is still current,
            // or is cleared when there is none.
            ShowCurrent();
        }

        private void dgvMsg_SelectionChanged(object sender, System.EventArgs e)
        {
            ShowCurrent();
        }

        // 回信标志显示为“是/否”
        private void dgvMsg_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Only the callback column is rewritten, and null or DBNull cells keep their default
            // formatting; e.g. 1 or True shows 是 and 0 shows 否.
            if (e.ColumnIndex == colCallBack.Index && e.Value != null && e.Value != DBNull.Value)
            {
                string callBack = Convert.ToString(e.Value);
                e.Value = (callBack == "1" || callBack.ToLower() == "true") ? "是" : "否";
                e.FormattingApplied = true;
            }
        }

        /// <summary>
        /// 在文本框中显示选中的整条留言；有 Id 时按 Id 重新读取，读不到则用该行的内容。
        /// </summary>
        private void ShowCurrent()
        {
            DataRowView drv = dgvMsg.CurrentRow == null ? null : dgvMsg.CurrentRow.DataBoundItem as DataRowView;
            DataRow row = drv == null ? null : drv.Row;
            // Binding and repeated selection events can report the same row again; returning here
            // avoids a second database read for it.
            if (row == shownRow)
            {
                return;
            }
            shownRow = row;
            if (row == null)
            {
                txtMsg.Text = "";
                return;
            }
            Melrorel.Pos.Data.Model.Message model = null;
            // The lookup is skipped for rows with no Id column or a null Id. An exception from
            // GetModel is swallowed and treated as not found.
            if (row.Table.Columns.Contains("Id") && row["Id"] != DBNull.Value)
            {
                try
                {
                    model = new Melrorel.Pos.Data.Model.Message().GetModel(Convert.ToInt32(row["Id"]));
                }
                catch
                {
                    model = null;
                }
            }
            if (model == null)
            {
                model = new Melrorel.Pos.Data.Model.Message();
                // A null date leaves msgDate at the new model's default, and that default is what
                // the text then prints.
                if (row.Table.Columns.Contains("msgDate") && row["msgDate"] != DBNull.Value)
                {
                    model.msgDate = Convert.ToDateTime(row["msgDate"]);
                }
                model.MsgSend = ColumnText(row, "MsgSend");
                model.MsgRcv = ColumnText(row, "MsgRcv");
                model.Msg = ColumnText(row, "Msg");
                string callBack = ColumnText(row, "IsCallBack");
                // Uses the same 1/true test as the grid formatting, so the grid and the text box
                // agree.
                model.IsCallBack = (callBack == "1" || callBack.ToLower() == "true") ? 1 : 0;
            }
            txtMsg.Text = "日期：" + model.msgDate.ToString("yyyy-MM-dd HH:mm:ss") + "\r\n"
                + "发送者：" + model.MsgSend + "\r\n"
                + "接收者：" + model.MsgRcv + "\r\n"
                + "回信：" + (model.IsCallBack == 1 ? "是" : "否") + "\r\n"
                + "\r\n" + model.Msg;
        }

        private static string ColumnText(DataRow row, string column)
        {
            // A missing column yields empty text, and so does a DBNull value, since its ToString
            // is empty.
            return row.Table.Columns.Contains(column) ? row[column].ToString() : "";
        }

        private void btnClose_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
