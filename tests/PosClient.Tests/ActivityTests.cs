using System.Data;
using PosClient;
using Xunit;

namespace PosClient.Tests
{
    public class ActivityTests
    {
        // A cart as the sale screen holds it: CargoNo, Color, Size, Price, Agio, Quantity.
        private static DataTable Cart(params object[][] rows)
        {
            DataTable dt = new DataTable();
            foreach (string c in new[] { "CargoNo", "Color", "Size", "Price", "Agio", "Quantity" })
                dt.Columns.Add(c);
            foreach (object[] r in rows) dt.Rows.Add(r);
            return dt;
        }

        [Fact]
        public void SurpriseSalesSumsPriceTimesAgioTimesQuantityLeavingOutTheBag()
        {
            DataTable cart = Cart(new object[] { "A100", "01", "M", "200", "0.9", "2" },
                                  new object[] { "#C00", "", "", "5", "1", "3" },
                                  new object[] { "B200", "02", "L", "100", "1", "1" });
            Assert.Equal(460m, Activity.SurpriseSales(cart));
            Assert.Equal(0.9, Activity.Surpriseminagio(cart), 3);
        }
    }
}
