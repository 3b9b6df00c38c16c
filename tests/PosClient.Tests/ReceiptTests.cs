/*
 * Checks the print text built by the sale, pre-sale slip and daily-summary forms against exact
 * padded layouts. It also tests converting a slip and storing an invoice image. Each case calls
 * private form methods through reflection. The layout follows CommonHelper's cached shop, so tests
 * first reset that cache with BfShopLast or AsShop. AsShop also rewrites the ShpNo setting, and
 * tests that switch shops put the BF shop back in finally. Slip writes a one-line pre-sale slip
 * through AttendClass, while DataLayerTests supplies goods and sales. Because the database is
 * shared, the summary tests compare before and after figures rather than absolute counts.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Receipts of a sale and of a pre-sale slip, converting a slip, the daily summary and the invoice image,
    /// through the forms' own methods against the SQL Server stand-in (shop BF-286001 of the test App.config).
    /// </summary>
    [Collection("db")]
    public class ReceiptTests
    {
        /// <summary>
        /// Computed once when the class is first used. Sale numbers below are built as shop number,
        /// this date and a suffix.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyyMMdd");

        /// <summary>
        /// Invokes a parameterless private method and returns its result; callers cast it to string
        /// for the print-content methods.
        /// </summary>
        private static object Call(object form, string method)
        {
            return form.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
        }

        // The receipts pick their layout from CommonHelper.Shop (the last shop downloaded, read once):
        // add the BF shop last and let it be read again.
        private static void BfShopLast()
        {
            DataLayerTests.OneShop();
            typeof(CommonHelper).GetField("shop", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>
        /// One line of two pieces at 599 with a 0.9 discount: 2 × 599 = 1198, and 1198 × 0.9 =
        /// 1078.2. That total is passed to InsertSaleSingle, and the slip receipt test reads these
        /// figures back.
        /// </summary>
        private static string Slip(string cargoNo)
        {
            DataLayerTests.Goods(cargoNo, "01", "M", 599m, 1);
            string no = AttendClass.GetSaleSingleNo("RC-");
            Assert.True(AttendClass.InsertSaleSingle(no, 2m, "店员乙", "", 0m, 1078.2m));
            Assert.True(AttendClass.InsertDetailInfo(no, DataLayerTests.Table("CargoNo,Color,Size,Quantity,Price,Agio,Total,ReceTotal",
                new object[] { cargoNo, "01", "M", "2", "599", "0.9", "1198", "1078.2" })));
            return no;
        }

        [Fact]
        public void ASaleReceiptIsBuiltFromItsRows()
        {
            BfShopLast();
            string no = DataLayerTests.AddSale("BF-286001" + Today + "R701", 2);
            string text;
            // Only GetPrintContent runs, so nothing is printed or shown.
            using (FrmSalesOrderDetail form = new FrmSalesOrderDetail(no)) text = (string)Call(form, "GetPrintContent");
            // Header lines end in CRLF and the number is right-aligned in 33 characters, so any
            // change of width or line break breaks this exact prefix.
            Assert.StartsWith("星河专柜\r\n深圳福田\r\n电话:0755-1234\r\n单号:" + no.PadLeft(33) + "\r\n", text);
            Assert.Contains("店铺号:  BF-286001".PadRight(23) + "销售员: ", text);
            Assert.Contains("会员号: VT9001\r\n", text);
            // Each goods line has fixed-width columns. AddSale with 2 gives lines of 100.00 × 1,
            // so the total and the cash are both 200.00.
            Assert.Contains("DL141     01     M       100.00     1     100.00     \r\n", text);
            Assert.Contains("应收:" + "100.00".PadLeft(69), text);
            Assert.Contains("总金额t:" + "200.00".PadLeft(47) + "\r\n现金:" + "200.00".PadLeft(55), text);
        }

        [Fact]
        public void APreSaleSlipReceiptIsBuiltFromItsRows()
        {
            BfShopLast();
            string no = Slip("RC701");
            string text;
            using (Frm_SaleSingleDetail form = new Frm_SaleSingleDetail(no)) text = (string)Call(form, "GetPrintContent");
            Assert.Contains("单号:" + no.PadLeft(33) + "\r\n", text);
            Assert.Contains("店铺号:  BF-286001".PadRight(23) + "销售员: 店员乙\r\n", text);
            Assert.Contains("RC701     01     M       599.00     2     1198.00    \r\n货品名：连衣裙RC701\r\n", text);
            // The line's 0.9 discount is printed with four decimals.
            Assert.Contains("折扣:" + "0.9000".PadLeft(51), text);
            Assert.Contains("应收:" + "1078.20".PadLeft(69), text);
            Assert.Contains("总金额:" + "1078.20".PadLeft(47), text);
        }

        /// <summary>
        /// The Shown handler clicks the convert button once the dialog has a live window.
        /// ShowDialog only returns when the form closes, so the test relies on the conversion
        /// closing it.
        /// </summary>
        [Fact]
        public void ConvertingASlipMarksItAndHandsTheNumberBack()
        {
            string no = Slip("RC702");
            string handedBack = null;
            using (Form opener = new Form())
            using (Frm_SaleSingleDetail form = new Frm_SaleSingleDetail(no))
            {
                form.f1 = opener;
                // getstrno is the callback that receives the number; the assertion expects the
                // slip's own number.
                form.getstrno = delegate(string n) { handedBack = n; };
                form.Shown += delegate { ((Button)form.GetType().GetField("btn_Trans", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form)).PerformClick(); };
                form.ShowDialog();
            }
            Assert.Equal(no, handedBack);
            // After conversion the slip's Flag must read 1.
            Assert.Equal("1", AttendClass.ExecuteScalar("select Flag from Sales_Single where [NO]=@no",
                new[] { new SqlParameter("@no", no) }, CommandType.Text).ToString());
        }

        /// <summary>
        /// Takes the number after "label:" and any spaces, up to the line break. When the label is
        /// absent, Groups[1].Value is empty and decimal.Parse throws.
        /// </summary>
        private static decimal Figure(string text, string label)
        {
            return decimal.Parse(Regex.Match(text, label + @":\s*([0-9.]+)\r\n").Groups[1].Value);
        }

        [Fact]
        public void TheDailySummaryOfABfShopCountsTodaysSales()
        {
            BfShopLast();
            string before;
            using (Frmsumdailyprint form = new Frmsumdailyprint()) before = (string)Call(form, "GetPrintContent2");
            DataLayerTests.AddSale("BF-286001" + Today + "R702", 2);
            DataLayerTests.AddSale("BF-286001" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "R703", 1);
            string after;
            using (Frmsumdailyprint form = new Frmsumdailyprint()) after = (string)Call(form, "GetPrintContent2");
            Assert.StartsWith("星河专柜示例专柜\r\n电话:0755-1234\r\n日期:" + DateTime.Now.ToString("yyyy-MM-dd") + "\r\n", after);
            Assert.Equal(Figure(before, "销售单数") + 1, Figure(after, "销售单数"));
            Assert.Equal(Figure(before, "总数量") + 2, Figure(after, "总数量"));
            Assert.Equal(Figure(before, "总金额") + 200m, Figure(after, "总金额"));
        }

        /// <summary>
        /// Both summary form types go through the same checks below.
        /// </summary>
        private static readonly Type[] Summaries = { typeof(Frmsumdailyprint), typeof(FrmsumdailyprintHK) };

        // Another kind of shop: its number as ShpNo (today's sale numbers) and as CommonHelper.Shop (the layout);
        // "BF-286001" puts back the shop of the test App.config.
        internal static void AsShop(string no)
        {
            // Mono's appSettings are a fresh copy of the loaded configuration on every read: change that configuration.
            object system = typeof(System.Configuration.ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            ((System.Configuration.Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(system, null)).AppSettings.Settings["ShpNo"].Value = no;
            Melrorel.Pos.Data.Model.Shop shop = null;
            // Only a shop other than BF-286001 gets an explicit Shop object. For BF-286001 the
            // cache is set to null, so the shop is read again on next use.
            if (no != "BF-286001")
            {
                shop = new Melrorel.Pos.Data.Model.Shop();
                shop.NO = no; shop.Name = "海港城"; shop.Address = "尖沙咀广东道3号"; shop.Tel = "2345-6789";
            }
            typeof(CommonHelper).GetField("shop", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, shop);
        }

        [Fact]
        public void TheDailySummaryOfAnAShopShowsEachSalesBagFeeAndVoucher()
        {
            // The finally puts back the BF shop and setting even when an assertion fails, so later
            // tests keep the usual layout.
            AsShop("A0101");
            try
            {
                string no = DataLayerTests.AddSale("A0101" + Today + "0001", 1);
                foreach (string cargoNo in new[] { "M088", "C09" })
                {
                    Melrorel.Pos.Data.Model.SaleDetail d = new Melrorel.Pos.Data.Model.SaleDetail();
                    // as on a return of yesterday's sale, whose lines keep the sold number in No
                    d.SaleNo = no; d.No = "A0101" + DateTime.Now.AddDays(-1).ToString("yyyyMMdd") + "0001";
                    // One line brings 0.50 and the other -20, both numbered as a sale of
                    // yesterday. The summary row must show the sale's 100, then 0.50, then 20 as a
                    // positive figure.
                    d.CargoNo = cargoNo; d.Quantity = 1; d.ReceTotal = cargoNo == "M088" ? 0.5m : -20m; d.Total = d.ReceTotal;
                    new Melrorel.Pos.Data.SQLServerDAL.SaleDetail().Add(d);
                }
                foreach (Type summary in Summaries)
                    using (Form form = (Form)Activator.CreateInstance(summary))
                        Assert.Matches(no + @" +100[.0]* +0\.50 +20[.0]* ", (string)Call(form, "GetPrintContent2"));
            }
            finally { AsShop("BF-286001"); }
        }

        [Fact]
        public void TheDailySummaryOfAStoreIsEmptyBeforeTheFirstSaleThenTotalsThemAll()
        {
            AsShop("HK0101");
            try
            {
                // Before this shop has a sale today, the summary text is empty rather than a
                // zero-filled report.
                foreach (Type summary in Summaries)
                    using (Form form = (Form)Activator.CreateInstance(summary))
                        Assert.Equal("", (string)Call(form, "GetPrintContent2"));
                DataLayerTests.AddSale("HK0101" + Today + "0001", 1);
                DataLayerTests.AddSale("HK0101" + Today + "0002", 2);
                // Sales of one and two pieces at 100 each total 300, shown under English labels
                // for this shop.
                foreach (Type summary in Summaries)
                    using (Form form = (Form)Activator.CreateInstance(summary))
                        Assert.Contains("Total Amt:" + "300.00".PadLeft(47) + "\r\nCash:" + "300.00".PadLeft(55), (string)Call(form, "GetPrintContent2"));
            }
            finally { AsShop("BF-286001"); }
        }

        [Fact]
        public void AnInvoiceImageIsStoredWithItsSale()
        {
            string no = DataLayerTests.AddSale("BF-286001" + Today + "R704", 1);
            string file = Path.Combine(Path.GetTempPath(), "invoice-" + Guid.NewGuid().ToString("N") + ".png");
            // A small real PNG in a unique temp file gives SaveImage a file on disk to read.
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(40, 20)) bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
            using (FrmImage form = new FrmImage(no)) Assert.True(form.SaveImage(file));
            // The bytes must come back unchanged from the Images column, so the file is stored as
            // raw bytes.
            Assert.Equal(File.ReadAllBytes(file), (byte[])AttendClass.GetImageDate(no).Rows[0]["Images"]);
            File.Delete(file);
        }
    }
}
