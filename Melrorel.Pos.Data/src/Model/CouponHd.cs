/*
 * Holds one coupon header and builds SQL text against the CouponHd, CouponDtl, CouponStatusLog,
 * vipInfo and Shop tables, running it through DbHelperSQL. Quoted values pass through SqlEscape
 * and dates through SqlDate before they are spliced into statements. Filter arguments (sFilter,
 * _hdFilter) are appended as raw WHERE text, so callers must pass ready SQL conditions written
 * against the columns each query exposes. Each status change collects the detail-status update and
 * one CouponStatusLog insert per bar code into one list. The optional header memo update goes into
 * the same list, which is handed to ExecuteSqlTran in a single call.
 */
using System;
using Melrorel.Pos.Data.SQLServerDAL;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Chill.Framework.Common;
using System.Net;
using System.Data.SqlClient;

namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 优惠券主体(CouponHd)数据实体类，注意此类中的属性只反映本地中的优惠券主体结构
	/// 返回数据集里列的信息将在调用的页面中进行根据各自所需进行添加
	/// </summary>
	public class CouponHd
	{		

		private Guid _couponID = System.Guid.Empty;
		private string _vipNo=string.Empty;
		private string _pinNo=string.Empty;
		private decimal _amount;
		/// <summary>
		/// Both dates are nullable: a null reaches the database as SQL null through SqlDate rather
		/// than as a quoted string.
		/// </summary>
		private DateTime? _deliveryDate=null;
		private DateTime? _expiryDate=null;
		private string _memo=string.Empty;
		/// <summary>
		/// 由系统自动生成的一个，唯一性的ID，32位大写guid字符串
		/// </summary>
		public Guid CouponID
		{
			set{ _couponID=value;}
			get{return _couponID;}
		}
		/// <summary>
		/// 给优惠业务发放对象，与会员资料表中的CardNo匹配
		/// </summary>
		public string VipNo
		{
			set{ _vipNo=value;}
			get{return _vipNo;}
		}
		/// <summary>
		/// 获取的pin码，用来和优惠码条形码中的pin码进行核对
		/// </summary>
		public string PinNo
		{
			set{ _pinNo=value;}
			get{return _pinNo;}
		}
		/// <summary>
		/// 优惠券价值，也就是优惠券的编制金额
		/// </summary>
		public decimal Amount
		{
			set{ _amount=value;}
			get{return _amount;}
		}
		/// <summary>
		/// 发放日期
		/// </summary>
		public DateTime? DeliveryDate
		{
			set{ _deliveryDate=value;}
			get{return _deliveryDate;}
		}
		/// <summary>
		/// 失效日期
		/// </summary>
		public DateTime? ExpiryDate
		{
			set{ _expiryDate=value;}
			get{return _expiryDate;}
		}
        /// <summary>
        /// 备注
        /// </summary>
        public string Memo
		{
			set{ _memo=value;}
			get{return _memo;}
		}
		
     
        /// <summary>
        /// 通过过滤条件将用于上传的数据返回为数据集
        /// </summary>
        /// <param name="vipnoSelf">匹配优惠券的卡号</param>
        public DataSet GetCouponHdToUpload(string vipnoSelf)
        {
            StringBuilder sbSql = new StringBuilder();
            // The memo column is built as the first Shop NO, a slash, then the header Amount
            // converted to text. Two sets of rows are returned. One holds coupons whose header
            // VipNo starts with vipnoSelf and whose detail status is anything but '未激活'. The other
            // holds coupons of other card numbers whose detail status is '已消费' and whose BarCode
            // contains no '@'. Header and detail are joined on VipNo, not on CouponID.
            sbSql.AppendFormat("select ((select top 1([NO]) from dbo.Shop)+'/'+convert(varchar(20),hd.Amount)) as memo,dtl.VipNo,dtl.BarCode,dtl.[status],dtl.BillNo from CouponHd hd join CouponDtl dtl on hd.VipNo=dtl.VipNo where (hd.VipNo like'{0}%' and dtl.[status] <>'未激活') or (hd.VipNo not like '{0}%' and dtl.[status] =N'已消费' and [BarCode] not like '%@%')", SqlEscape(vipnoSelf));
            return DbHelperSQL.Query(sbSql.ToString());
        }
        /// <summary>
        /// 通过过滤条件将数据返回为数据表
        /// </summary>
        public DataTable GetCouponHd(string sFilter)
        {
            StringBuilder sbSql = new StringBuilder();
            // The inner query left-joins vipInfo on CardNo using the Chinese_PRC_CI_AI_WS
            // collation, so case and accent differences do not block a match, and DISTINCT removes
            // duplicate rows. Memo is always returned as an empty string whatever is stored.
            // sFilter is applied to the derived table "coupon", so it may refer to any CouponHd
            // column or to Phone.
            sbSql.Append("select CouponID,VipNo,PinNo,Amount,DeliveryDate,ExpiryDate,Memo='',Phone  from (select distinct hd.*,vip.Phone from CouponHd hd left outer join vipInfo vip on hd.VipNo=vip.CardNo collate Chinese_PRC_CI_AI_WS) as coupon");
            if (!string.IsNullOrEmpty(sFilter))
            {
                sbSql.AppendFormat(" where {0}", sFilter);
            }
            DataTable dtTemp = DbHelperSQL.GetDataTable(sbSql.ToString());
            foreach (DataRow dr in dtTemp.Rows)
            {
                // Phone is decrypted in place, so callers get the plain number in the same column.
                // For a coupon with no matching vipInfo row the value is DBNull, whose ToString
                // gives an empty string, and that empty string is what reaches Decrypt.
                dr["Phone"] = Security.Decrypt(dr["Phone"].ToString());
            }
            return dtTemp;
        }
        /// <summary>
        /// 修改优惠券的状态
        /// </summary>
        /// <param name="_status">状态</param>
        /// <param name="_memo">备注,默认传递""</param>
        /// <param name="barCodeList">子表barCode列表</param>
        public bool  SetUpStatus(string _couponID, string _status, string _memo, List<string> barCodeList, string _userID)
        {
            // A null or empty memo only updates the detail status and writes log rows. Any other
            // memo also overwrites CouponHd.Memo for the coupon.
            if (string.IsNullOrEmpty(_memo))
            {
                ArrayList alSql = new ArrayList();
                alSql.Add(string.Format("update CouponDtl set status='{0}' where CouponID='{1}'", SqlEscape(_status), SqlEscape(_couponID)));
                foreach (string barCode in barCodeList)
                {
                    // No column list is given, so the values must follow the table's column order:
                    // a new id, the bar code, the status, the local time to the second, the user
                    // and this machine's host name. One log row is written per entry in
                    // barCodeList, whichever detail rows the update touches.
                    alSql.Add(string.Format("insert into CouponStatusLog values ('{0}','{1}','{2}','{3}','{4}','{5}')",
                    System.Guid.NewGuid(), SqlEscape(barCode), SqlEscape(_status), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlEscape(_userID), Dns.GetHostName()));
                }
                return DbHelperSQL.ExecuteSqlTran(alSql);
            }
            else
            {
                ArrayList alSql = new ArrayList();
                alSql.Add("update CouponHd set Memo ='" + SqlEscape(_memo) + "' where CouponID = '" + SqlEscape(_couponID) + "'");
                alSql.Add("update CouponDtl set status='" + SqlEscape(_status) + "' where CouponID = '" + SqlEscape(_couponID) + "'");
                foreach (string barCode in barCodeList)
                {
                    alSql.Add(string.Format("insert into CouponStatusLog values ('{0}','{1}','{2}','{3}','{4}','{5}')",
                    System.Guid.NewGuid(), SqlEscape(barCode), SqlEscape(_status), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlEscape(_userID), Dns.GetHostName()));
                }
                return DbHelperSQL.ExecuteSqlTran(alSql);
            }
        }
        /// <summary>
        /// This overload selects coupons by a header condition instead of an id and logs every
        /// detail row it finds. It returns false without writing anything when the filter is null
        /// or empty, or when the filter matches no detail rows.
        /// </summary>
        public bool SetUpStatus(string _hdFilter,string _status, string _userID)
        {
            if (string.IsNullOrEmpty(_hdFilter))
            {
                return false;
            }
            // _hdFilter is raw SQL evaluated against CouponHd inside the subquery, and is reused
            // unchanged by the update below.
            string sql = "select * from CouponDtl where CouponID in (select CouponID from CouponHd where " + _hdFilter + ")";
            DataTable dt = DbHelperSQL.GetDataTable(sql);

            if (dt.Rows.Count > 0)
            {
                ArrayList alSql = new ArrayList();
                foreach (DataRow dr in dt.Rows)
                {
                    alSql.Add(string.Format("insert into CouponStatusLog values ('{0}','{1}','{2}','{3}','{4}','{5}')",
                        System.Guid.NewGuid(), SqlEscape(dr["BarCode"].ToString()), SqlEscape(_status), System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), SqlEscape(_userID), Dns.GetHostName())); 
                }
                // The update is appended after the log inserts and selects detail rows through the
                // same subquery used to read them, so the logged bar codes and the updated rows
                // come from one condition.
                alSql.Add(string.Format("update CouponDtl set status='"+SqlEscape(_status)+"' where CouponID in (select CouponID from CouponHd where {0})", _hdFilter));
                return DbHelperSQL.ExecuteSqlTran(alSql);
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// 插入CouponID主体
        /// </summary>
        public int Insert(CouponHd obj)
        {
            StringBuilder sbSql = new StringBuilder();
            // Values are positional and follow the table's column order. Amount is written
            // unquoted as a number, the dates come from SqlDate (quoted or the null keyword), and
            // the other fields are quoted. The return value is DbHelperSQL.ExecuteSql's result.
            sbSql.AppendFormat("insert into CouponHd values ('{0}','{1}','{2}',{3},{4},{5},'{6}')", obj.CouponID, SqlEscape(obj.VipNo), SqlEscape(obj.PinNo), obj.Amount, SqlDate(obj.DeliveryDate), SqlDate(obj.ExpiryDate), SqlEscape(obj.Memo));
            return DbHelperSQL.ExecuteSql(sbSql.ToString());
        }


        /// <summary>
        /// 更新优惠券主体
        /// </summary>
        public int Update(CouponHd obj)
        {
            StringBuilder sbSql = new StringBuilder();
            // A row is updated only when VipNo, PinNo and CouponID all match, so changing any of
            // these on the object makes the update hit nothing. Only the two dates and Memo are
            // written; Amount is left as stored.
            sbSql.AppendFormat("update CouponHd set DeliveryDate={0},ExpiryDate={1},Memo='{4}' where VipNo ='{2}' and PinNo='{3}' and CouponID='{5}'", SqlDate(obj.DeliveryDate), SqlDate(obj.ExpiryDate), SqlEscape(obj.VipNo), SqlEscape(obj.PinNo), SqlEscape(obj.Memo), obj.CouponID);
            return DbHelperSQL.ExecuteSql(sbSql.ToString());
        }

		/// <summary>
        /// 检查查询条件匹配的CouponHd表中主体记录是否存在,存在返回true,不存在返回false
		/// </summary>
		public bool IsExistByFilter(string sFilter)
		{
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from CouponHd");
            if (!string.IsNullOrEmpty(sFilter))
            {
                sbSql.AppendFormat(" where {0}",sFilter);
            }
            // Any matching row gives true. An empty filter therefore asks whether CouponHd holds
            // any row at all.
            if (DbHelperSQL.GetDataTable(sbSql.ToString()).Rows.Count > 0)
            {
                return true;
            }
            return false;
		}

        private static string SqlEscape(string value)
        {
            // Doubles each single quote so the value stays inside its SQL string literal, e.g. A'B
            // becomes A''B. A null input returns null, which string.Format and concatenation
            // render as an empty string.
            return value == null ? null : value.Replace("'", "''");
        }

        // An empty date is written as null.
        private static string SqlDate(DateTime? value)
        {
            // Date drops the time of day, so every stored value ends in 00:00:00. A value is
            // wrapped in quotes, while an empty value yields the unquoted keyword.
            return value.HasValue ? "'" + value.Value.Date.ToString("yyyy-MM-dd HH:mm:ss") + "'" : "null";
        }
	}
}
