namespace PosClient
{
    partial class FrmSalesOrderDetail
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSalesOrderDetail));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_upFP = new System.Windows.Forms.Button();
            this.txt_Amount = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txt_Employee = new System.Windows.Forms.TextBox();
            this.txt_Date = new System.Windows.Forms.TextBox();
            this.txt_SalesNo = new System.Windows.Forms.TextBox();
            this.btn_Print = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.lst_Details = new System.Windows.Forms.ListView();
            this.货号 = new System.Windows.Forms.ColumnHeader();
            this.颜色 = new System.Windows.Forms.ColumnHeader();
            this.尺寸 = new System.Windows.Forms.ColumnHeader();
            this.数量 = new System.Windows.Forms.ColumnHeader();
            this.单价 = new System.Windows.Forms.ColumnHeader();
            this.折扣 = new System.Windows.Forms.ColumnHeader();
            this.金额 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_upFP);
            this.groupBox1.Controls.Add(this.txt_Amount);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txt_Employee);
            this.groupBox1.Controls.Add(this.txt_Date);
            this.groupBox1.Controls.Add(this.txt_SalesNo);
            this.groupBox1.Controls.Add(this.btn_Print);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new System.Drawing.Point(1, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(591, 91);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "单据信息：";
            // 
            // btn_upFP
            // 
            this.btn_upFP.Location = new System.Drawing.Point(505, 31);
            this.btn_upFP.Name = "btn_upFP";
            this.btn_upFP.Size = new System.Drawing.Size(82, 43);
            this.btn_upFP.TabIndex = 9;
            this.btn_upFP.Text = "上传发票";
            this.btn_upFP.UseVisualStyleBackColor = true;
            this.btn_upFP.Click += new System.EventHandler(this.btn_upFP_Click);
            // 
            // txt_Amount
            // 
            this.txt_Amount.Enabled = false;
            this.txt_Amount.Location = new System.Drawing.Point(70, 58);
            this.txt_Amount.Name = "txt_Amount";
            this.txt_Amount.Size = new System.Drawing.Size(144, 21);
            this.txt_Amount.TabIndex = 8;
            this.txt_Amount.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(11, 62);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "销售金额：";
            // 
            // txt_Employee
            // 
            this.txt_Employee.Enabled = false;
            this.txt_Employee.Location = new System.Drawing.Point(279, 58);
            this.txt_Employee.Name = "txt_Employee";
            this.txt_Employee.Size = new System.Drawing.Size(139, 21);
            this.txt_Employee.TabIndex = 6;
            // 
            // txt_Date
            // 
            this.txt_Date.Enabled = false;
            this.txt_Date.Location = new System.Drawing.Point(279, 19);
            this.txt_Date.Name = "txt_Date";
            this.txt_Date.Size = new System.Drawing.Size(139, 21);
            this.txt_Date.TabIndex = 5;
            // 
            // txt_SalesNo
            // 
            this.txt_SalesNo.Location = new System.Drawing.Point(70, 19);
            this.txt_SalesNo.Name = "txt_SalesNo";
            this.txt_SalesNo.Size = new System.Drawing.Size(144, 21);
            this.txt_SalesNo.TabIndex = 4;
            // 
            // btn_Print
            // 
            this.btn_Print.Location = new System.Drawing.Point(421, 30);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(82, 43);
            this.btn_Print.TabIndex = 3;
            this.btn_Print.Text = "打印发票(&P)";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(220, 62);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "销售人员：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(220, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "销售日期：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "销售单号：";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lst_Details);
            this.groupBox2.Location = new System.Drawing.Point(1, 99);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(591, 437);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "货品详细信息：";
            // 
            // lst_Details
            // 
            this.lst_Details.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.货号,
            this.颜色,
            this.尺寸,
            this.数量,
            this.单价,
            this.折扣,
            this.金额});
            this.lst_Details.FullRowSelect = true;
            this.lst_Details.GridLines = true;
            this.lst_Details.Location = new System.Drawing.Point(4, 15);
            this.lst_Details.MultiSelect = false;
            this.lst_Details.Name = "lst_Details";
            this.lst_Details.Size = new System.Drawing.Size(587, 422);
            this.lst_Details.SmallImageList = this.imageList1;
            this.lst_Details.TabIndex = 0;
            this.lst_Details.UseCompatibleStateImageBehavior = false;
            this.lst_Details.View = System.Windows.Forms.View.Details;
            // 
            // 货号
            // 
            this.货号.Text = "货号";
            this.货号.Width = 86;
            // 
            // 颜色
            // 
            this.颜色.Text = "颜色";
            // 
            // 尺寸
            // 
            this.尺寸.Text = "尺寸";
            this.尺寸.Width = 80;
            // 
            // 数量
            // 
            this.数量.Text = "数量";
            this.数量.Width = 80;
            // 
            // 单价
            // 
            this.单价.Text = "单价";
            this.单价.Width = 86;
            // 
            // 折扣
            // 
            this.折扣.Text = "折扣";
            this.折扣.Width = 86;
            // 
            // 金额
            // 
            this.金额.Text = "金额";
            this.金额.Width = 86;
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "2013012401401082_easyicon_cn_16.png");
            this.imageList1.Images.SetKeyName(1, "20130124014751883_easyicon_cn_24.png");
            // 
            // FrmSalesOrderDetail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 538);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmSalesOrderDetail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "销售单详细信息";
            this.Load += new System.EventHandler(this.FrmSalesOrderDetail_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox txt_Amount;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txt_Employee;
        private System.Windows.Forms.TextBox txt_Date;
        private System.Windows.Forms.TextBox txt_SalesNo;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.ListView lst_Details;
        private System.Windows.Forms.ColumnHeader 货号;
        private System.Windows.Forms.ColumnHeader 颜色;
        private System.Windows.Forms.ColumnHeader 尺寸;
        private System.Windows.Forms.ColumnHeader 数量;
        private System.Windows.Forms.ColumnHeader 折扣;
        private System.Windows.Forms.ColumnHeader 金额;
        private System.Windows.Forms.ColumnHeader 单价;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.Button btn_upFP;

    }
}
