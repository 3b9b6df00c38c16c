/*
 * Runs the client's own download, stock-in and upload paths against the head-office service that
 * DatabaseFixture starts, then checks the local database with SQL counts. All tests share one
 * database and one service process, so checks use "at least one" counts or before-and-after
 * differences where another test may already have written the same rows. The upload test also
 * listens to the service's standard output through the fixture's process.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Data update, stock-in and uploads against the head-office stand-in (stubs/Hq) and the local DB.
    /// </summary>
    [Collection("db")]
    public class HeadOfficeTests
    {
        private readonly Process hq;

        public HeadOfficeTests(DatabaseFixture fixture)
        {
            // The private hq field is read by reflection. The fixture redirects that process's
            // output and starts reading it, and the upload test relies on this to see the calls
            // the service prints.
            hq = (Process)typeof(DatabaseFixture).GetField("hq", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(fixture);
        }

        private static int Count(string sql)
        {
            return Convert.ToInt32(AttendClass.ExecuteScalar(sql));
        }

        private static int Qty(string no, string color, string size)
        {
            // isnull(sum(...),0) makes a missing stock line read 0 instead of null, so
            // before-and-after differences still work for new lines. Values are pasted into the
            // SQL text unquoted.
            return Count("select isnull(sum(Quantity),0) from Stock where CargoNo='" + no + "' and Color='" + color + "' and Size='" + size + "'");
        }

        /// <summary>
        /// reports stays null until FirstDownload first runs, so it doubles as the done flag. Each
        /// entry is a {total, current} pair taken from the progress event.
        /// </summary>
        private static List<long[]> reports;
        private static int adjustmentsAdded, b24003Added;

        /// <summary>
        /// The run's first admin 数据更新, whichever test needs it first (a later one finds the stock
        /// adjustment stored): what it reported while writing the adjustment, and what it added.
        /// </summary>
        internal static void FirstDownload()
        {
            if (reports != null) return;
            reports = new List<long[]>();
            frmInit form = new frmInit();
            // Only events carrying the adjustment step's message are kept. The last one should
            // show total and current both at 1, for the single adjustment header.
            form.onDownLoadProgress += (total, current, text) => { if (text == "正在更新库存调整单...") reports.Add(new[] { total, current }); };
            // Counts are taken before Start and subtracted after it, so the stored figures are
            // what this download added even if matching rows already existed.
            int adjustments = Count("select count(*) from [Order] where Ch_Id='2406150001' and Type=1");
            int b24003 = Qty("24B00103", "03", "030");
            Assert.True(form.Start());
            adjustmentsAdded = Count("select count(*) from [Order] where Ch_Id='2406150001' and Type=1") - adjustments;
            b24003Added = Qty("24B00103", "03", "030") - b24003;
            form.Dispose();
        }

        [Fact]
        public void AdminDownloadWritesBaseDataAndTheStockAdjustmentWithItsProgress()
        {
            FirstDownload();

            Assert.Equal(1, Count("select count(*) from Cargo where [No]='24A00101'"));
            Assert.True(Count("select count(*) from Shop where [NO]='BF-286001' and Name='美乐芮尔北京朝阳店'") >= 1);
            Assert.True(Count("select count(*) from Employee where UserName='S0601' and CnName='张丽'") >= 1);
            Assert.True(Count("select count(*) from vipInfo where CardNo='8860010001'") >= 1);
            // the adjustment: its header, its -1 line, and the progress reaching the header count
            Assert.Equal(1, adjustmentsAdded);
            // The stock gain is expected to be 10, less the one unit of the adjustment line.
            Assert.Equal(10 - 1, b24003Added);
            Assert.Equal(new long[] { 1, 1 }, reports[reports.Count - 1]);
        }

        [Fact]
        public void NonAdminUpdateWritesStaffSchedulesOvertimeAndShopDiscount()
        {
            // Replays the non-admin update by hand. The "Information" download's tables are
            // consumed by position, with 0, 1, 7, 8 and 9 going to Employee, ExchargeRate,
            // Attendtime, Overtime and DiscountControl.
            DataSet dsInfo = Application.DataService.DownDataInfo(CommonHelper.ShpNo, CommonHelper.LastMaxNo, "Information");
            Label lbl = new Label();
            new Employee().Add(dsInfo.Tables[0], lbl);
            new ExchargeRate().Add(dsInfo.Tables[1], lbl);
            new Attendtime().Add_AttendTimeData(dsInfo.Tables[7]);
            new Overtime().Add_OverTimeData(dsInfo.Tables[8]);
            new DiscountControl().AddShopDiscount(dsInfo.Tables[9]);

            Assert.True(Count("select count(*) from Employee where UserName='S0602' and CnName='王强'") >= 1);
            // The schedule check is exact, while the staff, overtime and discount checks allow
            // rows written earlier.
            Assert.Equal(1, Count("select count(*) from WorkAttendTime where UserName='S0602'"));
            Assert.True(Count("select count(*) from WorkAttendOverTime where UserName='S0602' and Reason='盘点'") >= 1);
            Assert.True(Count("select count(*) from DiscountControl where ShopId='BF-286001'") >= 1);
        }

        [Fact]
        public void StockInConfirmedInFrmOrderWritesOrderLinesGoodsAndStock()
        {
            // The "InStock" download holds headers in Tables[0], lines in Tables[1] and goods in
            // Tables[2]. The form is built from it and disposed at the end, while the writes below
            // repeat its confirmation steps.
            DataSet dsStock = Application.DataService.DownDataInfo(CommonHelper.ShpNo, "", "InStock");
            FrmOrder frm = new FrmOrder(dsStock, "order");
            int a = Qty("24A00101", "01", "165"), d = Qty("24D00105", "05", "160");
            int lines = Count("select count(*) from OrderDetail where Ch_Id='2406010001'");

            // FrmOrder.UpdateOrder after its confirmation box
            new Cargo().Add(dsStock.Tables[2], new Label());
            // Every header is given the whole line table, so OrderDetail.Add must pick the lines
            // for that header's ch_id. Two lines are expected for 2406010001.
            foreach (DataRow dr in dsStock.Tables[0].Rows)
            {
                new Order().Add(dr, CommonHelper.UserName);
                new OrderDetail().Add(dr["ch_id"].ToString(), dsStock.Tables[1], new Label());
            }

            Assert.True(Count("select count(*) from [Order] where Ch_Id='2406010001' and Type=0") >= 1);
            Assert.Equal(lines + 2, Count("select count(*) from OrderDetail where Ch_Id='2406010001'"));
            Assert.Equal(1, Count("select count(*) from Cargo where [No]='24D00105'"));
            // only the lines' quantities reach the stock, not the goods table's
            Assert.Equal(a + 10, Qty("24A00101", "01", "165"));
            Assert.Equal(d + 4, Qty("24D00105", "05", "160"));
            frm.Dispose();
        }

        [Fact]
        public void TwoSalesAreUploadedAndASecondUploadSendsOnlyNewerOnes()
        {
            // numbers above every other test's, so that the highest number uploaded is this test's
            string first = DataLayerTests.AddSale("ZZ-28600120991231" + "0001", 1);
            string second = DataLayerTests.AddSale("ZZ-28600120991231" + "0002", 2);
            // The list starts after CommonHelper.SaleLastUploadNo, which UploadSales is expected
            // to move to the highest number it sent.
            DataSet ds = new Sales().GetUploadList(0, CommonHelper.SaleLastUploadNo);
            UploadData.UploadSales(ds);

            // The service stores each upload as XML under its store directory, by shop and kind,
            // so both numbers should appear in Sales.xml as text.
            string stored = File.ReadAllText(Path.Combine(DatabaseFixture.HqStore, "upload/BF-286001/Sales.xml"));
            Assert.Contains(first, stored);
            Assert.Contains(second, stored);
            // the service answers the highest number it received, and that is recorded
            string highest = "";
            foreach (DataRow r in ds.Tables[0].Rows) if (string.CompareOrdinal(r["No"].ToString(), highest) > 0) highest = r["No"].ToString();
            Assert.Equal(highest, CommonHelper.SaleLastUploadNo);

            // After the first upload only the third sale lies beyond the recorded number. The next
            // list should hold exactly that sale, and uploading it moves the number to third.
            string third = DataLayerTests.AddSale("ZZ-28600120991231" + "0003", 1);
            DataSet newer = new Sales().GetUploadList(0, CommonHelper.SaleLastUploadNo);
            Assert.Equal(new[] { third }, Array.ConvertAll(newer.Tables[0].Select(), r => r["No"].ToString()));
            UploadData.UploadSales(newer);
            Assert.Equal(third, CommonHelper.SaleLastUploadNo);

            // the upload that reads the list itself sends the same resume number
            List<string> sent = new List<string>();
            // The handler runs on the process's output-reading thread, hence the lock. The loop
            // below polls every 100 ms, for about five seconds at most, for a line starting with
            // resumed.
            DataReceivedEventHandler seen = (s, e) => { lock (sent) sent.Add(e.Data); };
            // resumed is the opening of the call line the service prints: shop number, the last
            // uploaded number in quotes, then Sales. After the previous upload, that number should
            // be third.
            string resumed = "UploadDataInfo(" + CommonHelper.ShpNo + ",'" + third + "',Sales,";
            hq.OutputDataReceived += seen;
            UploadData.UploadSales();
            for (int i = 0; i < 50 && !sent.Exists(l => l != null && l.StartsWith(resumed)); i++) Thread.Sleep(100);
            hq.OutputDataReceived -= seen;
            Assert.Contains(sent, l => l != null && l.StartsWith(resumed));
        }

        [Fact]
        public void CouponsWithAnEmptyAmountOrDateAreStoredWithoutThem()
        {
            string id = Guid.NewGuid().ToString(), line = Guid.NewGuid().ToString();
            DataSet coupons = new DataSet();
            // The empty amounts and the empty date are DBNull.Value, so UpdateCoupon meets them as
            // nulls rather than empty strings.
            coupons.Tables.Add(DataLayerTests.Table("vc_id,vip_cardno,pin_no,cash_amount,bl_date,deadline,Memo",
                new object[] { id, "HO-VIP1", "HO-PIN1", DBNull.Value, DBNull.Value, "2026-12-31", "" }));
            coupons.Tables.Add(DataLayerTests.Table("vcd_id,vc_id,vip_cardno,barcode,vc_amount,status",
                new object[] { line, id, "HO-VIP1", "HO-CP1", DBNull.Value, "已激活" }));
            using (frmInit form = new frmInit())
            {
                // UpdateCoupon reads the form's private dsCoupon, so it is set by reflection.
                // Tables[0] holds coupon headers and Tables[1] holds their lines, joined by vc_id.
                typeof(frmInit).GetField("dsCoupon", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(form, coupons);
                form.UpdateCoupon();
            }
            // The null amount is expected to be stored as 0 and the null date as null. The line
            // should be found by its vcd_id.
            Assert.Equal(1, Count("select count(*) from CouponHd where CouponID='" + id + "' and Amount=0 and DeliveryDate is null"));
            Assert.True(new CouponDtl().IsExist(new Guid(line)));
        }
    }
}
