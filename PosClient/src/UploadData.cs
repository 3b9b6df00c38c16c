/*
 * Builds DataSets and sends them to Application.DataService.UploadDataInfo, tagged with the shop
 * number, a last-upload number and a kind string such as "Sales", "VipInfo" or "Message". The
 * parameterless upload methods gather their own data through SetParam or a model's GetUploadList
 * and ignore the service's return value. The overloads taking a DataSet keep that returned string
 * by passing it to AddLastUploadNo, which writes a SysLog row with a kind code, today's date and
 * the current user. The other log helpers fill the same SysLog fields with content text added.
 */
using System;
using System.Linq;
using System.Data;
using Melrorel.Pos.Data.Model;

namespace PosClient
{
    public class UploadData
    {
        public UploadData()
        {
        }

        /// <summary>
        /// Every parameter table has this same shape: a single string column named "param".
        /// </summary>
        private static DataTable CreateDataTable()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("param", typeof(string));

            return dt;
        }

        /// <summary>
        /// A DataTable can belong to only one DataSet, so a table already attached to another set
        /// cannot be passed here.
        /// </summary>
        public static DataSet CreateDateSet(DataTable dt)
        {
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);

            return ds;
        }

        /// <summary>
        /// Produces a one-row table; for example, "vip_datas" becomes a single "param" row holding
        /// that text.
        /// </summary>
        public static DataSet SetParam(string count)
        {

            DataTable dt = CreateDataTable();
            DataRow dr = dt.NewRow();
            dr[0] = count;

            dt.Rows.Add(dr);

            return CreateDateSet(dt);
        }

        /// <summary>
        /// Adds one row per array entry, in array order. For example, ["a","b"] gives two rows, and
        /// an empty array gives a table with no rows.
        /// </summary>
        public static DataSet SetParam(string[] counts)
        {

            DataTable dt = CreateDataTable();
            DataRow dr;

            for (int i = 0; i < counts.Length; i++)
            {
                dr = dt.NewRow();
                dr[0] = counts[i];

                dt.Rows.Add(dr);
            }

            return CreateDateSet(dt);
        }


        #region   //上传VIP
        /// <summary>
        /// 上传VIP
        /// </summary>
        public static void UploadVip()
        {
            // What gets sent is the kind text itself as a parameter row, not records read from
            // local data.
            string type = "vip_datas";
            DataSet ds = SetParam(type);

            Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.VipLastNo, "VipInfo", ds);
        }

        #endregion

        #region   //上传交易明细数据
        /// <summary>
        /// 上传交易明细数据
        /// </summary>
        public static void UploadSales()
        {
            Sales sale = new Sales();
            // The sale type enum is cast to its int code and passed along with the last uploaded
            // sale number to pick the rows.
            DataSet ds = sale.GetUploadList((int)PosClient.Configuration.SaleType.Sale, CommonHelper.SaleLastUploadNo);

            Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.SaleLastUploadNo, "Sales", ds);
        }

        /// <summary>
        /// 上传交易明细数据
        /// </summary>
        /// <param name="ds"></param>
        public static void UploadSales(DataSet ds)
        {
            // The number returned by the service is logged under the Sale kind as the last
            // uploaded number.
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.SaleLastUploadNo, "Sales", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.Sale);
        }
        #endregion

        #region    //上传订单数据

        /// <summary>
        /// 上传订单数据
        /// </summary>
        public static void UploadOrder()
        {
            Sales sale = new Sales();
            // Takes the literal type code 2 here, where UploadSales takes an enum value.
            DataSet ds = sale.GetUploadList(2, CommonHelper.UnOrderLastNo);

            // Goes out under the same "Sales" kind string that sale uploads use.
            Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.UnOrderLastNo, "Sales", ds);
        }

        /// <summary>
        /// 上传订单数据
        /// </summary>
        /// <param name="ds"></param>
        public static void UploadOrder(DataSet ds)
        {
            // The returned number is logged under the Order kind rather than the Sale kind, even
            // though the kind string is "Sales".
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.OrderLastUploadNo, "Sales", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.Order);
        }
        #endregion

        #region   //上传留言数据

        /// <summary>
        /// 上传留言数据
        /// </summary>
        public static void UploadMessage()
        {
            Message msg = new Message();
            DataSet ds = msg.GetUploadList("1");

            Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.MsgLastUploadNo, "Message", ds);
        }

        /// <summary>
        /// 上传留言数据
        /// </summary>
        /// <param name="ds"></param>
        public static void UploadMessage(DataSet ds)
        {
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.MsgLastUploadNo, "Message", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.Message);
        }
        #endregion

        #region   //上传会员交易数据

        /// <summary>
        /// 上传会员交易数据
        /// </summary>
        public static void UploadVip1()
        {
            // Pulls its rows from the vipInfo model, whereas UploadVip sends only a parameter row;
            // both go out under the "VipInfo" kind.
            DataSet ds = new vipInfo().GetUploadList("1");
            Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.VipLastNo, "VipInfo", ds);
        }

        /// <summary>
        /// 上传会员交易数据
        /// </summary>
        /// <param name="ds"></param>
        public static void UploadVip1(DataSet ds)
        {
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.VipLastNo, "VipInfo", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.vipInfo);
        }

        #endregion

        #region  //上传 轮班记录
        public static void Uploadtimecard(DataSet ds)
        {
            // Shift records have their own last number and their own log kind.
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, CommonHelper.timecardLastNo, "timecard", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.timecard);
        }
        #endregion

        public static void UploadCoupon(DataSet ds)
        {
            // Coupon and PinNo uploads pass a fixed "1" where other uploads pass a CommonHelper
            // last number, but the returned value is still logged.
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, "1", "UpCoupon", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.Coupons);
        }

        public static void UploadPinNo(DataSet ds)
        {
            string retLastNo = Application.DataService.UploadDataInfo(CommonHelper.ShpNo, "1", "PinNo", ds);
            AddLastUploadNo(retLastNo, (int)enumLastUploadkind.PinNo);
        }



        #region   //记录最后上传记录号码

        /// <summary>
        /// 记录最后上传记录号码
        /// </summary>
        /// <param name="no"></param>
        /// <param name="type"></param>
        public static void AddLastUploadNo(string no, int type)
        {
            // One SysLog instance carries the record's data and a separate new instance performs
            // Add.
            SysLog log = new SysLog();
            log.LastUploadNo = no;
            log.Type = type;
            // Only the date part is kept, so an upload at 14:30 is stored as midnight of that day.
            log.LogInDate = DateTime.Now.Date;
            log.UserId = CommonHelper.UserName;
            new SysLog().Add(log);
        }

        public static void AddUpdatePriceLog(string content, int type)
        {
            SysLog log = new SysLog();
            // Price logs carry an empty last-upload number; the content text holds the details.
            log.LastUploadNo = "";
            log.Type = type;
            log.Content = content;
            log.LogInDate = DateTime.Now.Date;
            log.UserId = CommonHelper.UserName;
            new SysLog().Add(log);
        }

        public static void AddUpdateVipLog(string content, int type, string no)
        {
            // Stores both the caller's content and a caller-supplied number.
            SysLog log = new SysLog();
            log.LastUploadNo = no;
            log.Type = type;
            log.Content = content;
            log.LogInDate = DateTime.Now.Date;
            log.UserId = CommonHelper.UserName;
            new SysLog().Add(log);
        }

        #endregion

        #region 新ue用

        /// <summary>
        /// Both stock-check calls use the "UpStockcheck" kind with an empty last number; this one
        /// hands the service's result back to the caller, and the detail version discards it.
        /// </summary>
        public static string UpdateInventoryDataMain(DataSet ds)
        {
            return Application.DataService.UploadDataInfo(CommonHelper.ShpNo, "", "UpStockcheck", ds);
        }

        public static void UpdateInventoryDataDetail(DataSet ds)
        {
            Application.DataService.UploadDataInfo(CommonHelper.ShpNo, "", "UpStockcheck", ds);
        }


        #endregion
    }
}
