/*
 * Drives the Model classes the way the client does: head-office style DataTables go in through Add
 * methods, and results come back through GetModel, GetList and query helpers. Table, Goods,
 * OneShop and AddSale are shared builders, and HeadOfficeTests reuses Table and AddSale. Their
 * column order and values therefore matter beyond this file.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Melrorel.Pos.Data.Post;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// The Model classes as the client calls them, against the SQL Server stand-in.
    /// </summary>
    [Collection("db")]
    public class DataLayerTests
    {
        /// <summary>
        /// Each comma-separated name becomes a string-typed column, and each object array becomes a
        /// row filled in column order, so a row may not carry more values than there are columns.
        /// Called with no rows, it returns just the columns, which lets a caller retype them before
        /// adding data.
        /// </summary>
        internal static DataTable Table(string columns, params object[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string c in columns.Split(',')) dt.Columns.Add(c);
            foreach (object[] r in rows) dt.Rows.Add(r);
            return dt;
        }

        /// <summary>
        /// One goods row is loaded the way a download supplies it, with the name built as the fixed
        /// prefix plus the goods number. A new Label is passed only because Add takes one.
        /// </summary>
        internal static void Goods(string no, string color, string size, decimal price, int qty)
        {
            new Cargo().Add(Table("goo_no,goo_name,goo_color,goo_size,goo_price,goo_category,goo_qty",
                new object[] { no, "连衣裙" + no, color, size, price, "裙", qty }), new Label());
        }

        [Fact]
        public void GoodsFromHeadOfficeGiveTheirNameAndABarcodeLookup()
        {
            // The stock lookup key is number, colour and size joined: DL100 + 01 + M gives
            // DL10001M. The stock line is expected to hold quantity 1 even though the goods row
            // says 5.
            Goods("DL100", "01", "M", 299m, 5);
            Assert.Equal("连衣裙DL100", new Cargo().GetGoodsName("DL100"));
            Stock line = new Stock().GetModel("DL10001M");
            Assert.Equal("DL100", line.CargoNo);
            Assert.Equal(299m, line.Price);
            Assert.Equal(1, line.Quantity);
            Assert.Null(new Stock().GetModel("NOSUCH99"));
        }

        [Fact]
        public void UpdatePriceReportsOnlyAChangedPrice()
        {
            Goods("DL110", "02", "L", 100m, 1);
            // Prices come as strings, and UpdatePrice is expected to count only rows whose price
            // differs from the stored one. "100" against 100 counts 0, while "80" counts 1, and
            // the stock line then reads 80.
            DataTable same = Table("goo_no,goo_price", new object[] { "DL110", "100" });
            Assert.Equal(0, new Stock().UpdatePrice(same));
            DataTable cheaper = Table("goo_no,goo_price", new object[] { "DL110", "80" });
            Assert.Equal(1, new Stock().UpdatePrice(cheaper));
            Assert.Equal(80m, new Stock().GetModel("DL11002L").Price);
        }

        internal static void OneShop()
        {
            // BF-286001 is the shop that the vip row below names in its shp_name column.
            new Shop().Add(Table("shp_name,shp_cname,shp_address,shp_tel,cur_id,shp_remark,shp_discount",
                new object[] { "BF-286001", "星河专柜", "深圳福田", "0755-1234", "RMB", "BF286", "1" }), new Label());
        }

        [Fact]
        public void VipsAreBulkLoadedThenTheirPointsUpdated()
        {
            OneShop();
            DataTable vips = Table("vip_id,vip_cardNo,vip_cname,vip_phone,vip_currMonth,vip_prePoints,vip_currPoints,vip_marriage,vip_cardtype,vip_barcode,shp_name",
                new object[] { "9001", "VT9001", "李梅", "13800009001", "12", "100", "50", "0", "金卡", "B9001", "BF-286001" });
            // UpdatePoints gets only card number, month and the two point columns, and its 150/80
            // is expected to replace the 100/50 from Add. The name is expected to be stored
            // encrypted, so it is compared after Security.Decrypt.
            new vipInfo().Add(vips, new Label());
            new vipInfo().UpdatePoints(Table("vip_cardNo,vip_currMonth,vip_prePoints,vip_currPoints",
                new object[] { "VT9001", "12", "150", "80" }), new Label());
            vipInfo vip = new vipInfo().GetModel("VT9001");
            Assert.Equal(80m, vip.CurrPoints);
            Assert.Equal(150m, vip.PrePoints);
            Assert.Equal("李梅", Chill.Framework.Common.Security.Decrypt(vip.CnName));
        }

        [Fact]
        public void AMemberSavedBackKeepsItsFieldsAndPointsFilterOnCurrentPoints()
        {
            Melrorel.Pos.Data.SQLServerDAL.vipInfo dal = new Melrorel.Pos.Data.SQLServerDAL.vipInfo();
            vipInfo vip = new vipInfo();
            vip.CardNo = "VT9101"; vip.CurrMonth = 5m; vip.PrePoints = 10m; vip.CurrPoints = 40m;
            vip.PickUp = "1"; vip.PostCode = "518000"; vip.PhoneType = "手机";
            // Only some fields are set before Add. After Address changes, Update is expected to
            // keep PostCode and PhoneType as they were added.
            dal.Add(vip);
            vipInfo back = dal.GetModel("VT9101");
            back.Address = "深圳南山";
            dal.Update(back);
            back = dal.GetModel("VT9101");
            Assert.Equal("518000", back.PostCode);
            Assert.Equal("手机", back.PhoneType);
            // Between the two calls the fifth argument goes from 100 to 0 and the last from 30 to
            // 50. With current points at 40, the first call should find the member and the second
            // none.
            Assert.Single(dal.GetVipPoints("", "VT9101", "", "", 100m, 0m, 30m).Tables[0].Rows);
            Assert.Empty(dal.GetVipPoints("", "VT9101", "", "", 0m, 0m, 50m).Tables[0].Rows);
        }

        [Fact]
        public void DiscountsAreReplacedInOneStepAndARepeatedRowUpdatesTheFirst()
        {
            string columns = "begindate,enddate,item,discount,flag";
            // Both rows share item DS1 and the same dates. AddDiscount should return true and
            // leave a single row holding the later 0.7.
            Assert.True(new Discounter().AddDiscount(Table(columns,
                new object[] { "2026-05-01 08:00", "2026-05-31 22:00", "DS1", "0.8", "0" },
                new object[] { "2026-05-01 08:00", "2026-05-31 22:00", "DS1", "0.7", "0" })));
            DataTable now = new Discounter().GetDiscount("Item='DS1'");
            Assert.Single(now.Rows);
            Assert.Equal(0.7m, Convert.ToDecimal(now.Rows[0]["Discount"]));
            // An empty discount makes AddDiscount throw. The DS1 row must still be there
            // afterwards, so a failed call leaves the existing discounts in place.
            Assert.ThrowsAny<Exception>(() => new Discounter().AddDiscount(Table(columns,
                new object[] { "2026-06-01", "2026-06-30", "DS2", "", "0" })));
            Assert.Single(new Discounter().GetDiscount("Item='DS1'").Rows);
        }

        [Fact]
        public void EachShopKeepsItsOwnLowestDiscountForTheSameDates()
        {
            DataTable two = Table("shp_no,begindate,enddate,discount");
            // The columns are retyped while the table is still empty, because a DataColumn's type
            // cannot change once it holds data.
            two.Columns["begindate"].DataType = two.Columns["enddate"].DataType = typeof(DateTime); // as the download types them
            two.Rows.Add("SHOP-A", new DateTime(2026, 7, 1), new DateTime(2026, 7, 31), "0.8");
            two.Rows.Add("SHOP-B", new DateTime(2026, 7, 1), new DateTime(2026, 7, 31), "0.7");
            // The same table is sent twice, with SHOP-A lowered from 0.8 to 0.6 in between. The
            // result should still be one row per shop, 0.6 and 0.7, so a repeat with the same shop
            // and dates updates rather than adds.
            new DiscountControl().AddShopDiscount(two);
            two.Rows[0]["discount"] = "0.6";
            new DiscountControl().AddShopDiscount(two);
            DataTable rows = new DiscountControl().ExecuteDataTable("select LowestDiscount from DiscountControl where ShopId like 'SHOP-%' order by ShopId");
            Assert.Equal(2, rows.Rows.Count);
            Assert.Equal(0.6m, Convert.ToDecimal(rows.Rows[0][0]));
            Assert.Equal(0.7m, Convert.ToDecimal(rows.Rows[1][0]));
        }

        [Fact]
        public void AStockInOrderAddsItsLinesToStock()
        {
            Goods("DL120", "03", "S", 50m, 0);
            DataTable head = Table("ch_id,ch_date,ch_remark", new object[] { "CH9001", "2026-12-01", "补货" });
            DataTable lines = Table("ch_id,chd_id,goo_no,goo_color,goo_size,chd_qty,chd_price",
                new object[] { "CH9001", "1", "DL120", "03", "S", "4", "50" },
                new object[] { "CH9002", "1", "DL120", "03", "S", "9", "50" });
            // The line table also holds a CH9002 line with quantity 9, but only CH9001 is passed.
            // The expected stock of 4 therefore shows that OrderDetail.Add takes just the lines
            // whose ch_id matches.
            new Order().Add(head.Rows[0], "admin123");
            new OrderDetail().Add("CH9001", lines, new Label());
            DataTable stock = new Stock().GetList("DL120", "03", "S").Tables[0];
            Assert.Equal(4, Convert.ToInt32(stock.Rows[0]["Quantity"]));
        }

        [Fact]
        public void APreSaleIsNumberedSavedPaidAndFoundByCustomer()
        {
            DataSet ds = null;
            PreSales pre = new PreSales();
            // GetSaleNo fills ds by ref. The number should begin with the shop number and today's
            // date as yyyyMMdd, and ds.Tables[1] is the empty detail grid whose column order the
            // values below follow.
            string no = pre.GetSaleNo("BF-286001", ref ds);
            Assert.StartsWith("BF-286001" + DateTime.Now.ToString("yyyyMMdd"), no);
            DataTable grid = ds.Tables[1];
            grid.Rows.Add("DL130", "01", "M", 200m, 0.9m, 2, 400m, 360m, 1m, 2m);
            pre.Add(no, 2, 0.9m, 360m, "admin123", "", "", 4, 400m, "王芳", "13900001111", "NEW", 100m);
            pre.AddPreSaleDetail(no, grid);
            Assert.NotEqual(0, pre.IsPayFinish(no));
            // Lookup by customer name and phone returns headers in Tables[0] and lines in
            // Tables[1], linked through SaleNo.
            DataSet found = pre.GetList("王芳", "13900001111");
            Assert.Equal(no, found.Tables[0].Rows[0]["No"].ToString());
            Assert.Single(found.Tables[1].Select("SaleNo='" + no + "'"));
        }

        [Fact]
        public void TheUploadListHoldsSalesAfterTheLastNumberWithTheirLines()
        {
            // The two numbers differ only in their last four digits, so 0002 follows 0001. With ""
            // the list includes first; with first as the last number it includes only second, plus
            // second's two lines in Tables[1].
            string first = AddSale("BF-28600120261201" + "0001", 1);
            string second = AddSale("BF-28600120261201" + "0002", 2);
            DataSet all = new Sales().GetUploadList(0, "");
            Assert.Single(all.Tables[0].Select("No='" + first + "'"));
            DataSet after = new Sales().GetUploadList(0, first);
            Assert.Empty(after.Tables[0].Select("No='" + first + "'"));
            Assert.Single(after.Tables[0].Select("No='" + second + "'"));
            Assert.Equal(2, after.Tables[1].Select("SaleNo='" + second + "'").Length);
        }

        /// <summary>
        /// Writes a header through the SQLServerDAL, then one line per requested line at quantity 1
        /// and price 100. The header quantity therefore equals lines and its totals equal 100 ×
        /// lines, and the number given is returned so callers can use it inline.
        /// </summary>
        internal static string AddSale(string no, int lines)
        {
            Sales sale = new Sales();
            sale.No = no; sale.SaleDate = DateTime.Now; sale.Quantity = lines; sale.TotalMoney = 100m * lines;
            sale.RcvMoney = 100m * lines; sale.UserName = "admin123"; sale.VipNo = "VT9001"; sale.Flag = 0;
            new Melrorel.Pos.Data.SQLServerDAL.Sales().Add(sale);
            for (int i = 0; i < lines; i++)
            {
                SaleDetail d = new SaleDetail();
                d.SaleNo = no; d.CargoNo = "DL14" + i; d.Color = "01"; d.Size = "M"; d.Price = 100m; d.Agio = 1m;
                d.Quantity = 1; d.Total = 100m; d.ReceTotal = 100m;
                new Melrorel.Pos.Data.SQLServerDAL.SaleDetail().Add(d);
            }
            return no;
        }

        [Fact]
        public void ACouponLineIsInsertedFoundAndUpdated()
        {
            // CouponDtlID is a fresh Guid, so IsExist is false before Insert. After the status
            // changes, the barcode matches only under the new status.
            CouponDtl dtl = new CouponDtl();
            dtl.CouponDtlID = Guid.NewGuid(); dtl.CouponID = Guid.NewGuid(); dtl.VipNo = "VT9001";
            dtl.Barcode = "CP9001"; dtl.Price = 50m; dtl.Status = "已激活"; dtl.BillNo = "";
            Assert.False(dtl.IsExist(dtl.CouponDtlID));
            dtl.Insert(dtl);
            Assert.True(dtl.IsExist(dtl.CouponDtlID));
            dtl.Status = "已使用";
            dtl.Update(dtl);
            Assert.Equal(0, dtl.GetCouponDtl("BarCode='CP9001' and status='已激活'").Rows.Count);
            Assert.Equal(1, dtl.GetCouponDtl("BarCode='CP9001' and status='已使用'").Rows.Count);
        }

        [Fact]
        public void ThePostSaleTotalsItsLinesAndGivesChange()
        {
            Sale sale = new Sale();
            // 4 × 2.5 = 10 plus 1 × 10 = 10 gives a total of 20, and paying 50 leaves a balance of
            // 30.
            sale.MakeLineItem(new ProductSpecification(100, 2.5f, "socks"), 4);
            sale.MakeLineItem(new ProductSpecification(200, 10f, "hat"), 1);
            Assert.Equal(20f, sale.total());
            sale.MakePayment(50f);
            Assert.Equal(30f, sale.GetBalance());
        }
    }
}
