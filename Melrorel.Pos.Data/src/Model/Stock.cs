/*
 * Stock model whose methods forward to the SQL Server stock data access object, except
 * UpdatePrice, which compares imported goods prices with existing stock and pushes any changes. A
 * Stock object also serves as a sale line, because GetModel looks up a barcode with flag 1 and
 * returns the data access layer's object. The three GetList overloads cover the whole list, a
 * filter by goods number, colour and size, and an inventory movement report over a date range. The
 * static dal is replaced each time a Stock is built.
 */
using System;
using System.Data;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类Stock 。(库存)
    /// </summary>
    public class Stock
    {
        public Stock()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.Stock();
        }
        #region Model
        private static IStock dal;
        private int _id;
        private string _cargono;
        private string _color;
        private string _size;
        private decimal _price;
        private int _quantity;
        private decimal _point;
        private decimal _total;
        private decimal _rcvtotal;
        private decimal _agio;
        private string _category;
        private decimal _totalpoint;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string CargoNo
        {
            set { _cargono = value; }
            get { return _cargono; }
        }
        public string Color
        {
            set { _color = value; }
            get { return _color; }
        }
        public string Size
        {
            set { _size = value; }
            get { return _size; }
        }
        public decimal Price
        {
            set { _price = value; }
            get { return _price; }
        }
        public int Quantity
        {
            set { _quantity = value; }
            get { return _quantity; }
        }
        public decimal Point
        {
            set { _point = value; }
            get { return _point; }
        }
        public decimal Total
        {
            set { _total = value; }
            get { return _total; }
        }
        public decimal RcvTotal
        {
            set { _rcvtotal = value; }
            get { return _rcvtotal; }
        }
        public decimal Agio
        {
            set { _agio = value; }
            get { return _agio; }
        }
        public string Category
        {
            set { _category = value; }
            get { return _category; }
        }
        public decimal TotalPoint
        {
            set { _totalpoint = value; }
            get { return _totalpoint; }
        }
        #endregion Model

        #region  BasicMethod
        /// <summary>
        /// 根据条形码得到一个销售行(数量1)；条形码 = 货号+颜色+尺码，flag=1
        /// </summary>
        public Stock GetModel(string barcode)
        {
            // The flag 1 is fixed here, and the barcode is passed exactly as received.
            return dal.GetModel(barcode, 1);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            return dal.GetList();
        }
        /// <summary>
        /// 按货号、颜色、尺码获得库存列表(空为全部)
        /// </summary>
        public DataSet GetList(string cargono, string color, string size)
        {
            // UpdatePrice relies on this overload, passing empty colour and size to get every
            // stock row for one goods number.
            return dal.GetList(cargono, color, size);
        }
        /// <summary>
        /// 进销存(UP_GetJXC)
        /// </summary>
        public DataSet GetList(string cargono, string color, string size, DateTime sdate, DateTime edate)
        {
            return dal.GetList(cargono, color, size, sdate, edate);
        }
        /// <summary>
        /// 更新货品价格：表的列 goo_no, goo_price；有库存价格改变时返回1，否则0
        /// </summary>
        public int UpdatePrice(DataTable dt)
        {
            // Starts at 0 and can only change to 1, so the result says whether any goods number
            // triggered an update. An empty table returns 0.
            int result = 0;
            foreach (DataRow dr in dt.Rows)
            {
                string cargono = dr["goo_no"].ToString();
                decimal price = Validator.ConvertToDecimal(dr["goo_price"].ToString());
                // Fetches every stock row for this goods number, whatever its colour and size.
                foreach (DataRow row in dal.GetList(cargono, "", "").Tables[0].Rows)
                {
                    // The first row whose price differs triggers one Update and ends the inner
                    // loop. For example, with a new price of 99 and stock rows at 99 and 89, the
                    // update happens on the second row. If every row is already 99, or there are
                    // no stock rows, nothing is written.
                    if (Validator.ConvertToDecimal(row["Price"].ToString()) != price)
                    {
                        // Passes only the goods number and the price, so no colour or size is
                        // specified for the update.
                        dal.Update(cargono, price);
                        result = 1;
                        break;
                    }
                }
            }
            return result;
        }
        #endregion  BasicMethod
    }
}
