/*
 * Holds one detail line of an inbound document or a stock-adjustment document, and loads such
 * lines from a DataTable into the database. Add and AddProfitDetail only choose the column names
 * and pass them to AddDetail. AddDetail filters the table down to the rows of one document,
 * refills a single model for each row and hands it to the shared static dal. Every constructor
 * call replaces that dal, including the one inside AddDetail, so it is set before any call reaches
 * it.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类OrderDetail 。(入库单/库存调整单明细)
    /// </summary>
    public class OrderDetail
    {
        public OrderDetail()
        {
            // dal is static, so this assignment swaps the access object for every instance, not
            // just this one.
            dal = new Melrorel.Pos.Data.SQLServerDAL.OrderDetail();
        }
        #region Model
        private static IOrderDetail dal;
        private int _id;
        private string _orderno;
        private string _cargono;
        private string _color;
        private string _size;
        private int _quantity;
        private string _ch_id;
        private decimal _price;
        private string _chd_id;
        private decimal _total;
        public int Id
        {
            set { _id = value; }
            get { return _id; }
        }
        public string OrderNo
        {
            set { _orderno = value; }
            get { return _orderno; }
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
        public int Quantity
        {
            set { _quantity = value; }
            get { return _quantity; }
        }
        public string Ch_Id
        {
            set { _ch_id = value; }
            get { return _ch_id; }
        }
        public decimal Price
        {
            set { _price = value; }
            get { return _price; }
        }
        public string Chd_Id
        {
            set { _chd_id = value; }
            get { return _chd_id; }
        }
        public decimal Total
        {
            set { _total = value; }
            get { return _total; }
        }
        #endregion Model

        /// <summary>
        /// 载入入库单明细：表中 ch_id 等于 chId 的行
        /// </summary>
        public int Add(string chId, DataTable dt, Label lbl)
        {
            return AddDetail(chId, dt, lbl, "ch_id", "chd_id", "chd_qty", "chd_price");
        }
        /// <summary>
        /// 载入库存调整单明细：表中 pl_id 等于 plId 的行，数量可为负
        /// </summary>
        public int AddProfitDetail(string plId, DataTable dt, Label lbl)
        {
            // Follows the same loading path as Add with different column names, so a negative
            // pld_qty yields a negative Total.
            return AddDetail(plId, dt, lbl, "pl_id", "pld_id", "pld_qty", "pld_price");
        }
        private int AddDetail(string no, DataTable dt, Label lbl, string idCol, string dtlCol, string qtyCol, string priceCol)
        {
            OrderDetail model = new OrderDetail();
            // Quotes in no are doubled so the filter stays one string literal: O'1 becomes
            // ch_id='O''1'.
            DataRow[] rows = dt.Select(idCol + "='" + no.Replace("'", "''") + "'");
            int i = 0;
            foreach (DataRow dr in rows)
            {
                // The same model is refilled for each row, and dal.Add writes a new Id into it
                // every time. OrderNo and Ch_Id both carry the document number.
                model.OrderNo = no;
                model.Ch_Id = no;
                model.Chd_Id = dr[dtlCol].ToString();
                model.CargoNo = dr["goo_no"].ToString();
                model.Color = dr["goo_color"].ToString();
                model.Size = dr["goo_size"].ToString();
                model.Quantity = Validator.ConvertInteger(dr[qtyCol].ToString());
                model.Price = Validator.ConvertToDecimal(dr[priceCol].ToString());
                // Total is derived here and not read from the table: price 12.50 and quantity -2
                // give -25.00.
                model.Total = model.Price * model.Quantity;
                dal.Add(model);
                i++;
                // Progress is rewritten after each insert, e.g. "3 / 10  条".
                lbl.Text = i.ToString() + " / " + rows.Length.ToString() + "  条";
            }
            // Returns 1 whatever the row count, including when no row matches.
            return 1;
        }
    }
}
