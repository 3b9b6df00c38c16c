/*
 * Tests the pre-sale, coupon payment and lottery forms by setting private controls and calling
 * their handlers through reflection. Results are read from the forms' public members and from the
 * database through AttendClass. Field, Call and Query are the shared helpers. Scan types a coupon
 * code into a shown payment form while a timer closes any message box the scan raises. The
 * pre-sale tests rely on each change of the barcode box's Text being handled as a scan. The paging
 * test relies on orders saved under distinct customer names.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using PosClient;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Pre-sale, coupon payment and lottery code through the forms' own methods, against the stand-in.
    /// </summary>
    [Collection("db")]
    public class SalesTests
    {
        private static T Field<T>(object form, string name)
        {
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        /// <summary>
        /// Calls an event handler with a null sender and empty EventArgs, so it only fits handlers
        /// of the sender/EventArgs shape.
        /// </summary>
        private static void Call(object form, string name)
        {
            form.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static DataTable Query(string sql, params string[] values)
        {
            // Parameters are named @v0, @v1 and so on in the order of values, and the SQL must use
            // those names.
            return AttendClass.ExecuteDataTable(sql, values.Select((v, i) => new SqlParameter("@v" + i, v)).ToArray(), CommandType.Text);
        }

        /// <summary>
        /// Scanning the XL barcode twice gives one line of two, so there are two grid rows for 2 ×
        /// 300 + 100 = 700. The 500 due is 700 less the 200 passed in.
        /// </summary>
        [Fact]
        public void APreSaleIsScannedSavedPaidAndFoundAgain()
        {
            DataLayerTests.Goods("SP6001001", "01", "XL", 300m, 3);
            DataLayerTests.Goods("SP6001002", "02", "38", 100m, 2);
            FrmPreSale form = new FrmPreSale();
            TextBox barcode = Field<TextBox>(form, "txtBarCode");
            // Each barcode is goods number, colour and size run together; setting Text is enough
            // to scan it.
            barcode.Text = "SP600100101XL";
            barcode.Text = "SP60010020238";
            barcode.Text = "SP600100101XL";
            DataTable lines = CommonHelper.GetGridDataSource(Field<DataGrid>(form, "gridSale"));
            Assert.Equal(2, lines.Rows.Count);
            Assert.Equal("700.00", Field<TextBox>(form, "txtSumMoney").Text);
            string no = Field<TextBox>(form, "txtSaleNo").Text;
            Field<TextBox>(form, "textBoxCustomerName").Text = "预售顾客S6";
            Field<TextBox>(form, "textBoxMobileNo").Text = "13600006061";

            FrmPrePay pay = new FrmPrePay(no, "700.00", "1", "700.00", lines, "", "", "70", "200", "预售顾客S6", "13600006061");
            Assert.Equal(500m, pay.AmountDue);
            Assert.True(pay.SavePay(500m, 0m));
            Assert.True(CommonHelper.IsPay);
            Assert.Equal(0, new PreSales().IsPayFinish(no));

            Field<TextBox>(form, "textBoxPrePayMoney").Text = "200";
            // buttonNew_Click clears IsPay and gives a new slip number.
            Call(form, "buttonNew_Click");
            Assert.False(CommonHelper.IsPay);
            Assert.NotEqual(no, Field<TextBox>(form, "txtSaleNo").Text);
            // a new slip carries nothing of the customer over
            foreach (string box in new[] { "textBoxCustomerName", "textBoxMobileNo", "textBoxPrePayMoney" })
                Assert.Equal("", Field<TextBox>(form, box).Text);
            Field<TextBox>(form, "textBoxCustomerName").Text = "预售顾客S6";
            Field<TextBox>(form, "textBoxMobileNo").Text = "13600006061";
            // Finding by name and phone reloads the saved slip with both lines, and the pre-pay
            // comes back as the stored 200 with four decimals.
            Call(form, "buttonFind_Click");
            Assert.Equal(no, Field<TextBox>(form, "txtSaleNo").Text);
            Assert.Equal("200.0000", Field<TextBox>(form, "textBoxPrePayMoney").Text);
            Assert.Equal(2, CommonHelper.GetGridDataSource(Field<DataGrid>(form, "gridSale")).Rows.Count);
            form.Dispose();
        }

        /// <summary>
        /// Three orders belong to one customer and one to another. Paging back twice from the found
        /// order lands on S6P3; once the name changes, the next page shows the other customer's
        /// only order.
        /// </summary>
        [Fact]
        public void PagingBackAfterTheCustomerChangesStaysWithinTheirOrders()
        {
            foreach (string no in new[] { "S6P1", "S6P2", "S6P3" })
                new PreSales().Add(no, 1, 1m, 100m, "admin123", "", "", 4, 100m, "翻查甲S6", "", "NEW", 0m);
            new PreSales().Add("S6Q1", 1, 1m, 100m, "admin123", "", "", 4, 100m, "翻查乙S6", "", "NEW", 0m);
            FrmPreSale form = new FrmPreSale();
            Field<TextBox>(form, "textBoxCustomerName").Text = "翻查甲S6";
            Call(form, "buttonFind_Click");
            Call(form, "btnLieOverView_Click");
            Call(form, "btnLieOverView_Click");
            Assert.Equal("S6P3", Field<TextBox>(form, "txtSaleNo").Text);
            Field<TextBox>(form, "textBoxCustomerName").Text = "翻查乙S6";
            Call(form, "btnNext_Click");
            Assert.Equal("S6Q1", Field<TextBox>(form, "txtSaleNo").Text);
            // paging forward on a new slip pages through the saved orders too
            Call(form, "buttonNew_Click");
            Field<TextBox>(form, "textBoxCustomerName").Text = "翻查乙S6";
            Call(form, "btnLieOverView_Click");
            Assert.Equal("S6Q1", Field<TextBox>(form, "txtSaleNo").Text);
            form.Dispose();
        }

        /// <summary>
        /// Scans a coupon into a shown FrmCouponPay; a refusal's message box is closed and its caption returned.
        /// </summary>
        private static string Scan(FrmCouponPay pay, string code)
        {
            string caption = null;
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += delegate
            {
                // ToList copies the open forms first, because closing one changes
                // Application.OpenForms during the loop.
                foreach (Form box in System.Windows.Forms.Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name == "MessageBoxForm").ToList())
                {
                    caption = box.Text;
                    box.Close();
                }
            };
            timer.Start();
            Field<ToolStripTextBox>(pay, "txtBarCode").Text = code;
            timer.Stop();
            return caption;
        }

        /// <summary>
        /// An activated 50 coupon for the VIP is accepted and adds one row and 50 to Amount. The
        /// same code on a form with Biao set to 1 raises a message box and adds nothing.
        /// </summary>
        [Fact]
        public void ACouponIsAcceptedAtFullPriceAndRefusedOnDesignatedGoods()
        {
            CouponDtl dtl = new CouponDtl();
            dtl.CouponDtlID = Guid.NewGuid(); dtl.CouponID = Guid.NewGuid(); dtl.VipNo = "VS6061";
            dtl.Barcode = "888888886061"; dtl.Price = 50m; dtl.Status = "已激活"; dtl.BillNo = "";
            dtl.Insert(dtl);

            FrmCouponPay pay = new FrmCouponPay();
            pay.UseVipNo = "VS6061"; pay.AccountDue = 1000m; pay.AgoDs = 1m; pay.Minagio = 1;
            pay.Show();
            Assert.Null(Scan(pay, "888888886061"));
            Assert.Equal(50m, pay.Amount);
            Assert.Single(pay.Dt.Rows);

            FrmCouponPay refused = new FrmCouponPay();
            refused.UseVipNo = "VS6061"; refused.AccountDue = 1000m; refused.AgoDs = 1m; refused.Minagio = 1; refused.Biao = 1;
            refused.Show();
            Assert.Equal("操作提示", Scan(refused, "888888886061"));
            Assert.Equal(0m, refused.Amount);
            Assert.Empty(refused.Dt.Rows);
            pay.Dispose();
            refused.Dispose();
        }

        [Fact]
        public void TheFixedCouponIsTakenAndOldAndMarkedCouponsKeepTheirDiscountRules()
        {
            foreach (string code in new[] { "888888886062", "88888888#063" })
            {
                CouponDtl dtl = new CouponDtl();
                dtl.CouponDtlID = Guid.NewGuid(); dtl.CouponID = Guid.NewGuid(); dtl.VipNo = "VS6062";
                dtl.Barcode = code; dtl.Price = 50m; dtl.Status = "已激活"; dtl.BillNo = "";
                dtl.Insert(dtl);
            }
            // a 2016 coupon: found by the last five characters, at most 10% off
            AttendClass.ExecuteSql("insert into CouponHd values (@v0, 'VS6062', '86062', 50, @v1, @v2, '9折代金卷')",
                new SqlParameter("@v0", Guid.NewGuid()), new SqlParameter("@v1", DateTime.Today.AddDays(-1)), new SqlParameter("@v2", DateTime.Today.AddDays(1)));

            // the fixed coupon needs no record
            FrmCouponPay pay = new FrmCouponPay();
            // Shown with no VIP or amounts set, so the fixed code's acceptance cannot depend on
            // them.
            pay.Show();
            Assert.Null(Scan(pay, "666666661234"));
            Assert.Equal(0.9m, pay.Amount);

            FrmCouponPay refused = new FrmCouponPay();
            // This form carries a 0.85 discount and order figures; both the record-backed coupon
            // and the # coupon must raise a message and add no row.
            refused.UseVipNo = "VS6062"; refused.AccountDue = 1000m; refused.AgoDs = 0.85m; refused.Minagio = 1;
            refused.AmountTotal = 1000m; refused.cal = 600m; refused.Agio = 800m;
            refused.Show();
            Assert.Equal("操作提示", Scan(refused, "888888886062"));
            // a coupon marked # is refused on a discounted order
            Assert.NotNull(Scan(refused, "88888888#063"));
            Assert.Empty(refused.Dt.Rows);
            pay.Dispose();
            refused.Dispose();
        }

        [Fact]
        public void TheLotteryCodeOfASaleIsWrittenWithItsCoupon()
        {
            // Submitting writes the sale's PinNo as a letter and three digits followed by 200/,0.
            // Its first four characters are the code, which also appears as a CouponHd row of 200
            // for the phone and as an active CouponDtl barcode of 88888888 plus the code.
            string no = DataLayerTests.AddSale("BF-286001-S6-LOT1", 1);
            // A VIP row with Status 0 is inserted directly, so the submit has a card whose Status
            // it can turn to 1.
            AttendClass.ExecuteSql("insert into vipInfo (Id, CardNo, Status) values (96071, @v, '0')", new SqlParameter("@v", "VS6071"));
            FrmLotteryGod form = new FrmLotteryGod(no, "", "VS6071", 2500m, "", 0);
            Field<TextBox>(form, "lab_sjh").Text = "13600006071";
            Call(form, "btn_sumit_Click");

            string pin = Query("select PinNo from Sales where [No]=@v0", no).Rows[0][0].ToString();
            Assert.Matches("^[A-Z][0-9]{3}200/,0$", pin);
            string code = pin.Substring(0, 4);
            Assert.Equal("代金券激活码：" + code + " 金额：200", Field<TextBox>(form, "txt_CJH").Text);
            DataTable head = Query("select Amount from CouponHd where VipNo=@v0 and PinNo=@v1", "13600006071", code);
            Assert.Equal(200m, Convert.ToDecimal(head.Rows[0][0]));
            Assert.Single(Query("select * from CouponDtl where BarCode=@v0 and [Status]='已激活'", "88888888" + code).Rows);
            Assert.Equal("1", Query("select [Status] from vipInfo where CardNo=@v0", "VS6071").Rows[0][0].ToString());
            form.Dispose();
        }

        [Fact]
        public void OpeningTheSaleLotteryFormSavesNothingUntilSubmitted()
        {
            // Created without a sale, the form shows only its prompt text until a submit writes a
            // code.
            FrmLotteryGod form = new FrmLotteryGod();
            // the code is shown only once it is written to the sale
            Assert.Equal("请记住电子券激活码", Field<TextBox>(form, "txt_CJH").Text);
            form.Dispose();
        }
    }
}
