/*
 * Shows a fixed-size, topmost notice dialog for the cashier. It tells them that the sale qualifies
 * for a WeChat voucher, and shows the sale number and amount that were passed to the constructor.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace PosClient
{
	/// <summary>
	/// 微信返代金券提示：本单消费满额，请顾客扫码关注微信领取优惠券。只显示，不读回任何值。
	/// </summary>
	public class FrmWeiXin : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.Label lblSaleNo;
		private System.Windows.Forms.Label lblAmount;
		private System.Windows.Forms.Label lblNotice;
		private System.Windows.Forms.Button btnOK;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// saleNo 可为空(活动按累计金额计时没有单号)
		/// </summary>
		public FrmWeiXin(string saleNo, string amount)
		{
			InitializeComponent();
			// A null or empty sale number shows a dash, so the line never ends with a bare
			// caption.
			lblSaleNo.Text	= "单　　号：" + (string.IsNullOrEmpty(saleNo) ? "—" : saleNo);
			// The amount arrives as text and is shown with two decimals, e.g. "12.5" becomes
			// "12.50".
			lblAmount.Text	= "消费金额：" + Chill.Framework.Common.Validator.ConvertToDecimal(amount).ToString("0.00");
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		/// <summary>
		/// btnOK is both the accept and the cancel button and carries DialogResult.OK, so Enter,
		/// Esc and a click all close the dialog with OK.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblTitle = new System.Windows.Forms.Label();
			this.lblSaleNo = new System.Windows.Forms.Label();
			this.lblAmount = new System.Windows.Forms.Label();
			this.lblNotice = new System.Windows.Forms.Label();
			this.btnOK = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblTitle
			// 
			this.lblTitle.Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont.FontFamily, 14F, System.Drawing.FontStyle.Bold);
			this.lblTitle.ForeColor = System.Drawing.Color.Green;
			this.lblTitle.Location = new System.Drawing.Point(12, 12);
			this.lblTitle.Name = "lblTitle";
			this.lblTitle.Size = new System.Drawing.Size(316, 30);
			this.lblTitle.Text = "微信返代金券";
			this.lblTitle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// lblSaleNo
			// 
			this.lblSaleNo.Location = new System.Drawing.Point(40, 52);
			this.lblSaleNo.Name = "lblSaleNo";
			this.lblSaleNo.Size = new System.Drawing.Size(260, 21);
			// 
			// lblAmount
			// 
			this.lblAmount.Location = new System.Drawing.Point(40, 78);
			this.lblAmount.Name = "lblAmount";
			this.lblAmount.Size = new System.Drawing.Size(260, 21);
			// 
			// lblNotice
			// 
			this.lblNotice.ForeColor = System.Drawing.Color.Red;
			this.lblNotice.Location = new System.Drawing.Point(40, 106);
			this.lblNotice.Name = "lblNotice";
			this.lblNotice.Size = new System.Drawing.Size(260, 42);
			this.lblNotice.Text = "本单消费满额，请顾客扫码关注微信，领取微信代金券。";
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(132, 158);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 25);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "确定(&O)";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// FrmWeiXin
			// 
			this.AcceptButton = this.btnOK;
			this.CancelButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(340, 196);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.lblNotice);
			this.Controls.Add(this.lblAmount);
			this.Controls.Add(this.lblSaleNo);
			this.Controls.Add(this.lblTitle);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FrmWeiXin";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "微信代金券";
			this.TopMost = true;
			this.ResumeLayout(false);
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
