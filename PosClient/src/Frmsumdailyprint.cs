/*
 * Prints a daily sales summary for the current shop from today's sales tables. The constructor
 * runs seven SQL queries and keeps each result in a DataTable field. Load then calls NewPrint2 and
 * closes the form. NewPrint2 decides by shop number whether to send text to the printer or open a
 * local web page. GetPrintContent2 builds the text in one of three layouts, and pd_PrintPage2
 * draws it page by page from a StringReader held across print events.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Windows.Forms;

using Melrorel;
using Melrorel.Pos.Data;
using Melrorel.Pos.Data.Model;

using Chill.Framework;
using Chill.Framework.Common;


namespace PosClient
{
    public class Frmsumdailyprint : System.Windows.Forms.Form
    {   

        private IContainer components;
        /// <summary>
        /// Shared print cursor: NewPrint2 seeds it with the full report, and each pd_PrintPage2
        /// call continues reading from where the previous page stopped.
        /// </summary>
        private StringReader lineReader;
        /// <summary>
        /// SQL LIKE pattern: upper-cased shop number, today's date as yyyyMMdd, then four
        /// underscores. Each underscore matches exactly one character, so shop "x1" matches "X1"
        /// plus eight date digits plus exactly four more characters.
        /// </summary>
        private string SalesNoP;
        /// <summary>
        /// Each sqlP&lt;n&gt; text pairs with the Nsdp&lt;n&gt; table of the same suffix, which is
        /// filled once in the constructor. The report code reads only the tables, never the SQL
        /// strings.
        /// </summary>
        private string sqlP;
        private string sqlP1;
        private string sqlP2;
        private string sqlP3;
        private string sqlP4;
        private string sqlP5;
        private string sqlP6;
        private DataTable Nsdp;
        private DataTable Nsdp1;
        private DataTable Nsdp2;
        private DataTable Nsdp3;
        private DataTable Nsdp4;
        private DataTable Nsdp5;
        private DataTable Nsdp6;

        /// <summary>
        /// Read once when the type is initialized. Every query in both ExecuteDataTable overloads
        /// connects with this string.
        /// </summary>
        public static readonly string connString = ConfigurationSettings.AppSettings["ConnectionString"];


        #region

        protected override void Dispose(bool disposing)
        {
            // Contained components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   InitializeComponent ,Do not modify
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Frmsumdailyprint
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "Frmsumdailyprint";
            this.Text = "Frmsumdailyprint";
            this.Load += new System.EventHandler(this.Frmsumdailyprint_Load);
            this.ResumeLayout(false);

        }

        #endregion

        #region
        public Frmsumdailyprint()
        {
            this.InitializeComponent();

            // The date part uses the clock at construction, so the tables hold that day's sales
            // even if printing happens later.
            this.SalesNoP = CommonHelper.ShpNo.ToUpper() + DateTime.Now.ToString("yyyyMMdd") + "____";
            this.sqlP = "SELECT * FROM [POS].[dbo].[SaleDetail] where SaleNo like @SalesNoP";
            this.sqlP1 = "SELECT * FROM [POS].[dbo].[Sales] where No like @SalesNoP";
            this.sqlP2 = "select SaleNo,ReceTotal from dbo.SaleDetail where cargono='C09' and SaleNo like @SalesNoP";
            this.sqlP3 = "select SaleNo,ReceTotal from dbo.SaleDetail where cargono='M088' and SaleNo like @SalesNoP";
            this.sqlP4 = "SELECT [No],[IsCreditCard],RCVMoney FROM [POS].[dbo].[Sales] where IsCreditCard='1'  and No like @SalesNoP";
            this.sqlP5 = "SELECT [No],[IsCreditCard],RCVMoney FROM [POS].[dbo].[Sales] where IsCreditCard='0'  and No like @SalesNoP";
            // Not limited to today: every SaleNo starting with A is summed, excluding the two
            // cargo numbers, one row per SaleNo. Only rows whose SaleNo equals a Sales number in
            // Nsdp1 reach the report.
            this.sqlP6 = "SELECT SaleNo,sum(ReceTotal) FROM [POS].[dbo].[SaleDetail] where SaleNo like 'A%' and CargoNo<>'C09' and CargoNo<>'M088' group by SaleNo";
            // All queries run synchronously before the form is shown. A SQL or connection
            // exception escapes the constructor, so no form is created.
            this.Nsdp = ExecuteDataTable(this.sqlP, this.SalesNoP);
            this.Nsdp1 = ExecuteDataTable(this.sqlP1, this.SalesNoP);
            this.Nsdp2 = ExecuteDataTable(this.sqlP2, this.SalesNoP);
            this.Nsdp3 = ExecuteDataTable(this.sqlP3, this.SalesNoP);
            this.Nsdp4 = ExecuteDataTable(this.sqlP4, this.SalesNoP);
            this.Nsdp5 = ExecuteDataTable(this.sqlP5, this.SalesNoP);
            // Uses the unparameterized overload because sqlP6 has no @SalesNoP placeholder.
            this.Nsdp6 = ExecuteDataTable(this.sqlP6);

        }
        private void NewPrint2()
        {
            PrintDocument printDocument = new PrintDocument();
            // Case-sensitive check on ShpNo. Numbers containing "BF-" print, others containing "A"
            // open a browser page, and any other shop does nothing.
            if (CommonHelper.ShpNo.Contains("BF-"))
            {
                try
                {
                    // Zero margins make MarginBounds start at the page edge. The paper size, given
                    // in hundredths of an inch, is applied to both the document and the printer
                    // defaults.
                    Margins margins = new Margins(0, 0, 0, 0);
                    printDocument.DefaultPageSettings.Margins = margins;
                    PaperSize paperSize = new PaperSize("First custom size", 2970, 18000);
                    paperSize.RawKind = 150;
                    printDocument.DefaultPageSettings.PaperSize = paperSize;
                    printDocument.PrinterSettings.DefaultPageSettings.PaperSize = paperSize;
                    // The report is built once here to seed lineReader. pd_PrintPage2 draws from
                    // the reader, not from a fresh copy.
                    string content = GetPrintContent2();
                    this.lineReader = new StringReader(content);
                    // Print raises PrintPage repeatedly for as long as the handler sets
                    // HasMorePages to true.
                    printDocument.PrintPage += new PrintPageEventHandler(this.pd_PrintPage2);
                    printDocument.Print();
                }
                catch (Exception ex)
                {
                    // Any exception from building or printing is shown in a message box, and the
                    // controller is told the print job ended.
                    MessageBox.Show(ex.Message, "打印出错", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    printDocument.PrintController.OnEndPrint(printDocument, new PrintEventArgs());
                }
            }
            else if (CommonHelper.ShpNo.Contains("A"))
            {                
                // These shops get no printout. explorer.exe is started with the local dailysales
                // address instead.
                System.Diagnostics.Process.Start("explorer.exe", "http://localhost/dailysales/");
            }
        }
        private void pd_PrintPage2(object sender, PrintPageEventArgs e)
        {
            // A new font is made for every page and disposed at the end of the handler.
            Font printFont = new Font("PMingLiU", 9, FontStyle.Regular);
            // The report is rebuilt only to test for emptiness. If it is empty, nothing is drawn
            // and HasMorePages keeps its default of false.
            string line = this.GetPrintContent2();
            if (!string.IsNullOrEmpty(line))
            {
                float linePerPage = 0f;
                float yPos = 0f;
                int count = 0;
                Rectangle bounds = e.MarginBounds;
                float topMargin = (float)bounds.Top;
                string textLine = null;
                // Lines per page come from dividing a fixed height by the font's line height. A
                // height of 12 gives 90.83, so counts 0 to 90 fit and 91 lines are drawn.
                linePerPage = 1090f / printFont.GetHeight(e.Graphics);
                // The page-limit test comes first, so once the page is full no further line is
                // read and consumed from the reader.
                while (count < linePerPage && (textLine = this.lineReader.ReadLine()) != null)
                {
                    yPos = topMargin + (float)count * printFont.GetHeight(e.Graphics);
                    e.Graphics.DrawString(textLine, printFont, Brushes.Black, (float)e.MarginBounds.X, yPos);
                    count++;
                }
                // A non-null textLine means the loop stopped on the line limit, not at the end of
                // the text, so another page is requested.
                if (textLine != null)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    // The empty reader makes any later print event read nothing.
                    this.lineReader = new StringReader("");
                }
            }
            printFont.Dispose();
        }
        private string GetPrintContent2()
        {
            StringBuilder sb = new StringBuilder();
            // Shop.NO picks the layout. BF is tested first, so a number containing both "BF" and
            // "A" gets the BF layout.
            if (CommonHelper.Shop.NO.ToUpper().Contains("BF"))
            {
                // This one shop number gets a fixed title and, below, skips the per-line discount
                // and receivable lines.
                if (CommonHelper.Shop.NO == "BF-325001")
                {
                    sb.AppendFormat("{0}\r\n", "示例商场示例专柜");
                }
                else
                {
                    sb.AppendFormat("{0}示例专柜\r\n", CommonHelper.Shop.Name);
                }
                string address = CommonHelper.Shop.Address;
                sb.AppendFormat("电话:{0}\r\n", CommonHelper.Shop.Tel);
                sb.AppendFormat("日期:{0}\r\n", DateTime.Now.ToString("yyyy-MM-dd"));
                if (this.Nsdp1 == null)
                {
                    return string.Empty;
                }
                sb.Append("\r\n");
                sb.Append("货号".PadRight(10));
                sb.Append("颜色".PadRight(10));
                sb.Append("尺寸".PadRight(8));
                sb.Append("单价".PadRight(7));
                sb.Append("数量".PadRight(6));
                sb.Append("总额".PadRight(11));
                sb.Append("\r\n");
                string line = "";
                double val = 0.0;
                int totalQuantity = 0;
                int saleCount = 0;
                // One printed line per SaleDetail row of today, in query order.
                foreach (DataRow dr in this.Nsdp.Rows)
                {
                    line += dr["CargoNo"].ToString().ToUpper().PadRight(11);
                    line += dr["Color"].ToString().PadRight(10);
                    line += dr["Size"].ToString().PadRight(8);
                    line += Validator.ConvertToDecimal(dr["Price"]).ToString("0.00").PadRight(8);
                    line += dr["Quantity"].ToString().PadRight(6);
                    line += Validator.ConvertToDecimal(dr["Total"]).ToString("0.00").PadRight(11);
                    sb.Append(line + "\r\n");
                    line = "";
                    if (CommonHelper.Shop.NO != "BF-325001")
                    {
                        // For all other BF shops, each item line is followed by its raw Agio value
                        // and its ReceTotal right-aligned.
                        decimal AgioMoney = Validator.ConvertToDecimal(dr["Total"]) - Validator.ConvertToDecimal(dr["ReceTotal"]);
                        sb.AppendFormat("折扣:{0}\r\n", dr["Agio"].ToString().PadLeft(51));
                        sb.AppendFormat("应收:{0}\r\n", Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00").PadLeft(69));
                    }
                    // Each ReceTotal is rounded to two places as text before it is added as a
                    // double: 12.344 contributes 12.34.
                    val += double.Parse(Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00"));
                    // int.Parse accepts the trailing spaces that PadRight adds. A non-integer
                    // quantity string throws FormatException.
                    totalQuantity += int.Parse(dr["Quantity"].ToString().PadRight(6));
                }
                // The sale count is the number of today's Sales rows, not the number of detail
                // lines.
                saleCount = Nsdp1.Rows.Count;
                sb.Append("\r\n");
                sb.AppendFormat("销售单数:{0}\r\n", saleCount.ToString().PadLeft(47));
                sb.Append("\r\n");
                sb.AppendFormat("总数量:{0}\r\n", totalQuantity.ToString().PadLeft(47));
                sb.Append("\r\n");
                sb.AppendFormat("总金额:{0}\r\n", val.ToString("0.00").PadLeft(47));
            }
            else if(CommonHelper.Shop.NO.ToUpper().Contains("A"))
            {
                sb.AppendFormat("{0}示例专柜\r\n", CommonHelper.Shop.Name);
                string address = CommonHelper.Shop.Address;
                sb.AppendFormat("电话:{0}\r\n", CommonHelper.Shop.Tel);
                sb.AppendFormat("日期:{0}\r\n", DateTime.Now.ToString("yyyy-MM-dd"));
                if (this.Nsdp1 == null)
                {
                    return string.Empty;
                }
                sb.Append("\r\n");
                sb.Append("单号".PadRight(30));
                sb.Append("销售额".PadRight(15));
                sb.Append("膠袋費".PadRight(10));
                sb.Append("代金券".PadRight(15));
                sb.Append("现金".PadRight(12));
                sb.Append("信用卡".PadRight(10));
                sb.Append("\r\n");
                string line = "";
                double val = 0.0;
                int totalQuantity = 0;
                int saleCount = 0;
                // Quantity and amount totals come from detail rows, while the table below walks
                // Sales rows.
                foreach (DataRow dr in this.Nsdp.Rows)
                {
                    val += double.Parse(Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00"));
                    totalQuantity += int.Parse(dr["Quantity"].ToString().PadRight(6));
                }

                // Column totals: fenp sums the Nsdp6 amounts, fen adds 0.50 per Nsdp3 match, fen1
                // sums absolute Nsdp2 amounts, fen2 sums cash RCVMoney and fen3 sums card
                // RCVMoney.
                decimal fen = 0.0m;
                decimal fen1 = 0.0m;
                decimal fen2 = 0.0m;
                decimal fen3 = 0.0m;
                decimal fenp = 0.0m;
                // One printed line per Sales row. Each column scans its lookup table and appends
                // one entry per match, or padding when nothing matched.
                foreach (DataRow d in this.Nsdp1.Rows)
                {
                    int bagLines = 0;
                    int voucherLines = 0;
                    int cashLines = 0;
                    int cardLines = 0;
                    line += d["No"].ToString().ToUpper().PadRight(22);

                    // Because sqlP6 groups by SaleNo there is at most one match. When there is
                    // none, nothing is appended for this column.
                    foreach (DataRow p in this.Nsdp6.Rows)
                    {
                        if (d["No"].ToString().ToUpper() == p[0].ToString().ToUpper())
                        {
                            line += p[1].ToString().ToUpper().PadRight(20);
                            fenp += decimal.Parse(p[1].ToString());
                        }
                    }

                    // Each matching Nsdp3 row appends "0.50" and adds 0.5 to fen. Two matching
                    // rows for one sale print "0.50" twice and add 1.00.
                    if (this.Nsdp3.Rows.Count > 0)
                    {
                        
                        foreach (DataRow p in this.Nsdp3.Rows)
                        {
                            
                            // The key is d[1], the second column of the Sales row by position from
                            // SELECT *, compared with the first column of each lookup row.
                            if (d[1].ToString().ToUpper() == p[0].ToString().ToUpper())
                            {
                                line += "0.50".PadRight(15);
                                bagLines++;
                                fen += 0.5m;
                            }                            
                        }                        
                        if (bagLines == 0)
                        {
                            line += "0.00".PadRight(15);
                        } 
                    }
                    else
                    {
                        line += "0.00".PadRight(15);
                    }
                    
                    if (this.Nsdp2.Rows.Count > 0)
                    {                        
                        foreach (DataRow p in this.Nsdp2.Rows)
                        {
                            
                            if (d[1].ToString().ToUpper() == p[0].ToString().ToUpper())
                            {
                                // Prints the absolute amount followed by six spaces, not padded to
                                // a fixed width, so this entry's width follows the amount's
                                // length.
                                line += Math.Abs(decimal.Parse(p["ReceTotal"].ToString())) + "".PadRight(6);                                                                
                                voucherLines++;
                                fen1 += Math.Abs(decimal.Parse(p["ReceTotal"].ToString()));
                            }
                        }
                        if (voucherLines == 0)
                        {
                            line += "".PadRight(20);
                        }
                    }
                    else {
                        line += "".PadRight(20);
                    }
                    
                    if (this.Nsdp5.Rows.Count > 0)
                    {                        
                        foreach (DataRow p in this.Nsdp5.Rows)
                        {
                            
                            if (d[1].ToString().ToUpper() == p[0].ToString().ToUpper())
                            {                                
                                // The printed cash value is the Sales row's own RCVMoney. Nsdp5
                                // only decides whether it appears.
                                line += d["RCVMoney"].ToString().PadRight(20);
                                cashLines++;
                                fen2 += decimal.Parse(d["RCVMoney"].ToString());
                            }
                            
                        }
                        if (cashLines == 0)
                        {
                            line += "".PadRight(20);
                        }
                    }
                    else
                    {
                        line += "".PadRight(20);
                    }
                    
                    if (this.Nsdp4.Rows.Count > 0)
                    {                        
                        foreach (DataRow p in this.Nsdp4.Rows)
                        {
                            
                            if (d[1].ToString().ToUpper() == p[0].ToString().ToUpper())
                            {                                
                                // Same as the cash column, but matched against Nsdp4, so RCVMoney
                                // lands here for rows found in the card query.
                                line += d["RCVMoney"].ToString().PadRight(10);
                                cardLines++;
                                fen3 += decimal.Parse(d["RCVMoney"].ToString());
                            }
                            
                        }
                        if (cardLines == 0)
                        {
                            line += "".PadRight(10);
                        }
                    }
                    else
                    {
                        line += "".PadRight(10);                       
                    }

                    sb.Append(line + "\r\n");
                    line = "";
                    
                    
                }

                // The totals row starts with 35 spaces and then prints the five accumulated sums
                // in column order.
                sb.Append("合计：");
                sb.Append("\r\n");
                sb.Append("".PadRight(35));
                sb.Append(fenp.ToString().PadRight(20));
                sb.Append(fen.ToString().PadRight(15));
                sb.Append(fen1.ToString().PadRight(15));
                sb.Append(fen2.ToString().PadRight(12));
                sb.Append(fen3.ToString().PadRight(10));                
                saleCount = Nsdp1.Rows.Count;
                sb.Append("\r\n");
                sb.AppendFormat("销售单数:{0}\r\n", saleCount.ToString().PadLeft(47));
                sb.Append("\r\n");
                sb.AppendFormat("总数量:{0}\r\n", totalQuantity.ToString().PadLeft(47));
                sb.Append("\r\n");
                sb.AppendFormat("总金额:{0}\r\n", val.ToString("0.00").PadLeft(47));
            }
            else
            {
                // Fallback layout for shop numbers containing neither BF nor A.
                sb.AppendFormat("{0}\r\n", CommonHelper.Shop.Name);
                string address = CommonHelper.Shop.Address;
                // Addresses longer than 44 characters are split at index 44. A 50-character
                // address prints 44 characters, a line break, then the last 6.
                sb.AppendFormat("{0}\r\n", (address.Length > 44 ? address.Insert(44, "\r\n") : address));
                sb.AppendFormat("Tel:{0}\r\n", CommonHelper.Shop.Tel);
                // The header uses the first Sales row, so with no sale today nothing is printed.
                if (this.Nsdp1 == null || this.Nsdp1.Rows.Count == 0)
                {
                    return string.Empty;
                }
                sb.AppendFormat("Date:{0}\r\n", Nsdp1.Rows[0]["SaleDate"].ToString().PadLeft(44));
                string shopNoLabel = "Shop No:  " + CommonHelper.Shop.NO;
                // The shop label is padded to 23 characters, so the salesperson name starts in a
                // fixed column.
                sb.AppendFormat(shopNoLabel.PadRight(23) + "Sales : {0}\r\n", Nsdp1.Rows[0]["Saller"].ToString());
                string VipNo = "";
                // The VIP line is printed blank when the first Sales row has no VipNo.
                if (Nsdp1.Rows[0]["VipNo"].ToString().Trim().Length > 0)
                {
                    VipNo = "Vip No: " + Nsdp1.Rows[0]["VipNo"].ToString();
                }
                sb.AppendFormat("{0}\r\n", VipNo);
                sb.Append("\r\n");
                sb.Append("Item No".PadRight(10));
                sb.Append("Col".PadRight(7));
                sb.Append("Size".PadRight(8));
                sb.Append("Ut.Price".PadRight(11));
                sb.Append("Qty".PadRight(6));
                sb.Append("Amount".PadRight(11));
                sb.Append("\r\n");
                string line = "";
                foreach (DataRow dr in this.Nsdp.Rows)
                {
                    line += dr["CargoNo"].ToString().PadRight(10);
                    line += dr["Color"].ToString().PadRight(7);
                    line += dr["Size"].ToString().PadRight(8);
                    line += Validator.ConvertToDecimal(dr["Price"]).ToString("0.00").PadRight(11);
                    line += dr["Quantity"].ToString().PadRight(6);
                    line += Validator.ConvertToDecimal(dr["Total"]).ToString("0.00").PadRight(11);
                    sb.Append(line + "\r\n");
                    line = "";
                    // A new Cargo instance looks up the goods name for every detail row, and the
                    // name is printed on its own line.
                    string cargo_Name = (new Cargo()).GetGoodsName(dr["CargoNo"].ToString());
                    sb.AppendFormat("{0}\r\n", cargo_Name);
                    decimal AgioMoney = Validator.ConvertToDecimal(dr["Total"]) - Validator.ConvertToDecimal(dr["ReceTotal"]);
                    sb.AppendFormat("Discount:{0}\r\n", dr["Agio"].ToString().PadLeft(51));
                    sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00").PadLeft(69));
                }
                sb.Append("\r\n");
                // Total and cash both print the sum of today's TotalMoney, and change due is always
                // 0.00.
                sb.AppendFormat("Total Amt:{0}\r\n", Validator.ConvertToDecimal(Nsdp1.Compute("Sum(TotalMoney)", "")).ToString("0.00").PadLeft(47));
                sb.Append("Cash:");
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(Nsdp1.Compute("Sum(TotalMoney)", "")).ToString("0.00").PadLeft(55));
                sb.Append("Change Due:");
                sb.AppendFormat("{0}\r\n", Validator.ConvertToDecimal("0.00").ToString("0.00").PadLeft(43));
                sb.Append("\r\n");
                // Fixed return and exchange conditions follow every receipt in this layout.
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
        /// Runs a query with no parameters on a new connection and returns its rows. Exceptions
        /// propagate to the caller.
        /// </summary>
        public static DataTable ExecuteDataTable(string cmdText)
        {
            DataTable dataTable = new DataTable();
            using (SqlConnection sqlConnection = new SqlConnection(Frmsumdailyprint.connString))
            {
                // Fill opens the closed connection itself, and the using block disposes it even
                // when Fill throws.
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(cmdText, sqlConnection);
                sqlDataAdapter.SelectCommand.CommandType = CommandType.Text;
                // Timeout in seconds.
                sqlDataAdapter.SelectCommand.CommandTimeout = 360;
                sqlDataAdapter.Fill(dataTable);
                sqlConnection.Close();
            }
            return dataTable;
        }
        private static DataTable ExecuteDataTable(string cmdText, string salesNo)
        {
            DataTable dataTable = new DataTable();
            using (SqlConnection sqlConnection = new SqlConnection(Frmsumdailyprint.connString))
            {
                SqlDataAdapter sqlDataAdapter = new SqlDataAdapter(cmdText, sqlConnection);
                sqlDataAdapter.SelectCommand.CommandType = CommandType.Text;
                sqlDataAdapter.SelectCommand.CommandTimeout = 360;
                // AddWithValue infers the parameter type from the string value.
                sqlDataAdapter.SelectCommand.Parameters.AddWithValue("@SalesNoP", salesNo);
                sqlDataAdapter.Fill(dataTable);
                sqlConnection.Close();
            }
            return dataTable;
        }

        #endregion

        /// <summary>
        /// Runs after construction, so all tables are already filled.
        /// </summary>
        private void Frmsumdailyprint_Load(object sender, EventArgs e)
        {

            if (this.Nsdp.Rows.Count > 0)
            {
                foreach (DataRow row in this.Nsdp.Rows)
                {
                    ListViewItem item = new ListViewItem(row["CargoNo"].ToString());
                    item.Tag = row["CargoNo"].ToString();
                    item.ImageIndex = 1;
                    item.SubItems.AddRange(new string[]
			{
				row["Color"].ToString(),
				row["Size"].ToString(),
                row["Quantity"].ToString(),
                row["Price"].ToString(),
                row["Agio"].ToString(),
				row["ReceTotal"].ToString()
			});
                    item.UseItemStyleForSubItems = false;
                    item.SubItems[0].ForeColor = Color.Blue;
                    item.SubItems[6].ForeColor = Color.Red;
                }

            }
            // Printing happens during Load, and the form closes as soon as NewPrint2 returns,
            // whether it printed, opened the browser or did nothing.
            NewPrint2();
            this.Close();
        }
        private void button1_Click(object sender, EventArgs e)
        {
        }
    }
}
