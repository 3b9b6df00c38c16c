/*
 * Shop model that reaches the SQL Server data access class in three ways. GetMaxId and GetModel
 * forward directly, and Add copies each imported row into one reused Shop and stores it, showing
 * progress on a label. GetModel returns the data access layer's Shop object rather than filling in
 * this instance. The static dal is replaced whenever a Shop is constructed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类Shop 。(店铺)
    /// </summary>
    public class Shop
    {
        public Shop()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.Shop();
        }
        #region Model
        private static IShop dal;
        private int _id;
        private string _no;
        private string _name;
        private string _address;
        private string _tel;
        private string _currency;
        private string _remark;
        private decimal _discount;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string NO
        {
            set { _no = value; }
            get { return _no; }
        }
        public string Name
        {
            set { _name = value; }
            get { return _name; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string Tel
        {
            set { _tel = value; }
            get { return _tel; }
        }
        public string Currency
        {
            set { _currency = value; }
            get { return _currency; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        public decimal Discount
        {
            set { _discount = value; }
            get { return _discount; }
        }
        #endregion Model

        /// <summary>
        /// 得到最大ID(下一个ID)
        /// </summary>
        public int GetMaxId()
        {
            // The value comes straight from dal; nothing here adjusts it.
            return dal.GetMaxId();
        }
        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Shop GetModel(int ID)
        {
            return dal.GetModel(ID);
        }
        /// <summary>
        /// 载入店铺：列 shp_name(店号), shp_cname, shp_address, shp_tel, cur_id, shp_remark(会员卡号前缀), shp_discount
        /// </summary>
        public void Add(DataTable dt, Label lbl)
        {
            // One instance is reused for every row, and all seven properties are reassigned on
            // each pass so no value leaks from the previous row.
            Shop model = new Shop();
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // The columns cross over here: shp_name fills NO, and shp_cname fills Name.
                model.NO = dr["shp_name"].ToString();
                model.Name = dr["shp_cname"].ToString();
                model.Address = dr["shp_address"].ToString();
                model.Tel = dr["shp_tel"].ToString();
                // cur_id is kept as text in Currency rather than being converted.
                model.Currency = dr["cur_id"].ToString();
                model.Remark = dr["shp_remark"].ToString();
                model.Discount = Validator.ConvertToDecimal(dr["shp_discount"].ToString());
                dal.Add(model);
                i++;
                // Progress is shown after each row, for example "7 / 20  条".
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }
    }
}
