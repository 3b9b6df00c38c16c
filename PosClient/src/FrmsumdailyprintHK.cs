/*
 * Prints a day-end sales summary for the current shop. The constructor builds a sale-number
 * pattern from the shop number and today's date, then runs seven queries whose result tables are
 * kept in fields. GetPrintContent2 turns those tables into fixed-width report text in one of three
 * layouts chosen by the shop number. pd_PrintPage2 draws text page by page from the shared
 * lineReader. The Load handler wired by the designer starts explorer.exe with a fixed local web
 * address and closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.Configuration;
using Chill.Framework.Common;
using Melrorel.Pos.Data.Model;
using System.IO;
using System.Data.SqlClient;
using System.Text;

namespace PosClient
{
    /// <summary>
    /// Summary description for Frmsumdailyprint.
    /// </summary>
    public class FrmsumdailyprintHK : System.Windows.Forms.Form
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        /// <summary>
        /// Shared across PrintPage calls: each page continues reading where the previous page
        /// stopped, and it is replaced by an empty reader once the last line has been drawn.
        /// </summary>
        private StringReader lineReader;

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

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // FrmsumdailyprintHK
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 262);
            this.Name = "FrmsumdailyprintHK";
            this.Text = "FrmsumdailyprintHK";
            this.Load += new System.EventHandler(this.FrmsumdailyprintHK_Load);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// All database work happens here, synchronously, before the form is shown; a failing query
        /// throws out of the constructor.
        /// </summary>
        public FrmsumdailyprintHK()
        {
            InitializeComponent();

            // The pattern is the upper-cased shop number, the eight-digit date and four
            // underscores. In a LIKE each underscore matches exactly one character, so shop "s01"
            // matches only sale numbers of the form "S01" + date + four more characters.
            SalesNoP = CommonHelper.ShpNo.ToUpper() + System.DateTime.Now.ToString("yyyyMMdd") + "____";
            sqlP = "SELECT * FROM [POS].[dbo].[SaleDetail] where SaleNo like @SalesNo";
            sqlP1 = "SELECT * FROM [POS].[dbo].[Sales] where No like @SalesNo";
            // Nsdp2 and Nsdp3 hold the lines of two specific cargo numbers; in the "A" layout they
            // feed the voucher and bag-fee columns respectively.
            sqlP2 = "select SaleNo,ReceTotal from dbo.SaleDetail where cargono='C09' and SaleNo like @SalesNo";
            sqlP3 = "select SaleNo,ReceTotal from dbo.SaleDetail where cargono='M088' and SaleNo like @SalesNo";
            // Nsdp4 and Nsdp5 split today's sales by the IsCreditCard flag and decide whether a
            // sale's RCVMoney lands in the card or the cash column.
            sqlP4 = "SELECT [No],[IsCreditCard],RCVMoney FROM [POS].[dbo].[Sales] where IsCreditCard='1'  and No like @SalesNo";
            sqlP5 = "SELECT [No],[IsCreditCard],RCVMoney FROM [POS].[dbo].[Sales] where IsCreditCard='0'  and No like @SalesNo";
            // This query has no date or shop filter: it sums ReceTotal per sale for every sale
            // number starting with 'A', leaving out the two cargo numbers above. It therefore runs
            // through the overload without a parameter.
            sqlP6 = "SELECT SaleNo,sum(ReceTotal) FROM [POS].[dbo].[SaleDetail] where SaleNo like 'A%' and CargoNo<>'C09' and CargoNo<>'M088' group by SaleNo";
            Nsdp = ExecuteDataTable(sqlP, SalesNoP);
            Nsdp1 = ExecuteDataTable(sqlP1, SalesNoP);
            Nsdp2 = ExecuteDataTable(sqlP2, SalesNoP);
            Nsdp3 = ExecuteDataTable(sqlP3, SalesNoP);
            Nsdp4 = ExecuteDataTable(sqlP4, SalesNoP);
            Nsdp5 = ExecuteDataTable(sqlP5, SalesNoP);
            Nsdp6 = ExecuteDataTable(sqlP6);
        }

        private void NewPrint2()
        {
        }

        /// <summary>
        /// Gets the whole report text again on each page but draws from lineReader; the text only
        /// decides whether anything is drawn.
        /// </summary>
        private void pd_PrintPage2(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            System.Drawing.Font printDocFont = new System.Drawing.Font("PMingLiU", 9, FontStyle.Regular);

            string printContent = GetPrintContent2();
            if (!string.IsNullOrEmpty(printContent))
            {
                float lineOffsetBottom = e.MarginBounds.Top;
                int linXNum = 0;
                string lineContent = null;
                // Determine how many lines from the string to draw on the page
                Rectangle margin = e.MarginBounds;
                float lineOffsetBottom1 = (float)margin.Top;
                // Lines per page is 1090 divided by the font height; with a height of 14.5 the
                // bound is about 75.2, so indices 0 to 75 give 76 lines.
                for (linXNum = 0;
                linXNum < 1090 / printDocFont.GetHeight(
                e.Graphics);
                linXNum++)
                {
                    lineContent = lineReader.ReadLine();
                    if (lineContent == null)
                    {
                        break;
                    }
                    else
                    {
                        // Each line's top is the top margin plus its index times the line height,
                        // so lines start fresh at the margin on every page.
                        lineOffsetBottom = lineOffsetBottom1 + (linXNum * printDocFont.GetHeight(e.Graphics));
                        e.Graphics.DrawString(lineContent, printDocFont, Brushes.Black, e.MarginBounds.X, lineOffsetBottom);
                    }
                }
                // A non-null last line means the loop ended on the line limit with text possibly
                // left, so another page is requested; null means the reader ran dry.
                if (lineContent != null)
                {
                    e.HasMorePages = true;
                }
                else
                {
                    e.HasMorePages = false;
                    lineReader = new StringReader(string.Empty);
                }
            }
            printDocFont.Dispose();
        }

        /// <summary>
        /// Picks a layout by shop number. A number containing "BF" (checked first,
        /// case-insensitively) gives the counter layout; otherwise one containing "A" gives a
        /// per-sale payment table; anything else gets the store receipt layout. Returns an empty
        /// string when the needed Sales table is missing or, for the store layout, empty.
        /// </summary>
        private string GetPrintContent2()
        {
            StringBuilder printInfo = new StringBuilder();
            string sD;
            double dT; int qT; int scT;
            int bq;

            if (CommonHelper.Shop.NO.ToUpper().Contains("BF"))//专柜计算日结
            {
                #region 专柜日结
                // One fixed shop number gets a fixed heading and, in the loop below, no discount
                // or receivable lines.
                if (CommonHelper.Shop.NO == "BF-325001")
                {
                    printInfo.AppendFormat("{0}\r\n", "示例广场星河专柜");
                }
                else
                {
                    printInfo.AppendFormat("{0}星河专柜\r\n", CommonHelper.Shop.Name);
                }
                string msgAddress = CommonHelper.Shop.Address;
                printInfo.AppendFormat("电话:{0}\r\n", CommonHelper.Shop.Tel);
                printInfo.AppendFormat("日期:{0}\r\n", System.DateTime.Now.ToString("yyyy-MM-dd"));
                if (Nsdp1 == null)
                {
                    return string.Empty;
                }
                printInfo.Append("\r\n");
                printInfo.Append("货号".PadRight(10));
                printInfo.Append("颜色".PadRight(10));
                printInfo.Append("尺寸".PadRight(8));
                printInfo.Append("单价".PadRight(7));
                printInfo.Append("数量".PadRight(6));
                printInfo.Append("总额".PadRight(11));
                printInfo.Append("\r\n");

                sD = "";
                dT = 0; qT = 0; scT = 0;
                // One row per detail line: cargo number, colour, size, unit price, quantity and
                // line total, each padded into a fixed-width column.
                foreach (DataRow dr in Nsdp.Rows)
                {
                    sD += dr["CargoNo"].ToString().ToUpper().PadRight(11);
                    sD += dr["Color"].ToString().PadRight(10);
                    sD += dr["Size"].ToString().PadRight(8);
                    sD += Validator.ConvertToDecimal(dr["Price"]).ToString("0.00").PadRight(8);
                    sD += dr["Quantity"].ToString().PadRight(6);
                    sD += Validator.ConvertToDecimal(dr["Total"]).ToString("0.00").PadRight(11);
                    printInfo.Append(sD + "\r\n");
                    sD = "";
                    if (CommonHelper.Shop.NO != "BF-325001")
                    {
                        var disP = Validator.ConvertToDecimal(dr["Total"]) - Validator.ConvertToDecimal(dr["ReceTotal"]);
                        printInfo.AppendFormat("折扣:{0}\r\n", dr["Agio"].ToString().PadLeft(51));
                        printInfo.AppendFormat("应收:{0}\r\n", Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00").PadLeft(69));
                    }
                    // ReceTotal is rounded to two decimals through a string round trip before
                    // being added. Quantity's trailing padding is whitespace, which int.Parse
                    // accepts, but a non-integer quantity throws.
                    dT += double.Parse(Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00"));
                    qT += int.Parse(dr["Quantity"].ToString().PadRight(6));
                }
                // The sale count is the number of Sales header rows, not of detail lines.
                scT = Nsdp1.Rows.Count;
                printInfo.Append("\r\n");
                printInfo.AppendFormat("销售单数:{0}\r\n", scT.ToString().PadLeft(47));
                printInfo.Append("\r\n");
                printInfo.AppendFormat("总数量:{0}\r\n", qT.ToString().PadLeft(47));
                printInfo.Append("\r\n");
                printInfo.AppendFormat("总金额:{0}\r\n", dT.ToString("0.00").PadLeft(47));
                #endregion
            }
            else if (CommonHelper.Shop.NO.ToUpper().Contains("A"))
            {
                printInfo.AppendFormat("{0}星河专柜\r\n", CommonHelper.Shop.Name);
                string msgAddress = CommonHelper.Shop.Address;
                printInfo.AppendFormat("电话:{0}\r\n", CommonHelper.Shop.Tel);
                printInfo.AppendFormat("日期:{0}\r\n", System.DateTime.Now.ToString("yyyy-MM-dd"));
                if (Nsdp1 == null)
                {
                    return string.Empty;
                }
                printInfo.Append("\r\n");
                printInfo.Append("单号".PadRight(30));
                printInfo.Append("销售额".PadRight(15));
                printInfo.Append("膠袋費".PadRight(10));
                printInfo.Append("代金券".PadRight(15));
                printInfo.Append("现金".PadRight(12));
                printInfo.Append("信用卡".PadRight(10));
                printInfo.Append("\r\n");

                sD = "";
                dT = 0; qT = 0; scT = 0;
                // Total quantity and amount come from all of today's detail lines, not from the
                // per-sale rows printed below.
                foreach (DataRow dr in Nsdp.Rows)
                {
                    dT += double.Parse(Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00"));
                    qT += int.Parse(dr["Quantity"].ToString().PadRight(6));
                }                
                decimal tunmber = 0.0m, v_tunmber = 0.0m, c_tunmber = 0.0m, t_tunmber = 0.0m; //tunmber:膠袋費;v_tunmber:代金券;c_tunmber:现金;t_tunmber:信用卡;
                decimal tunmberR = 0.0m;
                // Builds one row per sale: its number, its merchandise sum from Nsdp6, then bag
                // fee, voucher, cash and card columns. The last four are padded to a zero or blank
                // cell when the sale has no match.
                foreach (DataRow dr in Nsdp1.Rows)
                {
                    int bagLines = 0;
                    int voucherLines = 0;
                    int cashLines = 0;
                    int cardLines = 0;
                    sD += dr["No"].ToString().ToUpper().PadRight(22);
                    foreach(DataRow rs in Nsdp6.Rows)
                    {
                        // Matches on the sale number; because the loop runs over today's sales
                        // only, tunmberR totals just the Nsdp6 sums that belong to them.
                        if(dr["No"].ToString().ToUpper() == rs[0].ToString().ToUpper())
                        {
                            sD += rs[1].ToString().ToUpper().PadRight(20);
                            tunmberR += decimal.Parse(rs[1].ToString());
                        }
                    }

                    if (Nsdp3.Rows.Count>0)
                    {
                        foreach (DataRow rs in Nsdp3.Rows)
                        {
                            // The bag, voucher, cash and card matches compare the Sales row's
                            // second column, by SELECT * order, with the first column of the other
                            // table rather than using the No column.
                            if (dr[1].ToString().ToUpper() == rs[0].ToString().ToUpper())
                            {
                                // Each matching bag-fee line adds a fixed 0.50 whatever its own
                                // amount; two such lines on one sale append two cells and add 1.00
                                // to tunmber.
                                sD += "0.50".PadRight(15);
                                bagLines++;
                                tunmber += 0.5m;
                            }
                        }
                        if (bagLines == 0)
                        {
                            sD += "0.00".PadRight(15);
                        }
                    }
                    else
                    {
                        sD += "0.00".PadRight(15);
                    }
                    if (Nsdp2.Rows.Count > 0)
                    {
                        foreach (DataRow rs in Nsdp2.Rows)
                        {
                            if (dr[1].ToString().ToUpper() == rs[0].ToString().ToUpper())
                            {
                                // The voucher amount is shown and totalled as an absolute value,
                                // so a ReceTotal of -20 appears and counts as 20.
                                sD += Math.Abs(decimal.Parse(rs["ReceTotal"].ToString())).ToString() + "".PadRight(6);
                                voucherLines++;
                                v_tunmber += Math.Abs(decimal.Parse(rs["ReceTotal"].ToString()));
                            }                            
                        }
                        if (voucherLines == 0)
                        {
                            sD += "".PadRight(20);
                        }
                    }
                    else
                    {
                        sD += "".PadRight(20);
                    }

                    if (Nsdp5.Rows.Count > 0)
                    {
                        foreach (DataRow rs in Nsdp5.Rows)
                        {
                            if (dr[1].ToString().ToUpper() == rs[0].ToString().ToUpper())
                            {
                                // The amount printed is the Sales row's own RCVMoney; the Nsdp5
                                // row only confirms the sale is not a card sale.
                                sD += dr["RCVMoney"].ToString().PadRight(20);
                                cashLines++;
                                c_tunmber += decimal.Parse(dr["RCVMoney"].ToString());

                            }
                        }
                        if (cashLines == 0)
                        {
                            sD += "".PadRight(20);
                        }
                    }
                    else
                    {
                        sD += "".PadRight(20);
                    }

                    if (Nsdp4.Rows.Count > 0)
                    {
                        foreach (DataRow rs in Nsdp4.Rows)
                        {
                            if (dr[1].ToString().ToUpper() == rs[0].ToString().ToUpper())
                            {
                                // Same for card sales, with a narrower column.
                                sD += dr["RCVMoney"].ToString().PadRight(10);
                                cardLines++;
                                t_tunmber += decimal.Parse(dr["RCVMoney"].ToString());
                            }
                        }
                        if (cardLines == 0)
                        {
                            sD += "".PadRight(10);
                        }
                    }
                    else
                    {
                        sD += "".PadRight(10);
                    }

                    printInfo.Append(sD + "\r\n");
                    sD = "";                   
                }
                // Totals row: the padded blank aligns the merchandise, bag fee, voucher, cash and
                // card sums under their columns.
                printInfo.Append("合计：");
                printInfo.Append("\r\n");
                printInfo.Append("".PadRight(35));
                printInfo.Append(tunmberR.ToString().PadRight(20));
                printInfo.Append(tunmber.ToString().PadRight(15));
                printInfo.Append(v_tunmber.ToString().PadRight(15));
                printInfo.Append(c_tunmber.ToString().PadRight(12));
                printInfo.Append(t_tunmber.ToString().PadRight(10));
                // The sale count again comes from the Sales header rows.
                bq = Nsdp1.Rows.Count;
                printInfo.Append("\r\n");
                printInfo.AppendFormat("销售单数:{0}\r\n", bq.ToString().PadLeft(47));
                printInfo.Append("\r\n");
                printInfo.AppendFormat("总数量:{0}\r\n", qT.ToString().PadLeft(47));
                printInfo.Append("\r\n");
                printInfo.AppendFormat("总金额:{0}\r\n", dT.ToString("0.00").PadLeft(47));
            }
            else
            {
                #region 门店日结

                printInfo.AppendFormat("{0}\r\n", CommonHelper.Shop.Name);
                string msgAddress = CommonHelper.Shop.Address;
                // Addresses over 44 characters get a break after the 44th; a 60-character address
                // prints as 44 then 16 characters, and only one break is ever inserted.
                printInfo.AppendFormat("{0}\r\n", (msgAddress.Length > 44 ? msgAddress.Insert(44, "\r\n") : msgAddress));
                printInfo.AppendFormat("Tel:{0}\r\n", CommonHelper.Shop.Tel);
                // The store layout reads the first sale's date, seller and VIP number, so with no
                // Sales row for today nothing is printed.
                if (Nsdp1 == null || Nsdp1.Rows.Count == 0)
                {
                    return string.Empty;
                }
                // Date, seller and VIP number all come from the first Sales row only.
                printInfo.AppendFormat("Date:{0}\r\n", Nsdp1.Rows[0]["SaleDate"].ToString().PadLeft(44));

                string shopNoLabel = "Shop No:  " + CommonHelper.Shop.NO;
                printInfo.AppendFormat(shopNoLabel.PadRight(23) + "Sales : {0}\r\n", Nsdp1.Rows[0]["Saller"].ToString());
                string vipLine = "";
                // The VIP line is printed empty when the first sale has no VIP number.
                if (Nsdp1.Rows[0]["VipNo"].ToString().Trim().Length > 0)
                {
                    vipLine = "Vip No: " + Nsdp1.Rows[0]["VipNo"].ToString();
                }
                printInfo.AppendFormat("{0}\r\n", vipLine);
                printInfo.Append("\r\n");
                printInfo.Append("Item No".PadRight(10));
                printInfo.Append("Col".PadRight(7));
                printInfo.Append("Size".PadRight(8));
                printInfo.Append("Ut.Price".PadRight(11));
                printInfo.Append("Qty".PadRight(6));
                printInfo.Append("Amount".PadRight(11));
                printInfo.Append("\r\n");


                sD = "";
                foreach (DataRow dr in Nsdp.Rows)
                {
                    sD += dr["CargoNo"].ToString().PadRight(10);
                    sD += dr["Color"].ToString().PadRight(7);
                    sD += dr["Size"].ToString().PadRight(8);
                    sD += Validator.ConvertToDecimal(dr["Price"]).ToString("0.00").PadRight(11);
                    sD += dr["Quantity"].ToString().PadRight(6);
                    sD += Validator.ConvertToDecimal(dr["Total"]).ToString("0.00").PadRight(11);
                    printInfo.Append(sD + "\r\n");
                    sD = "";

                    // One goods-name lookup per detail line, printed on its own line under the
                    // item row.
                    string cargoName = new Cargo().GetGoodsName(dr["CargoNo"].ToString());
                    printInfo.AppendFormat("{0}\r\n", cargoName);

                    var disP = Validator.ConvertToDecimal(dr["Total"]) - Validator.ConvertToDecimal(dr["ReceTotal"]);
                    // Each item is followed by its Agio value and its ReceTotal, right-aligned to
                    // fixed widths.
                    printInfo.AppendFormat("Discount:{0}\r\n", dr["Agio"].ToString().PadLeft(51));
                    printInfo.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(dr["ReceTotal"]).ToString("0.00").PadLeft(69));
                }
                printInfo.Append("\r\n");
                // Total Amt and Cash both show the sum of today's TotalMoney, and Change Due always
                // prints 0.00.
                printInfo.AppendFormat("Total Amt:{0}\r\n", Validator.ConvertToDecimal(Nsdp1.Compute("Sum(TotalMoney)", "")).ToString("0.00").PadLeft(47));
                printInfo.Append("Cash:");
                printInfo.AppendFormat("{0}\r\n", Validator.ConvertToDecimal(Nsdp1.Compute("Sum(TotalMoney)", "")).ToString("0.00").PadLeft(55));
                printInfo.Append("Change Due:");
                printInfo.AppendFormat("{0}\r\n", Validator.ConvertToDecimal("0.00").ToString("0.00").PadLeft(43));
                printInfo.Append("\r\n");

                // The closing conditions are fixed text appended after the totals.
                printInfo.Append("*Conditions of no refund and exchange: *\r\n");

                printInfo.Append("1.Return for exchange must be done within 14 days from \r\nthe date of purchase.\r\n");
                printInfo.Append("2.A valid receipt must be provided when returning \r\nthe items.\r\n");
                printInfo.Append("3.All returns must be unworn, unwashed and unaltered, \r\nreturned items must in or with their original packaging \r\nwith labels intact.\r\n");
                printInfo.Append("4.Exchange must take place at the same shop where \r\nmerchandises were purchased.\r\n");
                printInfo.Append("5.For hygienic reason, underwear is non-exchangeable.\r\n");
                printInfo.Append("6.All sales items are non-exchangeable.\r\n");
                printInfo.Append("7.Merchandises are allowed to exchange once due to \r\nquality issues.\r\n");
                printInfo.Append("8.Sample Retail Co. reserves the final \r\n rights of decision.\r\n");
                #endregion
            }

            return printInfo.ToString();
        }

        /// <summary>
        /// Runs a query without parameters into a new DataTable over a fresh connection, with a
        /// 360-second command timeout. The adapter opens the connection for the fill, and the using
        /// block disposes it. An empty result gives a table with columns but no rows.
        /// </summary>
        public static DataTable ExecuteDataTable(string cmdText)
        {
            DataTable resultDataTable = new DataTable();
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlDataAdapter adapter = new SqlDataAdapter(cmdText, connection);
                adapter.SelectCommand.CommandType = CommandType.Text;
                adapter.SelectCommand.CommandTimeout = 360;
                adapter.Fill(resultDataTable);
                connection.Close();
            }
            return resultDataTable;
        }

        private static DataTable ExecuteDataTable(string cmdText, string salesNo)
        {
            DataTable resultDataTable = new DataTable();
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlDataAdapter adapter = new SqlDataAdapter(cmdText, connection);
                adapter.SelectCommand.CommandType = CommandType.Text;
                adapter.SelectCommand.CommandTimeout = 360;
                adapter.SelectCommand.Parameters.AddWithValue("@SalesNo", salesNo);
                adapter.Fill(resultDataTable);
                connection.Close();
            }
            return resultDataTable;
        }

        /// <summary>
        /// Result tables filled once in the constructor and only read afterwards, by
        /// GetPrintContent2 and the list-building load method.
        /// </summary>
        System.Data.DataTable Nsdp;
        System.Data.DataTable Nsdp1;
        System.Data.DataTable Nsdp2;
        System.Data.DataTable Nsdp3;
        System.Data.DataTable Nsdp4;
        System.Data.DataTable Nsdp5;
        System.Data.DataTable Nsdp6;

        /// <summary>
        /// The sale-number LIKE pattern and the query texts, kept only for the constructor's calls.
        /// </summary>
        String SalesNoP;
        string sqlP;
        string sqlP1;
        string sqlP2;
        string sqlP3;
        string sqlP4;
        string sqlP5;
        string sqlP6;

        /// <summary>
        /// Read from the application settings once, when the class is first used, and shared by
        /// both ExecuteDataTable overloads.
        /// </summary>
        public static readonly string connString = ConfigurationSettings.AppSettings["ConnectionString"];
        /// <summary>
        /// Builds one list item per detail line, with the cargo number as text and tag. The six
        /// added sub-items put ReceTotal at index 6, coloured red, while the cargo number at index
        /// 0 is blue. Then calls NewPrint2 and closes the form.
        /// </summary>
        private void Frmsumdailyprint_Load(object sender, System.EventArgs e)
        {

            if (Nsdp.Rows.Count > 0)
            {
                foreach (DataRow dr in Nsdp.Rows)
                {
                    ListViewItem lvi = new ListViewItem(dr["CargoNo"].ToString());
                    lvi.Tag = dr["CargoNo"].ToString();
                    lvi.ImageIndex = 1;
                    lvi.SubItems.AddRange(new string[] { dr["Color"].ToString() 
	                     , dr["Size"].ToString() 
	                     , dr["Quantity"].ToString() 
	                     , dr["Price"].ToString() 
	                     , dr["Agio"].ToString() 
	                     , dr["ReceTotal"].ToString() });
                    lvi.UseItemStyleForSubItems = false;
                    lvi.SubItems[0].ForeColor = Color.Blue;
                    lvi.SubItems[6].ForeColor = Color.Red;
                }
            }
            NewPrint2();
            this.Close();
        }
        /// <summary>
        /// Wired to the form's Load event by InitializeComponent: it starts explorer.exe with a
        /// fixed local web address and closes the form, so the form does not stay open.
        /// </summary>
        private void FrmsumdailyprintHK_Load(object sender, EventArgs e)
        {
            System.Diagnostics.Process.Start("explorer.exe", "http://localhost/dailysales/");
            this.Close();
        }
    }
}
