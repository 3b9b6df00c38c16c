/*
 * Wraps exchange-rate records for the POS data layer. Each data method forwards to an
 * IExchargeRate implementation held in a static field, and every constructor replaces that field
 * with a new SQL Server data-access object, so all instances share whichever was created last. The
 * same class also serves as the row model that is passed to that data-access object and returned
 * by it. The DataTable overload of Add first reads the shop's currency, then turns each currency
 * row into a rate record, saves it through the single-record Add and reports progress on a label.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
using Chill.Framework.Common;
using Melrorel.Pos.Data.SQLServerDAL;

namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 兑换汇率
    /// </summary>
    public class ExchargeRate
    {
        /// <summary>
        /// Static and replaced on every construction, including the model built inside the bulk Add
        /// and the one built by the data-access GetModel, so all instances end up sharing the
        /// newest data-access object.
        /// </summary>
        private static IExchargeRate dal;
        public ExchargeRate()
        {
            dal = new Melrorel.Pos.Data.SQLServerDAL.ExchargeRate();
        }
        #region Model
        private int _id;
        private string _loaclcurr;
        private string _freigcurr;
        private decimal _exrate;
        private int _isuser;
        private string m_CurrencyId;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string LoaclCurr
        {
            set { _loaclcurr = value; }
            get { return _loaclcurr; }
        }
        public string FreigCurr
        {
            set { _freigcurr = value; }
            get { return _freigcurr; }
        }
        public decimal ExRate
        {
            set { _exrate = value; }
            get { return _exrate; }
        }
        public int IsUser
        {
            set { _isuser = value; }
            get { return _isuser; }
        }
        public string CurrencyId
        {
            set { m_CurrencyId = value; }
            get { return m_CurrencyId; }
        }
        #endregion Model


        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            return dal.GetMaxId();
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            return dal.Exists(ID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Melrorel.Pos.Data.Model.ExchargeRate model)
        {
            return dal.Add(model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Melrorel.Pos.Data.Model.ExchargeRate model)
        {
            dal.Update(model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {

            dal.Delete(ID);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Melrorel.Pos.Data.Model.ExchargeRate GetModel(int ID)
        {
            return dal.GetModel(ID);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            return dal.GetList();
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere)
        {
            return dal.GetList(PageSize, PageIndex, strWhere);
        }

        #region 兑换汇率

        public void Add(DataTable dt, System.Windows.Forms.Label lbl)
        {
            
            // One model object is reused for every row: each iteration overwrites its currency
            // fields and rate before saving. IsUser is never assigned, so it stays at zero.
            ExchargeRate model = new ExchargeRate();

            //获取本地币种代码   
            Shop shop = new Shop();
            // The shop loaded is the one whose ID is one below the value GetMaxId returns. If that
            // lookup yields null or the shop has no currency, a message box is shown and the
            // method returns without saving any row.
            int nextShopId = shop.GetMaxId();
            shop = shop.GetModel(nextShopId - 1);
            if (shop == null || Validator.IsNullOrEmpty(shop.Currency))
            {
                System.Windows.Forms.MessageBox.Show("没有与店铺相关的货币信息!");
                return;
            }

            int i = 0;
            foreach (DataRow row in dt.Rows)
            {
                model.CurrencyId = row["cur_id"].ToString();
                model.LoaclCurr = shop.Currency; //记录币种
                model.FreigCurr = row["cur_name"].ToString();

                //如果本地币种是RMB：1外币兑换多少人名币
                //反之：1外币兑换多少港币
                if (shop.Currency.ToLower() == "rmb")
                {
                    // The comparison ignores case, so a shop currency of "RMB" or "Rmb" reads the
                    // cur_rateRMB column, and any other currency reads cur_rateHK.
                    model.ExRate = Validator.ConvertToDecimal(row["cur_rateRMB"].ToString());
                }
                else
                {
                    model.ExRate = Validator.ConvertToDecimal(row["cur_rateHK"].ToString());
                }

                // This calls the instance Add above, which hands the shared model to the
                // data-access object; that object overwrites the model's ID on each call.
                Add(model);
                i++;
                // Progress text is refreshed after each saved row, so after the third of ten rows
                // it reads "3 / 10  条".
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }

        #endregion
    }
}
