/*
 * Prepaid-sale checkout dialog. The constructor stores the sale fields, fills the read-only boxes
 * and proposes the whole amount due as cash. AmountDue is recomputed from the stored discounted
 * total and deposit each time it is read. Any edit to the cash or card box recomputes the change
 * through ShowChange. On OK, TryMoney parses the input, CheckPay validates it and SavePay writes
 * it: the sale and its lines are saved, then the sale's status, saller and card flag are updated.
 * IsPayFinish confirms the result before CommonHelper.IsPay is set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Chill.Framework.Common;

namespace PosClient
{
	/// <summary>
	/// 预售结账：显示应付金额(折后金额减已付订金)，输入现金、刷卡金额，显示找零；
	/// 确定时把预售单(Sales.Flag=4)连同明细存为已付清(Status=POSTED)，并置 CommonHelper.IsPay。
	/// </summary>
	public class FrmPrePay : System.Windows.Forms.Form
	{
		/// <summary>
		/// Kept as the caller passed them; amounts are converted with Validator.ConvertToDecimal
		/// each time they are used.
		/// </summary>
		private string saleNo, sumMoney, agio, agioMoney, vipNo, remark, totalPoints, prePayMoney, customerName, mobile;
		private DataTable detail;

		#region 设计器产生的变量
		private System.Windows.Forms.Label lblSaleNo;
		private System.Windows.Forms.Label lblSumMoney;
		private System.Windows.Forms.Label lblAgio;
		private System.Windows.Forms.Label lblAgioMoney;
		private System.Windows.Forms.Label lblPrePay;
		private System.Windows.Forms.Label lblDue;
		private System.Windows.Forms.Label lblCash;
		private System.Windows.Forms.Label lblCard;
		private System.Windows.Forms.Label lblChange;
		private System.Windows.Forms.TextBox txtSaleNo;
		private System.Windows.Forms.TextBox txtSumMoney;
		private System.Windows.Forms.TextBox txtAgio;
		private System.Windows.Forms.TextBox txtAgioMoney;
		private System.Windows.Forms.TextBox txtPrePay;
		private System.Windows.Forms.TextBox txtDue;
		private System.Windows.Forms.TextBox txtCash;
		private System.Windows.Forms.TextBox txtCard;
		private System.Windows.Forms.TextBox txtChange;
		private System.Windows.Forms.Label lblInfo;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.ComponentModel.Container components = null;
		#endregion

		public FrmPrePay(string saleNo, string sumMoney, string agio, string agioMoney, DataTable detail,
			string vipNo, string remark, string totalPoints, string prePayMoney, string customerName, string mobile)
		{
			InitializeComponent();
			this.saleNo = saleNo; this.sumMoney = sumMoney; this.agio = agio; this.agioMoney = agioMoney;
			this.detail = detail; this.vipNo = vipNo; this.remark = remark; this.totalPoints = totalPoints;
			this.prePayMoney = prePayMoney; this.customerName = customerName; this.mobile = mobile;

			txtSaleNo.Text		= saleNo;
			txtSumMoney.Text	= Validator.ConvertToDecimal(sumMoney).ToString("0.00");
			txtAgio.Text		= agio;
			txtAgioMoney.Text	= Validator.ConvertToDecimal(agioMoney).ToString("0.00");
			txtPrePay.Text		= Validator.ConvertToDecimal(prePayMoney).ToString("0.00");
			txtDue.Text			= AmountDue.ToString("0.00");
			lblInfo.Text		= "VIP：" + vipNo + "    积分：" + totalPoints + "    顾客：" + customerName + " " + mobile;
			// Cash starts at the full amount due and card at 0, so the first change shown is 0.00.
			txtCash.Text		= AmountDue.ToString("0.00");
			txtCard.Text		= "0";
			ShowChange();
		}

		/// <summary>
		/// 应付金额 = 折后金额 - 已付订金(不小于 0)
		/// </summary>
		public decimal AmountDue
		{
			// e.g. a discounted 180.00 with a 200.00 deposit gives 0 rather than -20.00; with a
			// 50.00 deposit it gives 130.00.
			get { return Math.Max(0m, Validator.ConvertToDecimal(agioMoney) - Validator.ConvertToDecimal(prePayMoney)); }
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.lblSaleNo = new System.Windows.Forms.Label();
			this.lblSumMoney = new System.Windows.Forms.Label();
			this.lblAgio = new System.Windows.Forms.Label();
			this.lblAgioMoney = new System.Windows.Forms.Label();
			this.lblPrePay = new System.Windows.Forms.Label();
			this.lblDue = new System.Windows.Forms.Label();
			this.lblCash = new System.Windows.Forms.Label();
			this.lblCard = new System.Windows.Forms.Label();
			this.lblChange = new System.Windows.Forms.Label();
			this.txtSaleNo = new System.Windows.Forms.TextBox();
			this.txtSumMoney = new System.Windows.Forms.TextBox();
			this.txtAgio = new System.Windows.Forms.TextBox();
			this.txtAgioMoney = new System.Windows.Forms.TextBox();
			this.txtPrePay = new System.Windows.Forms.TextBox();
			this.txtDue = new System.Windows.Forms.TextBox();
			this.txtCash = new System.Windows.Forms.TextBox();
			this.txtCard = new System.Windows.Forms.TextBox();
			this.txtChange = new System.Windows.Forms.TextBox();
			this.lblInfo = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// 标签与文本框：每行一对，前六行只读
			// 
			Label[] labels = { lblSaleNo, lblSumMoney, lblAgio, lblAgioMoney, lblPrePay, lblDue, lblCash, lblCard, lblChange };
			TextBox[] boxes = { txtSaleNo, txtSumMoney, txtAgio, txtAgioMoney, txtPrePay, txtDue, txtCash, txtCard, txtChange };
			string[] names = { "lblSaleNo", "lblSumMoney", "lblAgio", "lblAgioMoney", "lblPrePay", "lblDue", "lblCash", "lblCard", "lblChange" };
			string[] texts = { "单　　号：", "总 金 额：", "折　　扣：", "折后金额：", "已付订金：", "应付金额：", "现　　金：", "刷　　卡：", "找　　零：" };
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Location = new System.Drawing.Point(16, 16 + i * 30);
				labels[i].Name = names[i];
				labels[i].Size = new System.Drawing.Size(80, 21);
				labels[i].Text = texts[i];
				labels[i].TextAlign = System.Drawing.ContentAlignment.MiddleRight;
				boxes[i].Location = new System.Drawing.Point(100, 16 + i * 30);
				boxes[i].Name = "txt" + names[i].Substring(3);
				boxes[i].Size = new System.Drawing.Size(200, 21);
				boxes[i].TabIndex = i;
				boxes[i].ReadOnly = i < 6 || i == 8;
				if (i > 0) boxes[i].TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
				this.Controls.Add(labels[i]);
				this.Controls.Add(boxes[i]);
			}
			this.txtDue.ForeColor = System.Drawing.Color.Red;
			this.txtChange.ForeColor = System.Drawing.Color.Blue;
			this.txtCash.TextChanged += new System.EventHandler(this.txtPay_TextChanged);
			this.txtCard.TextChanged += new System.EventHandler(this.txtPay_TextChanged);
			// 
			// lblInfo
			// 
			this.lblInfo.Location = new System.Drawing.Point(16, 286);
			this.lblInfo.Name = "lblInfo";
			this.lblInfo.Size = new System.Drawing.Size(300, 21);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(100, 316);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "确定(&O)";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(225, 316);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 25);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "取消(&C)";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// FrmPrePay
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnCancel;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(324, 352);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmPrePay";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "预售结账";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#region 结账

		/// <summary>
		/// 空文本为 0；不是数字或为负数时返回 false
		/// </summary>
		static bool TryMoney(string text, out decimal value)
		{
			// The out value is assigned first so every path sets it; a blank box counts as 0 and
			// succeeds.
			value = 0m;
			if (Validator.IsNullOrEmpty(text)) return true;
			// Text that does not parse, or a negative such as -5, returns false.
			return decimal.TryParse(text.Trim(), out value) && value >= 0m;
		}

		void ShowChange()
		{
			decimal cash, card;
			// e.g. with 130.00 due, cash 100 and card 50 show 20.00; an underpayment shows 0.00,
			// and invalid text in either box blanks the change.
			if (TryMoney(txtCash.Text, out cash) && TryMoney(txtCard.Text, out card))
				txtChange.Text = Math.Max(0m, cash + card - AmountDue).ToString("0.00");
			else
				txtChange.Text = "";
		}

		private void txtPay_TextChanged(object sender, System.EventArgs e)
		{
			ShowChange();
		}

		/// <summary>
		/// 检查付款金额；不合适时返回提示文字，合适时返回 null
		/// </summary>
		public string CheckPay(decimal cash, decimal card)
		{
			// The checks run in this order. With 130 due, card 150 is rejected even when cash is
			// 0, while cash 200 with card 0 passes.
			if (cash < 0m || card < 0m) return "金额不能为负数!";
			if (card > AmountDue) return "刷卡金额不能大于应付金额!";
			if (cash + card < AmountDue) return "付款金额不足!";
			return null;
		}

		/// <summary>
		/// 记录付款：预售单及明细重新存入 Sales(Flag=4)/SaleDetail，状态先为 NEW；
		/// 明细存好后再把 Status 改为 POSTED，并记下营业员(Saller)与是否刷卡(IsCreditCard)。
		/// 成功时置 CommonHelper.IsPay = true。不弹出对话框。
		/// </summary>
		public bool SavePay(decimal cash, decimal card)
		{
			// Repeats the check so a caller going straight to SavePay still cannot record an
			// invalid payment.
			if (CheckPay(cash, card) != null) return false;
			try
			{
				// Sums Quantity over the detail rows that are not deleted, since reading a deleted
				// row's current values throws.
				int quantity = 0;
				if (detail != null)
					foreach (DataRow row in detail.Rows)
						if (row.RowState != DataRowState.Deleted)
							quantity += Validator.ConvertInteger(row["Quantity"]);
				int flag = (int)PosClient.Configuration.SaleType.PreSale;

				PreSales sales = new PreSales();
				// The sale is saved first with status NEW; the UPDATE below moves it to POSTED
				// only after the detail lines have been added.
				sales.Add(saleNo, quantity, Validator.ConvertToDecimal(agio), Validator.ConvertToDecimal(agioMoney),
					CommonHelper.UserName, vipNo, remark, flag, Validator.ConvertToDecimal(sumMoney),
					customerName, mobile, PosClient.Configuration.StatusType.NEW.ToString(), Validator.ConvertToDecimal(prePayMoney));
				if (detail != null)
					sales.AddPreSaleDetail(saleNo, detail);

				SqlParameter[] parameters = {
						new SqlParameter("@Status", SqlDbType.NVarChar, 20),
						new SqlParameter("@Saller", SqlDbType.NVarChar, 50),
						new SqlParameter("@IsCreditCard", SqlDbType.Char, 1),
						new SqlParameter("@No", SqlDbType.NVarChar, 50),
						new SqlParameter("@Flag", SqlDbType.Int, 4)};
				parameters[0].Value = PosClient.Configuration.StatusType.POSTED.ToString();
				// A null saller is sent as DBNull.
				parameters[1].Value = (object)CommonHelper.Saller ?? DBNull.Value;
				// Any card amount above zero marks the sale as card-paid.
				parameters[2].Value = card > 0m ? "1" : "0";
				parameters[3].Value = saleNo;
				parameters[4].Value = flag;
				Melrorel.Pos.Data.SQLServerDAL.DbHelperSQL.ExecuteSql(
					"UPDATE Sales SET Status = @Status, Saller = @Saller, IsCreditCard = @IsCreditCard WHERE [No] = @No AND Flag = @Flag",
					parameters);
				// 以调用方读的 IsPayFinish(0 已付清)为准
				if (sales.IsPayFinish(saleNo) != 0) return false;

				// Set only when every step succeeded; any exception returns false and leaves it
				// unchanged.
				CommonHelper.IsPay = true;
				return true;
			}
			catch
			{
				// Exceptions from the writes end here, and btnOK_Click turns the false result into
				// its error message.
				return false;
			}
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			decimal cash, card;
			// Unparseable or negative text is reported before CheckPay runs, since CheckPay takes
			// already-parsed numbers.
			if (!TryMoney(txtCash.Text, out cash) || !TryMoney(txtCard.Text, out card))
			{
				MessageBox.Show("请输入正确的金额!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			string message = CheckPay(cash, card);
			if (message != null)
			{
				MessageBox.Show(message, "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			if (!SavePay(cash, card))
			{
				MessageBox.Show("结账失败!", "提示信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// DialogResult OK tells a ShowDialog caller that the payment was recorded.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
		#endregion
	}
}
