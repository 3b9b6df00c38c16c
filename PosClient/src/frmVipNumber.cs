/*
 * Displays one member card's details read-only. The constructor only stores the trimmed card
 * number; the Load handler then calls LoadVipInfo, which queries AttendClass.GetVIPDetailInfo and
 * fills text boxes placed by AddField. A missing record or any error is reported in red in lblInfo
 * rather than thrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Chill.Framework.Common;

namespace PosClient
{
    /// <summary>
    /// 会员详细资料：由 FrmRpt 的会员报表双击一行打开，只读显示一张会员卡的资料。
    /// 数据来自 AttendClass.GetVIPDetailInfo（UP_vipInfo_GetVipData_SelectByVipNo）。
    /// </summary>
    public class frmVipNumber : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private Label lblTitle;
        private Label lblInfo;
        private Button btnClose;
        private TextBox txtCardNo, txtCnName, txtPhone, txtIDCard, txtBirthday, txtSex, txtAddress,
            txtEmail, txtPrePoints, txtCurrPoints, txtCurrMonth, txtCardType, txtShop, txtStatus;
        /// <summary>会员卡号</summary>
        private string cardNo;

        public frmVipNumber(string cardNo)
        {
            InitializeComponent();
            // Null becomes an empty string, so LoadVipInfo can test Length directly; an empty
            // number then ends in the not-found message.
            this.cardNo = (cardNo ?? "").Trim();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null) components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Index 13 is left empty. The address, at index 14, gets its own row below both columns
        /// and is widened to 460 so that it spans them.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTitle = new System.Windows.Forms.Label();
            this.lblInfo = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // lblTitle
            this.lblTitle.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Bold);
            this.lblTitle.Location = new System.Drawing.Point(12, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(540, 24);
            this.lblTitle.Text = "会员基本资料";
            this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 两列：左列 0-6，右列 7-13
            this.txtCardNo = AddField("会员卡号：", 0);
            this.txtCnName = AddField("姓    名：", 1);
            this.txtPhone = AddField("电    话：", 2);
            this.txtIDCard = AddField("身份证号：", 3);
            this.txtBirthday = AddField("生    日：", 4);
            this.txtSex = AddField("性    别：", 5);
            this.txtEmail = AddField("电子邮箱：", 6);
            this.txtPrePoints = AddField("上期积分：", 7);
            this.txtCurrPoints = AddField("本期积分：", 8);
            this.txtCurrMonth = AddField("积分月份：", 9);
            this.txtCardType = AddField("卡 类 型：", 10);
            this.txtShop = AddField("所属门店：", 11);
            this.txtStatus = AddField("抽奖状态：", 12);
            this.txtAddress = AddField("地    址：", 14);
            this.txtAddress.Width = 460;
            // lblInfo
            this.lblInfo.ForeColor = System.Drawing.Color.Red;
            this.lblInfo.Location = new System.Drawing.Point(12, 276);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(440, 20);
            // btnClose
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Location = new System.Drawing.Point(477, 273);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 23);
            this.btnClose.TabIndex = 100;
            this.btnClose.Text = "关闭(&C)";
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // frmVipNumber
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(564, 306);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmVipNumber";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "会员详细信息";
            this.Load += new System.EventHandler(this.frmVipNumber_Load);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 加一个标签和只读文本框。index 0-6 在左列，7-13 在右列，14 起占整行。
        /// </summary>
        private TextBox AddField(string caption, int index)
        {
            // Worked example: index 9 gives column 1, row 2, so the label sits at (292, 100) and
            // the text box at (372, 100). Index 14 gives column 0, row 7, at y = 240.
            int col = index < 14 ? index / 7 : 0;
            int row = index < 14 ? index % 7 : 7 + (index - 14);
            Label lbl = new Label();
            lbl.Location = new Point(12 + col * 280, 44 + row * 28);
            lbl.Size = new Size(80, 21);
            lbl.Text = caption;
            lbl.TextAlign = ContentAlignment.MiddleRight;
            TextBox txt = new TextBox();
            txt.Location = new Point(92 + col * 280, 44 + row * 28);
            txt.Size = new Size(180, 21);
            txt.ReadOnly = true;
            // Keeps the read-only boxes white instead of the greyed colour WinForms gives
            // read-only text boxes.
            txt.BackColor = SystemColors.Window;
            // Tab order follows the index: down the left column, then the right, then the address,
            // with the close button (TabIndex 100) last.
            txt.TabIndex = index;
            this.Controls.Add(lbl);
            this.Controls.Add(txt);
            return txt;
        }

        private void frmVipNumber_Load(object sender, EventArgs e)
        {
            try
            {
                // Catches errors from both the query and the decryption, so the form still opens
                // and shows the reason.
                if (!LoadVipInfo()) lblInfo.Text = "未找到会员卡号为 " + cardNo + " 的会员资料";
            }
            catch (Exception ex)
            {
                lblInfo.Text = "读取会员资料失败：" + ex.Message;
            }
        }

        /// <summary>
        /// 读取并显示会员资料；找不到时返回 false。姓名、电话可能加密保存，显示时解密。
        /// </summary>
        public bool LoadVipInfo()
        {
            // The requested number is shown first, so it stays visible even when the lookup fails.
            txtCardNo.Text = cardNo;
            if (cardNo.Length == 0) return false;
            DataTable dt = AttendClass.GetVIPDetailInfo(cardNo);
            if (dt == null || dt.Rows.Count < 1) return false;
            // Only the first row is used if the query returns several.
            DataRow dr = dt.Rows[0];
            txtCardNo.Text = Col(dr, "CardNo");
            txtCnName.Text = Security.Decrypt(Col(dr, "CnName"));
            txtPhone.Text = Security.Decrypt(Col(dr, "Phone"));
            txtIDCard.Text = Col(dr, "IDCard");
            txtBirthday.Text = Col(dr, "Birthday");
            txtSex.Text = Col(dr, "Sex");
            txtEmail.Text = Col(dr, "Email");
            txtAddress.Text = Col(dr, "Address");
            txtPrePoints.Text = Col(dr, "PrePoints");
            txtCurrPoints.Text = Col(dr, "CurrPoints");
            txtCurrMonth.Text = Col(dr, "CurrMonth");
            txtCardType.Text = Col(dr, "vip_cardtype");
            string shop = Col(dr, "ShopName");
            // Falls back to the shop number when the shop name is missing or empty.
            txtShop.Text = shop.Length > 0 ? shop : Col(dr, "shp_no");
            // Only the text "1" counts as drawn; any other value, or a missing column, shows as
            // not drawn.
            txtStatus.Text = Col(dr, "Status") == "1" ? "已抽奖" : "未抽奖";
            return true;
        }

        /// <summary>列的文本，列不存在或为空时为空串</summary>
        private static string Col(DataRow dr, string name)
        {
            // A missing column or a DBNull value both give "", so a result set lacking a column
            // still loads.
            if (!dr.Table.Columns.Contains(name) || dr[name] == DBNull.Value) return "";
            return dr[name].ToString().Trim();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
