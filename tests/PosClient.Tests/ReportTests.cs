/*
 * Runs FrmRpt's search for each report kind named in its constructor. Each test fills the private
 * text boxes and date pickers, invokes the search handler, and reads the pager's rows and the
 * quantity and money labels. The constructor reloads two VIPs before every test. Once per database
 * it also writes two goods with stock and three VIP sales, then moves their SaleDate into a past
 * month with SQL. Two sales fall on the 5th and one on the 20th, so each report is checked on a
 * whole-month window and a narrower one. Search and Totals are the shared readers, and TotalRow is
 * also called alone on a hand-made set.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Reflection;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// FrmRpt's own search (btnSearch_Click) for each report type, on sales of 2001-03 of goods RTG01/RTG02
    /// to VIPs RT8001/RT8002 (names and phones stored encrypted, as the head-office download does).
    /// </summary>
    [Collection("db")]
    public class ReportTests
    {
        /// <summary>
        /// The first-ten-days window holds the two sales of the 5th; the fifteenth-to-end window
        /// holds only the sale of the 20th.
        /// </summary>
        static readonly DateTime Mar1 = new DateTime(2001, 3, 1), Mar10 = new DateTime(2001, 3, 10),
            Mar15 = new DateTime(2001, 3, 15), Mar31 = new DateTime(2001, 3, 31);

        public ReportTests()
        {
            // vipInfo.Add replaces every VIP of another shop, so the VIPs are loaded before each test.
            DataLayerTests.OneShop();
            new vipInfo().Add(DataLayerTests.Table("vip_id,vip_cardNo,vip_cname,vip_phone,vip_currMonth,vip_prePoints,vip_currPoints,vip_marriage,vip_cardtype,vip_barcode,shp_name",
                new object[] { "8801", "RT8001", "赵敏", "13912345678", "300", "100", "60", "0", "金卡", "R8001", "BF-286001" },
                new object[] { "8802", "RT8002", "周芷若", "13987654321", "200", "40", "25", "0", "银卡", "R8002", "BF-286001" }), new Label());
            // The check on the first sale number means goods and sales are written once per
            // database, while the VIPs above are reloaded every time.
            if (new Melrorel.Pos.Data.SQLServerDAL.Sales().Exists("RT200103050001")) return;
            // Stock is 7 × 100 and 3 × 50, which the stock report totals as 7/700.00 and 3/150.00.
            DataLayerTests.Goods("RTG01", "01", "M", 100m, 7);
            DataLayerTests.Goods("RTG02", "02", "L", 50m, 3);
            // Lines come as triples of goods, price and quantity: this sale is 2 × 100 + 1 × 50 =
            // 250. Over the month all three sales give 6 pieces for 450, and the first VIP's two
            // sales give 5 pieces for 350.
            Sale("RT200103050001", "RT8001", new DateTime(2001, 3, 5), "RTG01", 100m, 2, "RTG02", 50m, 1);
            Sale("RT200103050002", "RT8002", new DateTime(2001, 3, 5), "RTG01", 100m, 1);
            Sale("RT200103200001", "RT8001", new DateTime(2001, 3, 20), "RTG02", 50m, 2);
        }

        /// <summary>
        /// The triples must hold a string, a decimal and an int, or the casts throw. Each line has
        /// Agio 1, so Total and ReceTotal both equal price × quantity.
        /// </summary>
        static void Sale(string no, string vip, DateTime date, params object[] lines)
        {
            Melrorel.Pos.Data.Model.Sales sale = new Melrorel.Pos.Data.Model.Sales();
            sale.No = no; sale.VipNo = vip; sale.Saller = "RTS1"; sale.UserName = "admin123"; sale.Flag = 0;
            new Melrorel.Pos.Data.SQLServerDAL.Sales().Add(sale);
            for (int i = 0; i < lines.Length; i += 3)
            {
                Melrorel.Pos.Data.Model.SaleDetail d = new Melrorel.Pos.Data.Model.SaleDetail();
                d.SaleNo = no; d.No = no; d.CargoNo = (string)lines[i]; d.Color = d.CargoNo == "RTG01" ? "01" : "02";
                d.Size = d.CargoNo == "RTG01" ? "M" : "L"; d.Price = (decimal)lines[i + 1]; d.Agio = 1m; d.Quantity = (int)lines[i + 2];
                d.Total = d.Price * d.Quantity; d.ReceTotal = d.Total;
                new Melrorel.Pos.Data.SQLServerDAL.SaleDetail().Add(d);
            }
            // Sales.Add leaves SaleDate to the database (now); the reports are tried on a past month.
            Melrorel.Pos.Data.SQLServerDAL.DbHelperSQL.ExecuteSql("UPDATE Sales SET SaleDate=@d WHERE [No]=@no", new SqlParameter("@d", date), new SqlParameter("@no", no));
        }

        static T Field<T>(FrmRpt f, string name)
        {
            return (T)typeof(FrmRpt).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f);
        }

        /// <summary>Sets the boxes and dates, runs 查询 and returns every row the pager holds.</summary>
        static DataTable Search(FrmRpt f, string box1, string box2, string box3, DateTime from, DateTime to)
        {
            // The boxes mean different things per report: VIP number or phone for VIP reports, and
            // goods number, colour and size for stock.
            Field<TextBox>(f, "txtVipNo").Text = box1;
            Field<TextBox>(f, "txtTel").Text = box2;
            Field<TextBox>(f, "txtIdCard").Text = box3;
            // The search reads the pickers' Text, which Mono's DateTimePicker only keeps once its window exists.
            foreach (string name in new string[] { "dateAfter", "dateBefore" })
            {
                DateTimePicker picker = Field<DateTimePicker>(f, name);
                // Handle is read only for its side effect of creating the window, and that must
                // happen before Value is set.
                IntPtr handle = picker.Handle;
                picker.Value = name == "dateAfter" ? from : to;
            }
            typeof(FrmRpt).GetMethod("btnSearch_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
            return Field<Chill.Framework.DataGrid.DataGridPager>(f, "dataGridPager1").DataSource;
        }

        static string Totals(FrmRpt f)
        {
            // The money label is reparsed and shown with two decimals, so 450 and 450.0000 both
            // compare as 450.00.
            return Field<Label>(f, "lblQuantity").Text + "/" + decimal.Parse(Field<Label>(f, "lblTotalMoney").Text).ToString("0.00");
        }

        /// <summary>
        /// The first ten days give the three VIP lines of the two sales on the 5th; the later
        /// window gives only the line of the sale on the 20th. The LIKE filter ignores VIP sales
        /// written by other tests.
        /// </summary>
        [Fact]
        public void VipConsumptionListsTheVipSaleLinesOfTheDates()
        {
            using (FrmRpt f = new FrmRpt("", "会员消费"))
            {
                Assert.Equal(3, Search(f, "", "", "", Mar1, Mar10).Select("VipNo LIKE 'RT80%'").Length);
                DataTable later = Search(f, "", "", "", Mar15, Mar31);
                Assert.Equal("RT200103200001", later.Select("VipNo LIKE 'RT80%'")[0]["SaleNo"]);
                Assert.Single(later.Select("VipNo LIKE 'RT80%'"));
            }
        }

        /// <summary>
        /// Rows are grouped by seller and goods: RTG01 sold 2 + 1 = 3 and RTG02 sold 1 + 2 = 3, two
        /// rows for 6/450.00. After the fifteenth only 2 × 50 remains.
        /// </summary>
        [Fact]
        public void SalesPerformanceSumsEachSellersGoodsAndTotals()
        {
            using (FrmRpt f = new FrmRpt("sale", "销售业绩"))
            {
                DataTable dt = Search(f, "", "", "", Mar1, Mar31);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal(3, Convert.ToInt32(dt.Select("Saller='RTS1' AND CargoNo='RTG01'")[0]["Quantity"]));
                Assert.Equal("6/450.00", Totals(f));
                Search(f, "", "", "", Mar15, Mar31);
                Assert.Equal("2/100.00", Totals(f));
            }
        }

        /// <summary>
        /// RT8001's month has three lines, 2 × 100 + 1 × 50 + 2 × 50 = 350 over 5 pieces, and
        /// RT8002 has one line of 100. Clearing must empty the VIP box, after which all four VIP
        /// lines come back.
        /// </summary>
        [Fact]
        public void VipSaleNarrowsToTheVipNumberAndClearEmptiesTheBoxes()
        {
            using (FrmRpt f = new FrmRpt("vipsale", "会员销售"))
            {
                Assert.Equal(3, Search(f, "RT8001", "", "", Mar1, Mar31).Rows.Count);
                Assert.Equal("5/350.00", Totals(f));
                Assert.Single(Search(f, "RT8002", "", "", Mar1, Mar31).Rows);
                Assert.Equal("1/100.00", Totals(f));
                typeof(FrmRpt).GetMethod("btnClear_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { null, EventArgs.Empty });
                Assert.Equal("", Field<TextBox>(f, "txtVipNo").Text);
                Assert.Equal(4, Search(f, "", "", "", Mar1, Mar31).Select("VipNo LIKE 'RT80%'").Length);
            }
        }

        /// <summary>
        /// Ranked by quantity, RTG02 (1 + 2 = 3) comes before RTG01 (2). The first ten days keep
        /// only the first sale, 3 pieces for 250.
        /// </summary>
        [Fact]
        public void VipSaleSortRanksTheVipsGoodsAndTotalsPriceTimesQuantity()
        {
            using (FrmRpt f = new FrmRpt("vipsalesort", "会员销售排行"))
            {
                DataTable dt = Search(f, "RT8001", "", "", Mar1, Mar31);
                Assert.Equal("RTG02", dt.Rows[0]["CargoNo"]);
                Assert.Equal(3, Convert.ToInt32(dt.Rows[0]["Quantity"]));
                Assert.Equal("5/350.00", Totals(f));
                Search(f, "RT8001", "", "", Mar1, Mar10);
                Assert.Equal("3/250.00", Totals(f));
            }
        }

        /// <summary>
        /// The row labelled as a subtotal is skipped: 3 + 1 = 4 pieces and 300 + 50 = 350, instead
        /// of 7 and 650. The values are strings, so TotalRow parses them.
        /// </summary>
        [Fact]
        public void TotalsLeaveOutASubtotalRowAndCountTheRowsAroundIt()
        {
            using (FrmRpt f = new FrmRpt("sale", "销售业绩"))
            {
                DataSet ds = new DataSet();
                ds.Tables.Add(DataLayerTests.Table("CargoNo,ReceTotal,Quantity",
                    new object[] { "RTG01", "300", "3" }, new object[] { "小计", "300", "3" }, new object[] { "RTG02", "50", "1" }));
                typeof(FrmRpt).GetMethod("TotalRow", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { ds, "ReceTotal", "Quantity" });
                Assert.Equal("4/350.00", Totals(f));
            }
        }

        /// <summary>
        /// Conditions come out in sort-number order, and each one's joiner sits after it: CargoNo's
        /// or comes before Color, Color's and before Size. The last joiner is dropped.
        /// </summary>
        [Fact]
        public void SearchConditionFollowsTheSortNumbersAndLeavesOutOnlyEmptyValues()
        {
            Type type = typeof(FrmMain).Assembly.GetType("PosClient.GeneralQuery.SearchCondition");
            MethodInfo bySort = type.GetMethod("AddCondition", new[] { typeof(string), typeof(object), typeof(string), typeof(string), typeof(int) });
            MethodInfo orEmpty = type.GetMethod("AddCondition", new[] { typeof(string), typeof(object), typeof(GeneralQuery.SqlSign), typeof(bool) });
            object condition = Activator.CreateInstance(type, true);
            bySort.Invoke(condition, new object[] { "Size", "M", "=", "or", 3 });
            bySort.Invoke(condition, new object[] { "CargoNo", "A1", "=", "or", 1 });
            bySort.Invoke(condition, new object[] { "Color", "01", "=", "and", 2 });
            Assert.Equal("(CargoNo = 'A1') or (Color = '01') and (Size = 'M')", ((string)type.GetMethod("BuildConditionSql").Invoke(condition, null)).Trim());

            condition = Activator.CreateInstance(type, true);
            // With the flag set, non-empty values still appear: the number is quoted as '5', and
            // the date's written format is left open by the test.
            orEmpty.Invoke(condition, new object[] { "Quantity", 5, GeneralQuery.SqlSign.MoreThan, true });
            orEmpty.Invoke(condition, new object[] { "SaleDate", new DateTime(2001, 3, 1), GeneralQuery.SqlSign.MoreThanOrEqual, true });
            string sql = (string)type.GetMethod("BuildConditionSql").Invoke(condition, null);
            Assert.Contains("(Quantity > '5')", sql);
            Assert.Contains("(SaleDate >= '", sql);
        }

        [Fact]
        public void VipInfoFindsTheVipByPhoneAndShowsNameAndPhoneDecrypted()
        {
            using (FrmRpt f = new FrmRpt("vipinfo", "会员资料"))
            {
                // A phone typed in clear finds the VIP whose details vipInfo.Add stored encrypted;
                // column 2 holds the card number.
                DataTable dt = Search(f, "", "13912345678", "", Mar1, Mar31);
                Assert.Single(dt.Rows);
                Assert.Equal("RT8001", dt.Rows[0][2]);
                Assert.Equal("赵敏", dt.Rows[0]["CnName"]);
                Assert.Equal("13912345678", dt.Rows[0]["Phone"]);
            }
        }

        [Fact]
        public void VipPointsShowsTheCardsPoints()
        {
            using (FrmRpt f = new FrmRpt("vippoints", "会员积分"))
            {
                // CurrPoints is the vip_currPoints of the load, 25 for RT8002, and the phone box
                // alone finds the same card.
                DataTable dt = Search(f, "RT8002", "", "", Mar1, Mar31);
                Assert.Single(dt.Rows);
                Assert.Equal(25m, Convert.ToDecimal(dt.Rows[0]["CurrPoints"]));
                Assert.Equal("周芷若", dt.Rows[0]["CnName"]);
                Assert.Single(Search(f, "", "13987654321", "", Mar1, Mar31).Rows);
            }
        }

        [Fact]
        public void SaleSortRanksGoodsByQuantityInTheDates()
        {
            using (FrmRpt f = new FrmRpt("salesort", "销售排行"))
            {
                // In the first ten days RTG01 sold 2 + 1 = 3 against 1 of RTG02, so it ranks
                // first; the totals are 4 pieces for 300 + 50 = 350.
                DataTable dt = Search(f, "", "", "", Mar1, Mar10);
                Assert.Equal("RTG01", dt.Rows[0]["CargoNo"]);
                Assert.Equal(2, dt.Rows.Count);
                Assert.Equal("4/350.00", Totals(f));
            }
        }

        [Fact]
        public void StockFiltersByGoodsColourAndSizeAndTotalsItsValue()
        {
            using (FrmRpt f = new FrmRpt("stock", "库存查询"))
            {
                // RTG01's stock of 7 at 100 gives 7/700.00. Narrowing RTG02 by colour 02 and size
                // L gives 3/150.00.
                DataTable dt = Search(f, "RTG01", "", "", Mar1, Mar31);
                Assert.Single(dt.Rows);
                Assert.Equal("7/700.00", Totals(f));
                Assert.Single(Search(f, "RTG02", "02", "L", Mar1, Mar31).Rows);
                Assert.Equal("3/150.00", Totals(f));
            }
        }

        [Fact]
        public void JxcShowsTheGoodsSoldInTheDatesBesideTheStock()
        {
            using (FrmRpt f = new FrmRpt("jxc", "进销存"))
            {
                // OutQuantity counts RTG02 sold in the window: 1 + 2 = 3 for the month and 2 after
                // the fifteenth. Quantity stays at the stock of 3.
                DataRow row = Search(f, "RTG02", "", "", Mar1, Mar31).Rows[0];
                Assert.Equal(3, Convert.ToInt32(row["OutQuantity"]));
                Assert.Equal(3, Convert.ToInt32(row["Quantity"]));
                Assert.Equal(2, Convert.ToInt32(Search(f, "RTG02", "", "", Mar15, Mar31).Rows[0]["OutQuantity"]));
            }
        }
    }
}
