/*
 * Shows one sale's header and line items, prints them as a receipt, and opens an image form for
 * the same sale number. The constructor that takes a number runs both queries before the form is
 * shown, and the Load handler then copies the first header row and every detail row into the
 * read-only boxes and the list view. Printing builds one page whose text comes from
 * GetPrintContent, which reads the same two tables plus shop fields from CommonHelper.Shop. The
 * parameterless constructor leaves both tables null, so Load and printing need the numbered
 * constructor.
 */
using System;
using System.Windows.Forms;
using System.Configuration;
using System.Data.SqlClient;
using System.Data;
using System.Drawing;

using Melrorel.Pos.Data.Model;
using System.Drawing.Printing;
using System.Text;
using Chill.Framework.Common;

namespace PosClient
{
    public partial class FrmSalesOrderDetail : Form
    {

        /// <summary>
        /// Read once per process from the ConnectionString app setting; each query in this form
        /// opens its own new connection with it.
        /// </summary>
        public static readonly string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];
        /// <summary>
        /// Kept as passed to the constructor. Only the queries trim it; the receipt and FrmImage
        /// receive it as it is.
        /// </summary>
        string SalesNo;
        /// <summary>
        /// 销售明细表
        /// </summary>
        DataTable headerTable;
        /// <summary>
        /// 收银明细表
        /// </summary>
        DataTable detailTable;

        public FrmSalesOrderDetail()
        {
            InitializeComponent();

        }
        /// <summary>
        /// Both queries run synchronously here, so a database error reaches whoever creates the
        /// form rather than the Load handler. The header query matches Sales.No in the connection's
        /// default database, and the detail query matches SaleDetail.SaleNo in the POS database.
        /// </summary>
        public FrmSalesOrderDetail( string No)
        {
            InitializeComponent();
            this.SalesNo = No;
            this.txt_SalesNo.Text = No;
            string SqlString = "SELECT * FROM [dbo].[Sales] where No= @No";
            string SqlString1 = "SELECT * FROM [POS].[dbo].[SaleDetail] where SaleNo= @SaleNo";
            this.headerTable = FrmSalesOrderDetail.ExecuteDataTable(SqlString, new SqlParameter("@No", this.SalesNo.Trim()));
            this.detailTable = FrmSalesOrderDetail.ExecuteDataTable(SqlString1, new SqlParameter("@SaleNo", this.SalesNo.Trim()));

        }
        private void btn_Print_Click(object sender, EventArgs e)
        {
            NewPrint1();
        }

        /// <summary>
        /// Prints straight to the default printer with no dialog. PaperSize units are hundredths of
        /// an inch, so 297 by 8000 gives a strip about 2.97 inches wide and 80 inches tall, which
        /// lets the whole receipt fit on the single page that pd_PrintPage draws.
        /// </summary>
        private void NewPrint1()
        {
            PrintDocument printDocument = new PrintDocument();
            try
            {
                Margins margins = new Margins(0, 0, 0, 0);
                printDocument.DefaultPageSettings.Margins = margins;
                PaperSize ps = new PaperSize("First custom size", 297, 800 * 10);
                printDocument.DefaultPageSettings.PaperSize = ps;       //设置纸张类型
                printDocument.PrintPage += pd_PrintPage;
                printDocument.Print();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, "打印出错", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                // Only reached when setup or Print throws; the print controller is told to end the
                // job after the message box is closed.
                printDocument.PrintController.OnEndPrint(printDocument, new PrintEventArgs());
            }
        }

        /// <summary>
        /// Draws the logo resource scaled to 86 by 50 at x 80, then the whole receipt as one string
        /// in 9-point PMingLiU starting at y 40. HasMorePages is never set, so printing stops after
        /// this page.
        /// </summary>
        private void pd_PrintPage(object sender, PrintPageEventArgs e)
        {

            Image image = Properties.Resources.renvitor;
            e.Graphics.DrawImage(image, 80, 0, 86, 50);
            image.Dispose();
            Font font = new Font("PMingLiU", 9, FontStyle.Regular);
            string content = this.GetPrintContent();

            // An empty receipt string leaves only the logo on the page.
            if (!string.IsNullOrEmpty(content))
            {
                e.Graphics.DrawString(content, font, Brushes.Black,
                    e.MarginBounds.X, 40);
                
            }
            font.Dispose();
        }

