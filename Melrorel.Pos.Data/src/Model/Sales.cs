/*
 * Sales header model whose methods only forward to the SQL Server sales data access object. They
 * list documents by Flag, rank goods over a date range, and fetch the upload list keyed by a last
 * document number. None of the methods read the properties below. Every construction replaces the
 * static dal.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 实体类Sales 。销售单主表，Flag 见客户端 SaleType（0 销售、1 挂单、2 退公司、3 退店、4 预售）
	/// </summary>
	public class Sales
	{
		public Sales()
		{
			dal = new Melrorel.Pos.Data.SQLServerDAL.Sales();
		}
		#region Model
		private static ISales dal;
		private int _id;
		private string _no;
		private DateTime _saledate;
		private int _quantity;
		private decimal _sumagio;
		private decimal _totalmoney;
		private decimal _rcvmoney;
		private string _saller;
		private string _username;
		private string _vipno;
		private string _remark;
		private int _flag;
		private string _iscreditcard;
		public int ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string No
		{
			set{ _no=value;}
			get{return _no;}
		}
		public DateTime SaleDate
		{
			set{ _saledate=value;}
			get{return _saledate;}
		}
		public int Quantity
		{
			set{ _quantity=value;}
			get{return _quantity;}
		}
		public decimal SumAgio
		{
			set{ _sumagio=value;}
			get{return _sumagio;}
		}
		public decimal TotalMoney
		{
			set{ _totalmoney=value;}
			get{return _totalmoney;}
		}
		public decimal RcvMoney
		{
			set{ _rcvmoney=value;}
			get{return _rcvmoney;}
		}
		public string Saller
		{
			set{ _saller=value;}
			get{return _saller;}
		}
		public string UserName
		{
			set{ _username=value;}
			get{return _username;}
		}
		public string VipNo
		{
			set{ _vipno=value;}
			get{return _vipno;}
		}
		public string Remark
		{
			set{ _remark=value;}
			get{return _remark;}
		}
		public int Flag
		{
			set{ _flag=value;}
			get{return _flag;}
		}
		/// <summary>
		/// '1' 刷卡，'0' 现金
		/// </summary>
		public string IsCreditCard
		{
			set{ _iscreditcard=value;}
			get{return _iscreditcard;}
		}
		#endregion Model

		#region  BasicMethod
		/// <summary>
		/// 获得数据列表(按单据类型)
		/// </summary>
		public DataSet GetList(int flag)
		{
			// flag selects the document type using the codes in the class summary; for example, 4
			// returns pre-sales.
			return dal.GetList(flag);
		}
		/// <summary>
		/// 商品销售排行
		/// </summary>
		public DataSet GetSalesListSort(DateTime sdate, DateTime edate)
		{
			// Both dates are passed as given, so whether edate is inclusive depends on the data
			// access query.
			return dal.GetSalesListSort(sdate, edate);
		}
		/// <summary>
		/// 获得上传数据列表：表0 单据(No)，表1 明细(SaleNo)
		/// </summary>
		public DataSet GetUploadList(int flag, string lastNo)
		{
			// lastNo is passed through untouched, and the data access layer decides which
			// documents count as coming after it.
			return dal.GetUploadList(flag, lastNo);
		}
		#endregion  BasicMethod
	}
}
