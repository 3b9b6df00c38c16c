/*
 * Describes one discount row and reads or reloads the Discount table. AddDiscount replaces the
 * table's whole content: a TRUNCATE comes first in the list, followed by one statement per input
 * row, all handed to ExecuteSqlTran in one call. Rows repeating the same begin date, end date,
 * item and flag collapse into one row that keeps the last discount seen. The instance's own fields
 * serve as scratch space while rows are read, so after the call they hold the last row's values.
 */
using System;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
using Chill.Framework.Common;

namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// Discounter:实体类(属性说明自动提取数据库字段的描述信息)
	/// </summary>
	[Serializable]
	public class Discounter
	{
		public Discounter()
		{}
		#region Model
		private Guid _did= Guid.Empty;
		private DateTime _beginDate= DateTime.MinValue;
		private DateTime _endDate= DateTime.MinValue;
		private string _item=string.Empty;
		/// <summary>
		/// A default of 1 means full price: the price is multiplied by it, so 200 × 0.85 gives 170.
		/// </summary>
		private decimal _discount=1;
		private string _flag;
		/// <summary>
		/// 数据id，随机生成的不重复字符串(36个字符)
		/// </summary>
		public Guid Did
		{
			set{ _did=value;}
			get{return _did;}
		}
		/// <summary>
		/// 活动开始日期
		/// </summary>
		public DateTime BeginDate
		{
			set{ _beginDate=value;}
			get{return _beginDate;}
		}
		/// <summary>
		/// 活动结束日期
		/// </summary>
		public DateTime EndDate
		{
			set{ _endDate=value;}
			get{return _endDate;}
		}
		/// <summary>
		/// 品种代码
		/// </summary>
		public string Item
		{
			set{ _item=value;}
			get{return _item;}
		}
		/// <summary>
		/// 折扣,值和折扣相乘就能得出打折后的价格(最多4位小数)
		/// </summary>
		public decimal Discount
		{
			set{ _discount=value;}
			get{return _discount;}
		}
		/// <summary>
		/// 标志,=0:为服装;=1:为鞋类
		/// </summary>
		public string Flag
		{
			set{ _flag=value;}
			get{return _flag;}
		}
		#endregion Model

        /// <summary>
        /// 查询并返回折扣表的数据
        /// </summary>
        public DataTable GetDiscount(string sFilter)
        {
            StringBuilder sbSql = new StringBuilder();
            sbSql.Append("select * from Discount");
            if (!string.IsNullOrEmpty(sFilter))
            {
                // The ordering by BeginDate is only added together with a filter, so an unfiltered
                // read has no set order.
                sbSql.AppendFormat(" where {0}  order by [BeginDate] desc", sFilter);
            }
            return DbHelperSQL.GetDataTable(sbSql.ToString());
        }
        /// <summary>
        /// 添加折扣
        /// </summary>
        public bool AddDiscount(DataTable dt)
        {
            StringBuilder deleteSql = new StringBuilder();
            deleteSql.Append("TRUNCATE TABLE Discount");//清空折扣表(与导入同在一个事务中)

            ArrayList al = new ArrayList();
            al.Add(deleteSql.ToString());
            ArrayList added = new ArrayList();
            foreach (DataRow dr in dt.Rows)
            {
                _beginDate = Validator.ConvertDateTime(dr["begindate"].ToString());
                _endDate = Validator.ConvertDateTime(dr["enddate"].ToString());
                _item = dr["item"].ToString().Trim();
                _discount = Convert.ToDecimal(dr["discount"]);
                _flag = Convert.ToString(dr["flag"]);
                //如果本次导入里已有相同的折扣开始时间，折扣结束时间，折扣品种和标志，就把折扣率更新
                string condition = string.Format("BeginDate='{0}' and EndDate='{1}' and Item='{2}' and Flag='{3}'", _beginDate.ToString("yyyy-MM-dd HH:mm:ss"), _endDate.ToString("yyyy-MM-dd HH:mm:ss"), SqlEscape(dr["item"].ToString().Trim()), SqlEscape(dr["flag"].ToString().Trim()) );
                if (added.Contains(condition))
                {
                    al.Add("update Discount set Discount=" + _discount + " where " + condition);
                }
                else
                {
                    added.Add(condition);
                    _did = System.Guid.NewGuid();
                    // Columns are positional: a new id, begin date, end date, item, the unquoted
                    // discount and the flag.
                    al.Add("Insert into Discount values ('" + _did + "','" + _beginDate.ToString("yyyy-MM-dd HH:mm:ss") + "','"+_endDate.ToString("yyyy-MM-dd HH:mm:ss") + "','" + SqlEscape(_item) + "'," + _discount + ",'" + SqlEscape(_flag) + "')");
                }
            }
            // The result of ExecuteSqlTran is returned as is; callers use it to know whether the
            // import was written.
            return DbHelperSQL.ExecuteSqlTran(al);
        }

        private static string SqlEscape(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
	}
}
