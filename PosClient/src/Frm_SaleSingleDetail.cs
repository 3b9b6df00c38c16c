/*
 * Shows one pre-sale record, prints a receipt for it and can mark it as converted to a sale. The
 * numbered constructor loads the header row from Sales_Single and the item rows from
 * Sales_Single_Detail into headerTable and detailTable, and every later step reads only those two
 * tables. Load copies them into the text boxes and list view, the print button turns them into a
 * fixed-width text receipt drawn on one long page, and the convert button calls
 * AttendClass.UpdateSingle and closes the form. On close the flag is read again from the database,
 * and the opener is told through f1 and getstrno. The parameterless constructor leaves both tables
 * null, so Load needs the numbered constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Chill.Framework.Common;
using System.Configuration;
using System.IO.Ports;
using PosClient.Properties;
using System.Drawing.Printing;




namespace PosClient
{
    public class Frm_SaleSingleDetail : Form
    {
        #region Defines
        /// <summary>
        /// Read once, when the type is first used, from the ConnectionString app setting. Every
        /// query in this form opens its own connection with it.
        /// </summary>
        public static readonly string connString = ConfigurationSettings.AppSettings["ConnectionString"];
        /// <summary>
        /// Signature of the callback that FormClosed uses to hand back the converted sale number.
        /// </summary>
        public delegate void GetNo(string no);

        /// <summary>
        /// Called by FormClosed only inside its f1 != null branch, and it has no null check of its
        /// own. A caller that sets f1 must set this too.
        /// </summary>
        public GetNo getstrno;
        /// <summary>
        /// The opening form. FormClosed closes it once the sale is seen as converted.
        /// </summary>
        public Form f1;

        /// <summary>
        /// The number as passed in, untrimmed. The queries use a trimmed copy, but the receipt
        /// prints this value as given.
        /// </summary>
        private string SalesNo;
        /// <summary>
        /// Matching Sales_Single rows. Only Rows[0] is ever read.
        /// </summary>
        DataTable headerTable = null;
        /// <summary>
        /// Item lines for the sale. Their row order is whatever the query returns, because there is
        /// no ORDER BY.
        /// </summary>
        DataTable detailTable = null;
        string strnod;
        #endregion

        #region Designer
        /// <summary>
        /// Owns imageList1 (created with this container), so disposing it in Dispose also releases
        /// the image list.
        /// </summary>
        private IContainer components;
        private GroupBox groupBox2;
        private ListView lst_Details;
        private ColumnHeader 货号;
        private ColumnHeader 颜色;
        private ColumnHeader 尺寸;
        private ColumnHeader 数量;
        private ColumnHeader 单价;
        private ColumnHeader 折扣;
        private ColumnHeader 金额;
        private GroupBox groupBox1;
        private TextBox txt_Amount;
        private Label label4;
        private TextBox txt_Employee;
        private TextBox txt_Date;
        private TextBox txt_SalesNo;
        private Button btn_Print;
        private Label label3;
        private Label label2;
        private Label label1;
        private ImageList imageList1;
        private Button btn_Trans;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the header group box (read-only text boxes plus the print and convert buttons)
        /// and the details list view. The list view uses imageList1 for its row icons and shows
        /// seven columns, in the order that Load fills them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Frm_SaleSingleDetail));
            this.groupBox2 = new GroupBox();
            this.lst_Details = new ListView();
            this.货号 = new ColumnHeader();
            this.颜色 = new ColumnHeader();
            this.尺寸 = new ColumnHeader();
            this.数量 = new ColumnHeader();
            this.单价 = new ColumnHeader();
            this.折扣 = new ColumnHeader();
            this.金额 = new ColumnHeader();
            this.imageList1 = new ImageList(this.components);
            this.groupBox1 = new GroupBox();
            this.btn_Trans = new Button();
            this.txt_Amount = new TextBox();
            this.label4 = new Label();
            this.txt_Employee = new TextBox();
            this.txt_Date = new TextBox();
            this.txt_SalesNo = new TextBox();
            this.btn_Print = new Button();
            this.label3 = new Label();
            this.label2 = new Label();
            this.label1 = new Label();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.lst_Details);
            this.groupBox2.Location = new Point(-6, 99);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new Size(578, 437);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "货品详细信息：";
            // 
            // lst_Details
            // 
            this.lst_Details.Columns.AddRange(new ColumnHeader[] {
            this.货号,
            this.颜色,
            this.尺寸,
            this.数量,
            this.单价,
            this.折扣,
            this.金额});
            this.lst_Details.FullRowSelect = true;
            this.lst_Details.GridLines = true;
            this.lst_Details.Location = new Point(4, 15);
            this.lst_Details.MultiSelect = false;
            this.lst_Details.Name = "lst_Details";
            this.lst_Details.Size = new Size(574, 422);
            this.lst_Details.SmallImageList = this.imageList1;
            this.lst_Details.TabIndex = 0;
            this.lst_Details.UseCompatibleStateImageBehavior = false;
            this.lst_Details.View = View.Details;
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
            this.imageList1.ImageStream = ((ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "2013012401401082_easyicon_cn_16.png");
            this.imageList1.Images.SetKeyName(1, "20130124014751883_easyicon_cn_24.png");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_Trans);
            this.groupBox1.Controls.Add(this.txt_Amount);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.txt_Employee);
            this.groupBox1.Controls.Add(this.txt_Date);
            this.groupBox1.Controls.Add(this.txt_SalesNo);
            this.groupBox1.Controls.Add(this.btn_Print);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Location = new Point(-6, 2);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(578, 91);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "单据信息：";
            // 
            // btn_Trans
            // 
            this.btn_Trans.Location = new Point(460, 51);
            this.btn_Trans.Name = "btn_Trans";
            this.btn_Trans.Size = new Size(82, 32);
            this.btn_Trans.TabIndex = 9;
            this.btn_Trans.Text = "转为销售单";
            this.btn_Trans.UseVisualStyleBackColor = true;
            this.btn_Trans.Click += new EventHandler(this.btn_Trans_Click);
            // 
            // txt_Amount
            // 
            this.txt_Amount.Enabled = false;
            this.txt_Amount.Location = new Point(70, 58);
            this.txt_Amount.Name = "txt_Amount";
            this.txt_Amount.Size = new Size(144, 21);
            this.txt_Amount.TabIndex = 8;
            this.txt_Amount.TextAlign = HorizontalAlignment.Right;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(11, 62);
            this.label4.Name = "label4";
            this.label4.Size = new Size(65, 12);
            this.label4.TabIndex = 7;
            this.label4.Text = "销售金额：";
            // 
            // txt_Employee
            // 
            this.txt_Employee.Enabled = false;
            this.txt_Employee.Location = new Point(279, 58);
            this.txt_Employee.Name = "txt_Employee";
            this.txt_Employee.Size = new Size(139, 21);
            this.txt_Employee.TabIndex = 6;
            // 
            // txt_Date
            // 
            this.txt_Date.Enabled = false;
            this.txt_Date.Location = new Point(279, 19);
            this.txt_Date.Name = "txt_Date";
            this.txt_Date.Size = new Size(139, 21);
            this.txt_Date.TabIndex = 5;
            // 
            // txt_SalesNo
            // 
            this.txt_SalesNo.Enabled = false;
            this.txt_SalesNo.Location = new Point(70, 19);
            this.txt_SalesNo.Name = "txt_SalesNo";
            this.txt_SalesNo.Size = new Size(144, 21);
            this.txt_SalesNo.TabIndex = 4;
            // 
            // btn_Print
            // 
            this.btn_Print.Location = new Point(460, 13);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new Size(82, 32);
            this.btn_Print.TabIndex = 3;
            this.btn_Print.Text = "打印发票(&P)";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new EventHandler(this.btn_Print_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(220, 62);
            this.label3.Name = "label3";
            this.label3.Size = new Size(65, 12);
            this.label3.TabIndex = 2;
            this.label3.Text = "销售人员：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(220, 23);
            this.label2.Name = "label2";
            this.label2.Size = new Size(65, 12);
            this.label2.TabIndex = 1;
            this.label2.Text = "销售日期：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(11, 23);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "销售单号：";
            // 
            // Frm_SaleSingleDetail
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(572, 528);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Name = "Frm_SaleSingleDetail";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "预售单详细信息";
            this.Load += new EventHandler(this.Frm_SaleSingleDetail_Load);
            this.FormClosed += new FormClosedEventHandler(this.Frm_SaleSingleDetail_FormClosed);
            this.groupBox2.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Leaves SalesNo, headerTable and detailTable null. GetPrintContent and Load dereference
        /// them, so this form only works when built through the numbered constructor.
        /// </summary>
        public Frm_SaleSingleDetail()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Both queries run synchronously here, before the form is shown. A database error surfaces
        /// as an exception from the constructor, and no form is created.
        /// </summary>
        public Frm_SaleSingleDetail(string No)
        {
            InitializeComponent();
            SalesNo = No;

            strnod = No;

            // Shows the untrimmed number. btn_Trans_Click later trims this text again before using
            // it.
            txt_SalesNo.Text = No;
            string sql = "SELECT * FROM [dbo].[Sales_Single] where NO= @No";
            string detailSql = "SELECT * FROM dbo.Sales_Single_Detail where SalesNo= @No";
            // Both queries key on the trimmed number. For example, " S001 " is looked up as
            // "S001".
            headerTable = ExecuteDataTable(sql, new SqlParameter("@No", SalesNo.Trim()));
            detailTable = ExecuteDataTable(detailSql, new SqlParameter("@No", SalesNo.Trim()));


        }

        #region Events
        private void btn_Print_Click(object sender, EventArgs e)
        {
            // Printing reads the tables loaded by the constructor. The database is not queried
            // again, except for item names.
            PrintReceipt();
        }

        #endregion

        #region Private methods

        private void PrintReceipt()
        {
            // Prints one receipt page. The paper is 297 x 8000 hundredths of an inch (about 2.97
            // in wide, 80 in long), so a long item list fits on a single page without
            // HasMorePages.
            PrintDocument myDocument = new PrintDocument();
            try
            {
                Margins mTestMargins = new Margins(0, 0, 0, 0);//定义打印边界 

                myDocument.DefaultPageSettings.Margins = mTestMargins;//设置打印边界 

                // PaperSize units are hundredths of an inch. The name is only a label; the width
                // and height are what the printer uses.
                PaperSize pz = new PaperSize("First custom size", 297, 8000);

                myDocument.DefaultPageSettings.PaperSize = pz;
                // The handler never sets HasMorePages, so each Print call produces exactly one
                // page.
                myDocument.PrintPage += new PrintPageEventHandler(pd_PrintPage);
                // Sends the page to the document's default printer, with no preview or printer
                // dialog.
                myDocument.Print();
            }
            catch (System.Exception oEx)
            {
                // Any failure while setting up or printing is reported in a message box rather
                // than rethrown. The controller's OnEndPrint is then called with a new
                // PrintEventArgs.
                MessageBox.Show(oEx.Message, "打印出错", MessageBoxButtons.OK, MessageBoxIcon.Error);
                myDocument.PrintController.OnEndPrint(myDocument, new PrintEventArgs());
            }
        }
        /// <summary>
        /// 打印delegate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {

            // The logo fills the top 50 units of the page. The text starts at y = 40, overlapping
            // its bottom 10 units.
            Image image = Properties.Resources.renvitor;
            // Drawn at x = 80, 86 wide and 50 high, in the page's default units of hundredths of
            // an inch.
            e.Graphics.DrawImage(image, 80, 0, 86, 50);
            image.Dispose();
            // Created for each page and disposed after drawing. The face name must be installed on
            // the machine for the receipt to look as laid out.
            System.Drawing.Font printFont = new System.Drawing.Font("PMingLiU", 9, FontStyle.Regular);
            string strContent = GetPrintContent();

            if (!String.IsNullOrEmpty(strContent))
            {
                // The zero margins set in PrintReceipt make MarginBounds.X equal to 0, so the text
                // starts at the left edge. An empty string from GetPrintContent draws nothing but
                // the logo.
                e.Graphics.DrawString(strContent, printFont, Brushes.Black, e.MarginBounds.X,
                   40);

            }
            printFont.Dispose();


        }


        /// <summary>
        /// Builds the whole receipt as one fixed-width string. Columns line up only because every
        /// field is padded to a fixed character count, so change the header and row widths
        /// together. If the shop number contains "BF" in any letter case, the receipt is in
        /// Chinese; otherwise it is in English.
        /// </summary>
        private string GetPrintContent()
        {
            StringBuilder sb = new StringBuilder();
            // For example, shop number "bf01" becomes "BF01", which matches, so the receipt is in
            // Chinese. "SH02" does not match and takes the English branch.
            if (CommonHelper.Shop.NO.ToUpper().Contains("BF"))
            {
                sb.AppendFormat("{0}\r\n", CommonHelper.Shop.Name);
                string Address = CommonHelper.Shop.Address;
                
                // Only one line break is inserted, at character 44. An address longer than 88
                // characters still overruns the second line.
                sb.AppendFormat("{0}\r\n", Address.Length > 44 ? Address.Insert(44, "\r\n") : Address);
                sb.AppendFormat("电话:{0}\r\n", CommonHelper.Shop.Tel);

                // PadLeft right-aligns each value against its label. The widths differ because the
                // labels differ in length.
                sb.AppendFormat("单号:{0}\r\n", SalesNo.PadLeft(33));
                // This reads Rows[0] of the header table, so it needs the sale row to exist. An
                // unknown number throws here.
                sb.AppendFormat("日期:{0}\r\n", headerTable.Rows[0]["SaleDate"].ToString().PadLeft(44));
                // PadRight never truncates. A label longer than 23 characters pushes the
                // salesperson text further right instead of cutting it.
                string shopNo = "店铺号:  " + CommonHelper.Shop.NO;

                // The shop number is padded to 23 characters so the salesperson starts at a fixed
                // column.
                sb.AppendFormat(shopNo.PadRight(23) + "销售员: {0}\r\n",
                  headerTable.Rows[0]["Saller"].ToString());

                string vip = "";
                // The test trims, so a whitespace-only VIP number counts as none. When one is
                // present, it is printed untrimmed.
                if (headerTable.Rows[0]["VipNo"].ToString().Trim().Length > 0)
                {
                    vip = "会员号: " + headerTable.Rows[0]["VipNo"].ToString();
                }
                // An empty line is written even when there is no VIP number, which keeps the
                // layout height constant.
                sb.AppendFormat("{0}\r\n", vip);
                if (headerTable == null)
                {
                    return string.Empty;

                }

                sb.Append("\r\n");

                // Header widths are 10/7/8/11/6/11, 53 characters in all. The item rows below use
                // the same widths.
                sb.Append("货号".PadRight(10));
                sb.Append("颜色".PadRight(7));
                sb.Append("尺寸".PadRight(8));
                sb.Append("单价".PadRight(11));
                sb.Append("数量".PadRight(6));
                sb.Append("总额".PadRight(11));
                sb.Append("\r\n");
                string content = "";
                // Each item produces four lines: the column row, the goods name, the discount and
                // the receivable amount.
                foreach (DataRow row in detailTable.Rows)
                {
                    content += row["CargoNo"].ToString().PadRight(10);
                    content += row["Color"].ToString().PadRight(7);
                    content += row["Size"].ToString().PadRight(8);

                    // Money is formatted with two decimals before padding. For example, a price of
                    // 12.5 prints as "12.50" padded to 11 characters.
                    content += Validator.ConvertToDecimal(row["Price"]).ToString("0.00").PadRight(11);
                    // Quantity is printed as stored, with no number formatting, unlike the two
                    // money columns.
                    content += row["Quantity"].ToString().PadRight(6);
                    content += Validator.ConvertToDecimal(row["Total"]).ToString("0.00").PadRight(11);
                    sb.Append(content + "\r\n");
                    // Reset so that each row line holds only the current item's columns.
                    content = "";

                    // This is one name lookup per item line, made while printing.
                    string goodname = new Cargo().GetGoodsName(row["CargoNo"].ToString());
                    sb.AppendFormat("货品名：{0}\r\n", goodname);

                    // The discount is printed raw and right-aligned to 51 characters.
                    sb.AppendFormat("折扣:{0}\r\n",row["Agio"].ToString().PadLeft(51));

                    // For example, a ReceTotal of 99 becomes "99.00" (5 characters), padded with
                    // 64 spaces to reach 69.
                    sb.AppendFormat("应收:{0}\r\n", Validator.ConvertToDecimal(row["ReceTotal"]).ToString("0.00").PadLeft(69));

                }



                sb.Append("\r\n");
                // The total, cash and change lines come only from TotalMoney. Cash always equals
                // the total and change is always printed as 0.00.
                sb.AppendFormat("总金额:{0}\r\n", Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(47));
                sb.Append("现金:");
                sb.AppendFormat("{0}\r\n", (Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(55)));
                sb.Append("找零:");
                // The change amount is built from the literal "0.00", not from any column.
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal("0.00").ToString("0.00").PadLeft(43));



                sb.Append("\r\n");
                // The returns terms are fixed text with hard line breaks placed to fit the narrow
                // paper.
                sb.Append("*不能退款及换货条款: *\r\n");
                sb.Append("1.换货必须在购买后的15天内.\r\n");
                sb.Append("2.退换货必须出具销售发票和小票.\r\n");
                sb.Append("3.所退换货品要保留完整的吊牌,未穿过,未洗涤\r\n过.凡是货品经过洗涤和任何情况的自行改动均不\r\n能接受更换或退款.\r\n");
                sb.Append("4.退换货只限一次.\r\n");
                sb.Append("5.所退换货品需在购买门店进行操作.\r\n");
                sb.Append("6.贴身内衣裤非是质量问题，不能退换.\r\n");
                sb.Append("7.特价商品不能退换.\r\n");

            }
            else
            {
                // Taken for every shop number without "BF". The header lines mirror the Chinese
                // branch, including the 44-character address break and the same pad widths.
                sb.AppendFormat("{0}\r\n", CommonHelper.Shop.Name);
                string Address = CommonHelper.Shop.Address;

                sb.AppendFormat("{0}\r\n", Address.Length > 44 ? Address.Insert(44, "\r\n") : Address);
                sb.AppendFormat("Tel:{0}\r\n", CommonHelper.Shop.Tel);

                sb.AppendFormat("Invoice No:{0}\r\n", SalesNo.PadLeft(33));
                sb.AppendFormat("Date:{0}\r\n", headerTable.Rows[0]["SaleDate"].ToString().PadLeft(44));
                string shopNo = "Shop No:  " + CommonHelper.Shop.NO;

                sb.AppendFormat(shopNo.PadRight(23) + "Sales : {0}\r\n",
                  headerTable.Rows[0]["Saller"].ToString());

                string vip = "";
                if (headerTable.Rows[0]["VipNo"].ToString().Trim().Length > 0)
                {
                    vip = "Vip No: " + headerTable.Rows[0]["VipNo"].ToString();
                }
                sb.AppendFormat("{0}\r\n", vip);
                if (headerTable == null)
                {
                    return string.Empty;

                }

                sb.Append("\r\n");

                sb.Append("Item No".PadRight(10));
                sb.Append("Col".PadRight(7));
                sb.Append("Size".PadRight(8));
                sb.Append("Ut.Price".PadRight(11));
                sb.Append("Qty".PadRight(6));
                sb.Append("Amount".PadRight(11));
                sb.Append("\r\n");
                string content = "";
                // Same layout as the Chinese branch, including the column widths. Only the labels
                // and terms differ.
                foreach (DataRow row in detailTable.Rows)
                {
                    content += row["CargoNo"].ToString().PadRight(10);
                    content += row["Color"].ToString().PadRight(7);
                    content += row["Size"].ToString().PadRight(8);

                    content += Validator.ConvertToDecimal(row["Price"]).ToString("0.00").PadRight(11);
                    content += row["Quantity"].ToString().PadRight(6);
                    content += Validator.ConvertToDecimal(row["Total"]).ToString("0.00").PadRight(11);
                    sb.Append(content + "\r\n");
                    content = "";

                    string goodname = new Cargo().GetGoodsName(row["CargoNo"].ToString());
                    // Unlike the Chinese branch, the goods name and the receivable amount (next
                    // lines) are printed with no label in front.
                    sb.AppendFormat("{0}\r\n", goodname);

                    sb.AppendFormat("Discount:{0}\r\n", row["Agio"].ToString().PadLeft(51));

                    sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(row["ReceTotal"]).ToString("0.00").PadLeft(69));

                }


                sb.Append("\r\n");
                // The pad widths 47, 55 and 43 match the Chinese branch, even though the English
                // labels are longer. The right edge of these lines therefore differs between the
                // two languages.
                sb.AppendFormat("Total Amt:{0}\r\n", Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(47));
                sb.Append("Cash:");
                sb.AppendFormat("{0}\r\n", (Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(55)));
                sb.Append("Change Due:");
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal("0.00").ToString("0.00").PadLeft(43));



                sb.Append("\r\n");
                sb.Append("*Conditions of no refund and exchange: *\r\n");
                sb.Append("1.Return for exchange must be done within 14 days from \r\nthe date of purchase.\r\n");
                sb.Append("2.A valid receipt must be provided when returning \r\nthe items.\r\n");
                sb.Append("3.All returns must be unworn, unwashed and unaltered, \r\nreturned items must in or with their original packaging \r\nwith labels intact.\r\n");
                sb.Append("4.Exchange must take place at the same shop where \r\nmerchandises were purchased.\r\n");
                sb.Append("5.For hygienic reason, underwear is non-exchangeable.\r\n");
                sb.Append("6.All sales items are non-exchangeable.\r\n");
                sb.Append("7.Merchandises are allowed to exchange once due to \r\nquality issues.\r\n");
                sb.Append("8.Sample Retail Company Limited reserves the final \r\n rights of decision.\r\n");
            }
            // Returns the whole receipt, with CRLF line breaks, for pd_PrintPage to draw in one
            // DrawString call.
            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Convenience overload for a query with no parameters. It passes an empty array to the
        /// parameterized version.
        /// </summary>
        public static DataTable ExecuteDataTable(string cmdText)
        {
            return ExecuteDataTable(cmdText, new SqlParameter[0]);
        }

        /// <summary>
        /// Opens a connection for each query and returns a detached table. Fill opens and closes
        /// the connection itself. CommandTimeout is 360 seconds.
        /// </summary>
        private static DataTable ExecuteDataTable(string cmdText, params SqlParameter[] parameters)
        {
            DataTable table = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                using (SqlDataAdapter dataAdapter = new SqlDataAdapter(cmdText, conn))
                {
                    dataAdapter.SelectCommand.CommandType = CommandType.Text;
                    dataAdapter.SelectCommand.CommandTimeout = 360;
                    // An SqlParameter can belong to only one command's collection, which is why
                    // every call site builds fresh SqlParameter objects.
                    dataAdapter.SelectCommand.Parameters.AddRange(parameters);
                    dataAdapter.Fill(table);
                    conn.Close();
                }
            }
            return table;
        }

        private void Frm_SaleSingleDetail_Load(object sender, EventArgs e)
        {
            // The header and details are loaded in the constructor, so this only fills the
            // controls. Either table may be empty and is then skipped.
            if (headerTable.Rows.Count > 0)
            {
                // The values are shown with plain ToString, so the amount and date appear in their
                // stored or default format, not the receipt's "0.00" format.
                txt_Amount.Text = headerTable.Rows[0]["TotalMoney"].ToString();
                txt_Date.Text = headerTable.Rows[0]["SaleDate"].ToString();
                txt_Employee.Text = headerTable.Rows[0]["Saller"].ToString();
                // A Flag of "1" marks a pre-sale that has already been converted, so the
                // conversion button is disabled.
                if (headerTable.Rows[0]["Flag"].ToString().Trim() == "1")
                {
                    btn_Trans.Enabled = false;
                }
            }
            if (detailTable.Rows.Count > 0)
            {
                // Clears the list only when there are rows to add. With no detail rows, the list
                // is left as the designer created it.
                lst_Details.Items.Clear();
                foreach (DataRow r in detailTable.Rows)
                {
                    ListViewItem lvi = new ListViewItem(r["CargoNo"].ToString());
                    lvi.Tag = r["CargoNo"].ToString();
                    // Index 1 selects the second image in imageList1, the list view's
                    // SmallImageList.
                    lvi.ImageIndex = 1;
                    // The list column order is colour, size, quantity, price, discount, amount.
                    // Quantity comes before price, unlike the printed receipt. The last column
                    // shows ReceTotal, not Total.
                    lvi.SubItems.AddRange(new string[] { r["Color"].ToString(),
                r["Size"].ToString(),r["Quantity"].ToString(),r["Price"].ToString(), r["Agio"].ToString(),   r["ReceTotal"].ToString()});
                    // This must be false, or the per-subitem colours below are ignored.
                    lvi.UseItemStyleForSubItems = false;

                    lvi.SubItems[0].ForeColor = Color.Blue;
                    // Index 6 is the last of the six added subitems (ReceTotal). Index 0 is the
                    // item number.
                    lvi.SubItems[6].ForeColor = Color.Red; 

                    lst_Details.Items.Add(lvi);
                }
            }
        }

        /// <summary>
        /// After UpdateSingle runs, Close fires FormClosed, which re-reads Flag. The opener is
        /// notified only if that update has set Flag to "1" in the database.
        /// </summary>
        private void btn_Trans_Click(object sender, EventArgs e)
        {
            // Uses the trimmed text box value, which is the same key the constructor used for its
            // queries.
            AttendClass.UpdateSingle(txt_SalesNo.Text.Trim());

            this.Close();
        }

        /// <summary>
        /// Tells the caller about a conversion once. This runs only when the sale was not yet
        /// converted when loaded; the flag is then re-read from the database. If it is now "1", the
        /// opener f1 is closed and getstrno gets the sale number. Nothing happens when f1 is null.
        /// </summary>
        private void Frm_SaleSingleDetail_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The flag tested here is the one loaded by the constructor. A sale that was already
            // converted when the form opened skips the database check entirely.
            if (headerTable != null && headerTable.Rows.Count > 0 && headerTable.Rows[0]["Flag"].ToString().Trim() != "1")
            {
                string sql = "SELECT * FROM [dbo].[Sales_Single] where NO= @No";

                // The key comes from the loaded row's NO column, not from the text box.
                DataTable dt = ExecuteDataTable(sql, new SqlParameter("@No", headerTable.Rows[0]["NO"].ToString().Trim()));
                // For example, if the convert button updated the row so that Flag now reads "1",
                // the branch runs. Closing with only the print button used leaves Flag unchanged,
                // and nothing is notified.
                if (dt.Rows.Count > 0 && dt.Rows[0]["Flag"].ToString().Trim() == "1")
                {
                    if (f1 != null)
                    {
                        // The opener is closed first, and only then is getstrno called with the
                        // trimmed sale number from the loaded header row.
                        f1.Close();
                        getstrno(headerTable.Rows[0]["NO"].ToString().Trim());

                    }
                }
            }
        }

    }
}
