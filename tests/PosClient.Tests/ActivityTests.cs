/*
 * Checks Activity's promotion arithmetic on carts built by hand. The cases cover the plain price ×
 * agio × quantity sum, the per-rule totals and lowest agio, and the gift-limit rules ven2016 and
 * HK053. Carts are DataTables of strings, built either with named columns or with the eleven
 * positional columns that the rules read. The HK053 case switches the shop number with
 * ReceiptTests.AsShop and always restores it in a finally.
 */
using System.Data;
using PosClient;
using Xunit;

namespace PosClient.Tests
{
    // In the db collection so that no other test reads the shop number while one here changes it.
    [Collection("db")]
    public class ActivityTests
    {
        // A cart as the sale screen holds it: CargoNo, Color, Size, Price, Agio, Quantity.
        private static DataTable Cart(params object[][] rows)
        {
            DataTable dt = new DataTable();
            // Columns are added without a type, so every cell is a string, and the code under test
            // must parse price, agio and quantity itself.
            foreach (string c in new[] { "CargoNo", "Color", "Size", "Price", "Agio", "Quantity" })
                dt.Columns.Add(c);
            foreach (object[] r in rows) dt.Rows.Add(r);
            return dt;
        }

        [Fact]
        public void SurpriseSalesSumsPriceTimesAgioTimesQuantityLeavingOutTheBag()
        {
            // A100 gives 200 × 0.9 × 2 = 360 and B200 gives 100 × 1 × 1 = 100, so 460. The #C00
            // line (5 × 1 × 3 = 15) is left out. The lowest agio, 0.9, is A100's.
            DataTable cart = Cart(new object[] { "A100", "01", "M", "200", "0.9", "2" },
                                  new object[] { "#C00", "", "", "5", "1", "3" },
                                  new object[] { "B200", "02", "L", "100", "1", "1" });
            Assert.Equal(460m, Activity.SurpriseSales(cart));
            Assert.Equal(0.9, Activity.Surpriseminagio(cart), 3);
        }

        // The cart the promotion rules read by position: col0 code, col3 price, col4 agio, col5 quantity, col10 category.
        private static DataTable Cart11(params object[][] rows)
        {
            DataTable dt = new DataTable();
            for (int i = 0; i < 11; i++) dt.Columns.Add("c" + i);
            // Each row supplies five values: code, price, agio, quantity and category. They land
            // in columns 0, 3, 4, 5 and 10, and the other columns get empty strings.
            foreach (object[] r in rows)
                dt.Rows.Add(r[0], "", "", r[1], r[2], r[3], "", "", "", "", r[4]);
            return dt;
        }

        [Fact]
        public void CartTotalsKeepOnlyTheAgioAndCategoryOfEachRule()
        {
            DataTable cart = Cart11(new object[] { "U100", "100", "0.9", "2", "內衣類" },
                                    new object[] { "U200", "100", "0.8", "1", "內衣類" },
                                    new object[] { "O300", "500", "0.6", "1", "外衣類" },
                                    new object[] { "F400", "1000", "0.3", "1", "正裝類" },
                                    new object[] { "MW721", "200", "1", "1", "外衣類" },
                                    new object[] { "#C00", "50", "1", "4", "贈品類" });
            // U100 alone gives 180 (100 × 0.9 × 2), so U200's 0.8 line adds nothing under this
            // rule. The lowest agio asked for below, 0.3, is F400's.
            Assert.Equal(180m, Activity.SurpriseSales2016(cart));
            Assert.Equal(600m, Activity.SurpriseSales37(cart));
            Assert.Equal(760m, Activity.SurpriseSales5(cart));
            Assert.Equal(260m, Activity.SurpriseSales7(cart));
            Assert.Equal(0.3, Activity.Surpriseminagio(cart), 3);
        }

        [Fact]
        public void GiftLimitRulesGiveNothingOutsideTheirShopAndWindow()
        {
            // The shop is not switched here, so both rules return 0 even though the cart holds
            // gift lines and a 0.6 agio.
            DataTable cart = Cart11(new object[] { "U100", "100", "0.6", "1", "內衣類" },
                                    new object[] { "#C05", "0", "1", "9", "贈品類" },
                                    new object[] { "#C00", "0", "1", "9", "贈品類" });
            Assert.Equal(0, Activity.ven2016(cart, 1000m));
            Assert.Equal(0, Activity.HK053(cart, 500m));
        }

        [Fact]
        public void HK053RefusesTheGiftWhereverTheDeepDiscountStandsAndCountsEveryGiftLine()
        {
            ReceiptTests.AsShop("A053");
            try
            {
                // The #C05 gift line comes before the 0.6-agio line, and the rule still gives 2 at
                // an amount of 600.
                Assert.Equal(2, Activity.HK053(Cart11(new object[] { "#C05", "0", "1", "1", "贈品類" },
                                                      new object[] { "U100", "1000", "0.6", "1", "內衣類" }), 600m));
                // The gift quantity is split over two #C05 lines, 2 and 1, at an amount of 1000,
                // and the expected result is 1.
                Assert.Equal(1, Activity.HK053(Cart11(new object[] { "U100", "500", "1", "2", "內衣類" },
                                                      new object[] { "#C05", "0", "1", "2", "贈品類" },
                                                      new object[] { "#C05", "0", "1", "1", "贈品類" }), 1000m));
            }
            finally { ReceiptTests.AsShop("BF-286001"); }
        }
    }
}
