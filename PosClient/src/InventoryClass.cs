/*
 * Plain holder of one stock-count line with public fields and no logic; RetailAmount is not
 * derived from Qty and RetailPrice here.
 */
namespace PosClient
{
    /// <summary>
    /// 盘点明细（款号、颜色、尺码、数量、零售价、零售金额、单号）
    /// </summary>
    public class InventoryClass
    {
        public string ItemNum;
        public string Color;
        public string Size;
        public int Qty;
        public float RetailPrice;
        public float RetailAmount;
        public string str_no;
    }
}
