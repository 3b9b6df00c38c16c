/*
 * Loads goods data on the import path. The model's Add walks a DataTable of goods rows, fills one
 * Cargo per row and hands it to the SQL Server data access class, showing progress on a WinForms
 * label. Every constructor call replaces the static dal field that all Cargo instances share, so
 * the data access object in use is whichever one was created last. GetGoodsName forwards a goods
 * number to that same object.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类Cargo 。(货品)
    /// </summary>
    public class Cargo
    {
        public Cargo()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.Cargo();
        }
        #region Model
        private static ICargo dal;
        private int _id;
        private string _no;
        private string _name;
        private string _color;
        private string _size;
        private decimal _price;
        private string _category;
        private int _quantity;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string No
        {
            set { _no = value; }
            get { return _no; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        /// <summary>
        /// 颜色、尺码、数量只写入库存(Stock)，货品表不保存
        /// </summary>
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
        public string Category
        {
            set { _category = value; }
            get { return _category; }
        }
        public int Quantity
        {
            set { _quantity = value; }
            get { return _quantity; }
        }
        #endregion Model

        /// <summary>
        /// 载入货品(期初库存、入库单/库存调整单的货品表)
        /// </summary>
        public void Add(DataTable dt, Label lbl)
        {
            // One instance is reused for every row. Each pass overwrites all seven fields before
            // dal.Add, and the data access Add also writes a freshly fetched ID onto this same
            // object.
            Cargo model = new Cargo();
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                model.No = dr["goo_no"].ToString();
                model.Name = dr["goo_name"].ToString();
                model.Color = dr["goo_color"].ToString();
                model.Size = dr["goo_size"].ToString();
                model.Price = Validator.ConvertToDecimal(dr["goo_price"].ToString());
                model.Category = dr["goo_category"].ToString();
                model.Quantity = Validator.ConvertInteger(dr["goo_qty"].ToString());
                dal.Add(model);
                i++;
                // Progress text is set after each stored row, so the third of ten rows shows "3 /
                // 10  条". On an empty table the label is never touched.
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }
        /// <summary>
        /// 得到货品名称
        /// </summary>
        public string GetGoodsName(string no)
        {
            // Returns whatever the data access layer returns, which for the SQL Server class is an
            // empty string when no row matches.
            return dal.GetGoodsName(no);
        }
    }
}
