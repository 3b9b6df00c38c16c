/*
 * Plain data holder pairing an item number with a decimal discount amount, each exposed through a
 * get/set property.
 */
namespace PosClient
{
    public class Discout
    {
        private string _itemNo;
        private decimal _dis;

        public string ItemNo
        {
            get { return _itemNo; }
            set { _itemNo = value; }
        }

        public decimal  Discount
        {
            get { return _dis; }
            set { _dis = value; }
        }
    }
}
