/*
 * Turns imported header rows into Order records and stores them through the SQL Server data access
 * class, returning whatever that class's Add returns. Receiving notes and stock adjustments share
 * this model and differ only in their source column names and the Type code. The Label overload
 * reuses the receiving path and then displays the processed document number. The static dal is
 * replaced each time an Order is constructed.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类Order 。(入库单/库存调整单主表)
    /// </summary>
    public class Order
    {
        public Order()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.Order();
        }
        #region Model
        private static IOrder dal;
        private int _id;
        private string _ch_id;
        private DateTime _orderdate;
        private int _type;
        private string _username;
        private string _remark;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string Ch_Id
        {
            set { _ch_id = value; }
            get { return _ch_id; }
        }
        public DateTime OrderDate
        {
            set { _orderdate = value; }
            get { return _orderdate; }
        }
        public int Type
        {
            set { _type = value; }
            get { return _type; }
        }
        public string UserName
        {
            set { _username = value; }
            get { return _username; }
        }
        public string Remark
        {
            set { _remark = value; }
            get { return _remark; }
        }
        #endregion Model

        /// <summary>
        /// 增加入库单(Type=0)：列 ch_id, ch_date, ch_remark
        /// </summary>
        public int Add(DataRow dr, string user)
        {
            Order model = new Order();
            model.Ch_Id = dr["ch_id"].ToString();
            model.OrderDate = Validator.ConvertDateTime(dr["ch_date"].ToString());
            model.Remark = dr["ch_remark"].ToString();
            model.UserName = user;
            // The hard-coded 0 marks a receiving note. AddProfit sets 1 for an adjustment.
            model.Type = 0;
            return dal.Add(model);
        }
        /// <summary>
        /// 增加入库单，显示单号
        /// </summary>
        public int Add(DataRow dr, Label lbl)
        {
            // Passes an empty user name, so documents loaded through this overload carry no
            // operator.
            int id = Add(dr, "");
            // The label shows only this row's document number, not a running count.
            lbl.Text = dr["ch_id"].ToString();
            return id;
        }
        /// <summary>
        /// 增加库存调整单(Type=1)：列 pl_id, pl_date, pl_remark
        /// </summary>
        public int AddProfit(DataRow dr, string user)
        {
            Order model = new Order();
            model.Ch_Id = dr["pl_id"].ToString();
            model.OrderDate = Validator.ConvertDateTime(dr["pl_date"].ToString());
            model.Remark = dr["pl_remark"].ToString();
            model.UserName = user;
            // Follows the same steps as Add except that it reads the pl_ columns and sets this
            // code.
            model.Type = 1;
            return dal.Add(model);
        }
    }
}
