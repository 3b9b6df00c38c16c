/*
 * Maps the CouponDtl table, one voucher per row, and reads and writes it with SQL text that is
 * built by string formatting and run through DbHelperSQL. Text fields pass through SqlEscape
 * before they go inside quoted literals, while Guid and decimal values are formatted straight into
 * the statement. Unlike the other models here it holds no data access object. Its methods read
 * only the arguments they are given, never the instance's own fields.
 */
using System;
using Melrorel.Pos.Data.SQLServerDAL;
using System.Data;
using System.Text;

namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 优惠券明细(CouponDtl)数据实体类，一张代金券一行，列顺序:
	/// CouponDtlID, VipNo, BarCode, Price, Status, BillNo, CouponID
	/// </summary>
	public class CouponDtl
	{
		private Guid _couponDtlID = System.Guid.Empty;
		private string _vipNo = string.Empty;
		private string _barcode = string.Empty;
		private decimal _price;
		private string _status = string.Empty;
		private string _billNo = string.Empty;
		private Guid _couponID = System.Guid.Empty;
		/// <summary>
		/// 明细ID
		/// </summary>
		public Guid CouponDtlID
		{
			set{ _couponDtlID=value;}
			get{return _couponDtlID;}
		}
		/// <summary>
		/// 会员卡号
		/// </summary>
		public string VipNo
		{
			set{ _vipNo=value;}
			get{return _vipNo;}
		}
		/// <summary>
		/// 代金券条形码
		/// </summary>
		public string Barcode
		{
			set{ _barcode=value;}
			get{return _barcode;}
		}
		/// <summary>
		/// 面值
		/// </summary>
		public decimal Price
		{
			set{ _price=value;}
			get{return _price;}
		}
		/// <summary>
		/// 状态：未激活、已激活、已消费
		/// </summary>
		public string Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		/// <summary>
		/// 使用的销售单号
		/// </summary>
		public string BillNo
		{
			set{ _billNo=value;}
			get{return _billNo;}
		}
		/// <summary>
		/// 所属优惠券主体(CouponHd.CouponID)
		/// </summary>
		public Guid CouponID
		{
			set{ _couponID=value;}
			get{return _couponID;}
		}

		/// <summary>
		/// 通过过滤条件将数据返回为数据表
		/// </summary>
		public DataTable GetCouponDtl(string sFilter)
		{
			StringBuilder sbSql = new StringBuilder();
			sbSql.Append("select CouponDtlID,VipNo,BarCode,Price,[Status],BillNo,CouponID from CouponDtl");
			if (!string.IsNullOrEmpty(sFilter))
			{
				// sFilter is inserted as raw SQL after the where keyword, so callers must pass a
				// complete condition such as VipNo='A1'. A null or empty filter returns every row.
				sbSql.AppendFormat(" where {0}", sFilter);
			}
			return DbHelperSQL.GetDataTable(sbSql.ToString());
		}

		/// <summary>
		/// 明细是否存在
		/// </summary>
		public bool IsExist(Guid couponDtlID)
		{
			// Returns true when at least one row carries this ID. The Guid is written inside
			// quotes in its default hyphenated form.
			return DbHelperSQL.GetDataTable(string.Format("select CouponDtlID from CouponDtl where CouponDtlID='{0}'", couponDtlID)).Rows.Count > 0;
		}

		/// <summary>
		/// 插入优惠券明细
		/// </summary>
		public int Insert(CouponDtl obj)
		{
			StringBuilder sbSql = new StringBuilder();
			// The insert has no column list, so the values must follow the table's column order
			// given in the class summary. Price is written unquoted as a number.
			sbSql.AppendFormat("insert into CouponDtl values ('{0}','{1}','{2}',{3},'{4}','{5}','{6}')", obj.CouponDtlID, SqlEscape(obj.VipNo), SqlEscape(obj.Barcode), obj.Price, SqlEscape(obj.Status), SqlEscape(obj.BillNo), obj.CouponID);
			return DbHelperSQL.ExecuteSql(sbSql.ToString());
		}

		/// <summary>
		/// 更新优惠券明细(BillNo 为本店消费单号，不覆盖)
		/// </summary>
		public int Update(CouponDtl obj)
		{
			StringBuilder sbSql = new StringBuilder();
			// BillNo is left out of the set list so an existing bill number is kept. Rows are
			// matched only by CouponDtlID.
			sbSql.AppendFormat("update CouponDtl set VipNo='{1}',BarCode='{2}',Price={3},[Status]='{4}',CouponID='{5}' where CouponDtlID='{0}'", obj.CouponDtlID, SqlEscape(obj.VipNo), SqlEscape(obj.Barcode), obj.Price, SqlEscape(obj.Status), obj.CouponID);
			return DbHelperSQL.ExecuteSql(sbSql.ToString());
		}

		private static string SqlEscape(string value)
		{
			// Doubles each single quote so the value stays inside its literal; for example a'b
			// becomes a''b. A null value is returned as null.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