        /// <summary>
        /// Picks the layout from the shop number: if its upper-case form contains "BF" the labels
        /// and terms are Chinese, otherwise English. Alignment relies on space padding, with item
        /// columns of 10, 7, 8, 11, 6 and 11 characters, 53 in all.
        /// </summary>
        private string GetPrintContent()
        {
            StringBuilder sb = new StringBuilder();

            if (CommonHelper.Shop.NO.ToUpper().Contains("BF"))
            {
                sb.AppendFormat("{0}\r\n", CommonHelper.Shop.Name);
                string addr = CommonHelper.Shop.Address;
                // One break is inserted after the 44th character, so a 50-character address prints
                // as 44 characters and then 6.
                sb.AppendFormat("{0}\r\n", addr.Length > 44 ? addr.Insert(44, "\r\n") : addr);
                sb.AppendFormat("电话:{0}\r\n", CommonHelper.Shop.Tel);
                // PadLeft right-aligns values: a 10-character number gets 23 leading spaces.
                sb.AppendFormat("单号:{0}\r\n", SalesNo.PadLeft(33));
                sb.AppendFormat("日期:{0}\r\n", headerTable.Rows[0]["SaleDate"].ToString().PadLeft(44));
                string shopNoLabel = "店铺号:  " + CommonHelper.Shop.NO;
                // Padding the shop label to 23 characters starts the salesperson at the same
                // column for any shop number up to that length.
                sb.AppendFormat("{0}" + "销售员: {1}\r\n", shopNoLabel.PadRight(23), headerTable.Rows[0]["Saller"].ToString());
                string vipNo = "";
                // The member line is always written, left blank when VipNo is empty or whitespace.
                if (headerTable.Rows[0]["VipNo"].ToString().Trim().Length > 0)
                {
                    vipNo = "会员号: " + headerTable.Rows[0]["VipNo"].ToString();
                }
                sb.AppendFormat("{0}\r\n", vipNo);
                if (headerTable == null) return string.Empty;
                sb.Append("\r\n");
                sb.Append("货号".PadRight(10));
                sb.Append("颜色".PadRight(7));
                sb.Append("尺寸".PadRight(8));
                sb.Append("单价".PadRight(11));
                sb.Append("数量".PadRight(6));
                sb.Append("总额".PadRight(11));
                sb.Append("\r\n");
                string line = "";
                // Each detail row yields four lines: the columns, a goods name looked up through a
                // new Cargo per row, the Agio value, and ReceTotal. Price, Total and ReceTotal are
                // shown with two decimals; Quantity is printed as stored.
                foreach (DataRow dr in detailTable.Rows)
                {
                    line += dr["CargoNo"].ToString().PadRight(10);
                    line += dr["Color"].ToString().PadRight(7);
                    line += dr["Size"].ToString().PadRight(8);

                    line += Validator.ConvertToDecimal(dr["Price"]).ToString("0.00").PadRight(11);
                    line += dr["Quantity"].ToString().PadRight(6);
                    line += Validator.ConvertToDecimal(dr["Total"]).ToString("0.00").PadRight(11);
                    sb.Append(line + "\r\n");
                    line = "";

                    string goodsName = new Cargo().GetGoodsName(dr["CargoNo"].ToString());
                    sb.AppendFormat("货品名：{0}\r\n", goodsName);

                    sb.AppendFormat("折扣:{0}\r\n", dr["Agio"].ToString().PadLeft(51));
                    sb.AppendFormat("应收:{0}\r\n", Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00").PadLeft(69));
                }

                sb.Append("\r\n");
                // Total and cash both come from TotalMoney and change is fixed at 0.00; a
                // TotalMoney of 199.5 prints 199.50 on both lines.
                sb.AppendFormat("总金额t:{0}\r\n", Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(47));
                sb.Append("现金:");
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(55));
                sb.Append("找零:");
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal("0.00").ToString("0.00").PadLeft(43));

                sb.Append("\r\n");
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
                // Same sequence as the Chinese layout, but the goods name and receivable lines
                // carry no label and eight terms follow instead of seven.
                sb.AppendFormat("{0}\r\n", CommonHelper.Shop.Name);
                string addr = CommonHelper.Shop.Address;
                sb.AppendFormat("{0}\r\n", addr.Length > 44 ? addr.Insert(44, "\r\n") : addr);
                sb.AppendFormat("Tel:{0}\r\n", CommonHelper.Shop.Tel);
                sb.AppendFormat("Invoice No:{0}\r\n", SalesNo.PadLeft(33));
                sb.AppendFormat("Date:{0}\r\n", headerTable.Rows[0]["SaleDate"].ToString().PadLeft(44));
                string shopNoLabel = "Shop No:  " + CommonHelper.Shop.NO;
                sb.AppendFormat("{0}" + "Sales : {1}\r\n", shopNoLabel.PadRight(23), headerTable.Rows[0]["Saller"].ToString());
                string vipNo = "";
                if (headerTable.Rows[0]["VipNo"].ToString().Trim().Length > 0)
                {
                    vipNo = "Vip No: " + headerTable.Rows[0]["VipNo"].ToString();
                }
                sb.AppendFormat("{0}\r\n", vipNo);
                if (headerTable == null) return string.Empty;
                sb.Append("\r\n");
                sb.Append("Item No".PadRight(10));
                sb.Append("Col".PadRight(7));
                sb.Append("Size".PadRight(8));
                sb.Append("Ut.Price".PadRight(11));
                sb.Append("Qty".PadRight(6));
                sb.Append("Amount".PadRight(11));
                sb.Append("\r\n");
                string line = "";
                foreach (DataRow dr in detailTable.Rows)
                {
                    line += dr["CargoNo"].ToString().PadRight(10);
                    line += dr["Color"].ToString().PadRight(7);
                    line += dr["Size"].ToString().PadRight(8);

                    line += Validator.ConvertToDecimal(dr["Price"]).ToString("0.00").PadRight(11);
                    line += dr["Quantity"].ToString().PadRight(6);
                    line += Validator.ConvertToDecimal(dr["Total"]).ToString("0.00").PadRight(11);
                    sb.Append(line + "\r\n");
                    line = "";

                    string goodsName = new Cargo().GetGoodsName(dr["CargoNo"].ToString());
                    sb.AppendFormat("{0}\r\n", goodsName);

                    sb.AppendFormat("Discount:{0}\r\n", dr["Agio"].ToString().PadLeft(51));
                    sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00").PadLeft(69));
                }
                sb.Append("\r\n");
                sb.AppendFormat("Total Amt:{0}\r\n", Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(47));
                sb.Append("Cash:");
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(headerTable.Rows[0]["TotalMoney"].ToString()).ToString("0.00").PadLeft(55));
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
                sb.Append("8.Sample Retail Company reserves the final \r\n rights of decision.\r\n");
            }
            return sb.ToString();
        }
        /// <summary>
        /// Runs SQL text with no parameters and a 360-second timeout. Fill opens the closed
        /// connection and closes it again, and the using block disposes it.
        /// </summary>
        public static DataTable ExecuteDataTable(string cmdText)
        {
            DataTable ds = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = CommandType.Text;
                da.SelectCommand.CommandTimeout = 360;
                da.Fill(ds);
                conn.Close();
            }
            return ds;
        }

        /// <summary>
        /// Same as the overload above, with the given parameters attached to the select command. A
        /// SqlParameter can belong to only one command's collection, which is why the constructor
        /// builds new ones for each call.
        /// </summary>
        private static DataTable ExecuteDataTable(string cmdText, params SqlParameter[] parameters)
        {
            DataTable ds = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = CommandType.Text;
                da.SelectCommand.CommandTimeout = 360;
                da.SelectCommand.Parameters.AddRange(parameters);
                da.Fill(ds);
                conn.Close();
            }
            return ds;
        }

        /// <summary>
        /// Header boxes are filled only when a header row exists; the amount box shows RCVMoney,
        /// whereas the receipt totals use TotalMoney. With zero detail rows the list keeps its
        /// designer state.
        /// </summary>
        private void FrmSalesOrderDetail_Load(object sender, EventArgs e)
        {
            if (headerTable.Rows.Count > 0)
            {
                this.txt_Amount.Text = headerTable.Rows[0]["RCVMoney"].ToString();
                this.txt_Date.Text = headerTable.Rows[0]["SaleDate"].ToString();
                this.txt_Employee.Text = headerTable.Rows[0]["Saller"].ToString();
            }
            if (detailTable.Rows.Count > 0)
            {
                this.lst_Details.Items.Clear();
                foreach (DataRow row in detailTable.Rows)
                {
                    ListViewItem item = new ListViewItem(row["CargoNo"].ToString());
                    item.Tag = row["CargoNo"].ToString();
                    // Index 1 selects the second image in imageList1 as the row icon.
                    item.ImageIndex = 1;
                    // The order matches the column headers: color, size, quantity, price, Agio,
                    // then ReceTotal in the seventh column.
                    item.SubItems.AddRange(new string[] { 
                            row["Color"].ToString(),
                            row["Size"].ToString(),
                            row["Quantity"].ToString(),
                            row["Price"].ToString(),
                            row["Agio"].ToString(),
                            row["ReceTotal"].ToString(),
                        });
                    // Subitems ignore their own ForeColor unless this is false; the item number is
                    // then blue and ReceTotal red.
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.Blue;
                    item.SubItems[6].ForeColor = Color.Red;
                    this.lst_Details.Items.Add(item);
                }

            }
        }

        /// <summary>
        /// Shown modally, so this form waits until the image form is closed.
        /// </summary>
        private void btn_upFP_Click(object sender, EventArgs e)
        {
            FrmImage fi = new FrmImage(SalesNo);
            fi.ShowDialog();
        }
    }
}
