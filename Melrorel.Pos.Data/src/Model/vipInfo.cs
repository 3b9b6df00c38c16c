/*
 * Holds one member record and routes member queries, point lookups, uploads and bulk loads to a
 * static data-access object. Every constructor call replaces that shared dal with a new SQL Server
 * one, so any instance method finds it set. The query methods pass their arguments straight
 * through. The parameterless GetVipPoints calls the filtered overload with empty strings and
 * zeros. The two bulk methods each take a DataTable and a Label. Add hands the whole table to
 * Delete1 in one call. UpdatePoints looks up each row's member by card number, overwrites only the
 * three point figures and saves the record.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.Model
{
    /// <summary>
    /// 实体类vipInfo 。(会员资料)
    /// </summary>
    public class vipInfo
    {
        public vipInfo()
        {
            // dal is static, so this line swaps the access object used by all instances. A vipInfo
            // that the data layer builds replaces it too.
            dal = new Melrorel.Pos.Data.SQLServerDAL.vipInfo();
        }
        #region Model
        /// <summary>
        /// Shared by every instance and assigned only in the constructor.
        /// </summary>
        private static IvipInfo dal;
        private int _id;
        private string _vip_id;
        private string _cardno;
        private string _cnname;
        private string _idcard;
        /// <summary>
        /// The birthday is kept as text, so this class parses no date.
        /// </summary>
        private string _birthday;
        private string _sex;
        private string _marriage;
        private string _address;
        private string _email;
        private string _phone;
        private string _getaddr;
        private string _cust_type;
        private string _occupation;
        private string _position;
        private string _shp_no;
        private string _status;
        /// <summary>
        /// These three decimal figures are the only values UpdatePoints changes.
        /// </summary>
        private decimal _currmonth;
        private decimal _prepoints;
        private decimal _currpoints;
        private string _vip_barcode;
        private string _sale_no;
        private string _prov;
        private string _city;
        private string _vip_cardtype;
        private string _pickup;
        private string _postcode;
        private string _phonetype;
        public int ID
        {
            set { _id = value; }
            get { return _id; }
        }
        public string vip_id
        {
            set { _vip_id = value; }
            get { return _vip_id; }
        }
        public string CardNo
        {
            set { _cardno = value; }
            get { return _cardno; }
        }
        public string CnName
        {
            set { _cnname = value; }
            get { return _cnname; }
        }
        public string IDCard
        {
            set { _idcard = value; }
            get { return _idcard; }
        }
        public string Birthday
        {
            set { _birthday = value; }
            get { return _birthday; }
        }
        public string Sex
        {
            set { _sex = value; }
            get { return _sex; }
        }
        public string Marriage
        {
            set { _marriage = value; }
            get { return _marriage; }
        }
        public string Address
        {
            set { _address = value; }
            get { return _address; }
        }
        public string Email
        {
            set { _email = value; }
            get { return _email; }
        }
        public string Phone
        {
            set { _phone = value; }
            get { return _phone; }
        }
        public string GetAddr
        {
            set { _getaddr = value; }
            get { return _getaddr; }
        }
        public string Cust_type
        {
            set { _cust_type = value; }
            get { return _cust_type; }
        }
        public string Occupation
        {
            set { _occupation = value; }
            get { return _occupation; }
        }
        public string Position
        {
            set { _position = value; }
            get { return _position; }
        }
        public string shp_no
        {
            set { _shp_no = value; }
            get { return _shp_no; }
        }
        public string Status
        {
            set { _status = value; }
            get { return _status; }
        }
        public decimal CurrMonth
        {
            set { _currmonth = value; }
            get { return _currmonth; }
        }
        public decimal PrePoints
        {
            set { _prepoints = value; }
            get { return _prepoints; }
        }
        public decimal CurrPoints
        {
            set { _currpoints = value; }
            get { return _currpoints; }
        }
        public string vip_barcode
        {
            set { _vip_barcode = value; }
            get { return _vip_barcode; }
        }
        public string sale_no
        {
            set { _sale_no = value; }
            get { return _sale_no; }
        }
        public string prov
        {
            set { _prov = value; }
            get { return _prov; }
        }
        public string city
        {
            set { _city = value; }
            get { return _city; }
        }
        public string vip_cardtype
        {
            set { _vip_cardtype = value; }
            get { return _vip_cardtype; }
        }
        public string PickUp
        {
            set { _pickup = value; }
            get { return _pickup; }
        }
        public string PostCode
        {
            set { _postcode = value; }
            get { return _postcode; }
        }
        public string PhoneType
        {
            set { _phonetype = value; }
            get { return _phonetype; }
        }
        #endregion Model

        #region  BasicMethod
        /// <summary>
        /// 得到一个对象实体(按卡号)
        /// </summary>
        public vipInfo GetModel(string no)
        {
            // The argument is a card number, the same key UpdatePoints reads from vip_cardNo.
            return dal.GetModel(no);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList()
        {
            return dal.GetList();
        }
        /// <summary>
        /// 按卡号、电话、身份证获得数据列表
        /// </summary>
        public DataSet GetList(string vipno, string phone, string idcard)
        {
            return dal.GetList(vipno, phone, idcard);
        }
        /// <summary>
        /// 获取会员的消费情况
        /// </summary>
        public DataSet GetList(string vipno, string phone, string idcard, DateTime sdate, DateTime edate)
        {
            // The date range goes through as given, and this class does not compare or order the
            // two dates.
            return dal.GetList(vipno, phone, idcard, sdate, edate);
        }
        /// <summary>
        /// 获取会员消费排序
        /// </summary>
        public DataSet GetVipSaleSort(string vipno, string phone, string idcard, DateTime sdate, DateTime edate)
        {
            // Takes the same five filters as the consumption query above and goes to a separate
            // data-layer method.
            return dal.GetVipSaleSort(vipno, phone, idcard, sdate, edate);
        }
        /// <summary>
        /// 会员积分
        /// </summary>
        public DataSet GetVipPoints(string cnname, string cardno, string idcard, string tel, decimal currmonth, decimal prepoints, decimal currpoints)
        {
            // Each filter is passed through, and this class neither trims nor checks it.
            return dal.GetVipPoints(cnname, cardno, idcard, tel, currmonth, prepoints, currpoints);
        }
        /// <summary>
        /// 全部会员积分
        /// </summary>
        public DataSet GetVipPoints()
        {
            // All filters are set to empty strings and zeros, so every member's points are
            // requested through the same overload.
            return dal.GetVipPoints("", "", "", "", 0, 0, 0);
        }
        /// <summary>
        /// 上传会员资料
        /// </summary>
        public DataSet GetUploadList(string no)
        {
            // no is handed to the data layer unchanged.
            return dal.GetUploadList(no);
        }
        /// <summary>
        /// 载入会员资料(删除外店会员后批量导入，本店会员只更新积分)
        /// </summary>
        public void Add(DataTable dt, Label lbl)
        {
            // The whole table goes to Delete1 in a single call, and no row is handled in this
            // class.
            dal.Delete1(dt);
            // Runs only after Delete1 returns, and always shows the row count twice: 120 rows give
            // "120 / 120  条", an empty table gives "0 / 0  条".
            lbl.Text = dt.Rows.Count.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
        }
        /// <summary>
        /// 更新会员积分：列 vip_cardNo, vip_currMonth, vip_prePoints, vip_currPoints
        /// </summary>
        public void UpdatePoints(DataTable dt, Label lbl)
        {
            int i = 0;
            foreach (DataRow dr in dt.Rows)
            {
                // Each row costs one lookup and, when found, one update, so the records are saved
                // one by one.
                vipInfo model = dal.GetModel(dr["vip_cardNo"].ToString());
                // A row whose card number finds no member is skipped, but it still counts toward
                // the progress text.
                if (model != null)
                {
                    // The values are converted from their text form through Validator before they
                    // replace the stored figures.
                    model.CurrMonth = Validator.ConvertToDecimal(dr["vip_currMonth"].ToString());
                    model.PrePoints = Validator.ConvertToDecimal(dr["vip_prePoints"].ToString());
                    model.CurrPoints = Validator.ConvertToDecimal(dr["vip_currPoints"].ToString());
                    // The record from GetModel is saved back, so every field except the three
                    // point values keeps what the database returned.
                    dal.Update(model);
                }
                // i counts every row, found or not: three rows with one unknown card still end at
                // "3 / 3  条".
                i++;
                lbl.Text = i.ToString() + " / " + dt.Rows.Count.ToString() + "  条";
            }
        }
        #endregion  BasicMethod
    }
}
