/*
 * Handles pre-sale orders. GetSaleNo asks the data access layer for a new number and an empty
 * detail table for the grid. Add stores the header built from the form's values, and
 * AddPreSaleDetail writes each grid row as a SaleDetail line. Add and AddPreSaleDetail each take
 * the sale number as an argument, so a header and its lines are linked only when the same string
 * is passed to both. IsPayFinish and GetList forward to the same static dal, which every
 * construction replaces.
 */
using System;
using System.Data;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 实体类PreSales 。预售单，存于 Sales(Flag=4) 与 SaleDetail
	/// </summary>
	public class PreSales
	{
		public PreSales()
		{
			dal = new Melrorel.Pos.Data.SQLServerDAL.PreSales();
		}
		#region Model
		private static IPreSales dal;
		private int _id;
		private string _no;
		private int _quantity;
		private decimal _sumagio;
		private decimal _rcvmoney;
		private string _username;
		private string _vipno;
		private string _remark;
		private int _flag;
		private decimal _sumprice;
		private string _customername;
		private string _mobile;
		private string _status;
		private decimal _prepaymoney;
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
		public decimal RcvMoney
		{
			set{ _rcvmoney=value;}
			get{return _rcvmoney;}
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
		public decimal SumPrice
		{
			set{ _sumprice=value;}
			get{return _sumprice;}
		}
		public string CustomerName
		{
			set{ _customername=value;}
			get{return _customername;}
		}
		public string Mobile
		{
			set{ _mobile=value;}
			get{return _mobile;}
		}
		/// <summary>
		/// NEW 制单，POSTED 已付清
		/// </summary>
		public string Status
		{
			set{ _status=value;}
			get{return _status;}
		}
		public decimal PrePayMoney
		{
			set{ _prepaymoney=value;}
			get{return _prepaymoney;}
		}
		#endregion Model

		#region  BasicMethod
		/// <summary>
		/// 新预售单号；ds 表0 为单号，表1 为空的明细表(表格的数据源)
		/// </summary>
		public string GetSaleNo(string shpNo, ref DataSet ds)
		{
			// ds is replaced with the returned DataSet. Reading Rows[0] requires table 0 to have
			// at least one row; otherwise an IndexOutOfRangeException is thrown.
			ds = dal.GetSaleNo(shpNo);
			return ds.Tables[0].Rows[0]["No"].ToString();
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(string saleNo, int qty, decimal agio, decimal agioMoney, string user, string vipNo, string remark, int flag, decimal sumMoney, string custName, string mobile, string status, decimal prePay)
		{
			// A fresh instance carries the arguments: agio goes to SumAgio and agioMoney goes to
			// RcvMoney. The result is whatever dal.Add returns.
			PreSales model = new PreSales();
			model.No = saleNo;
			model.Quantity = qty;
			model.SumAgio = agio;
			model.RcvMoney = agioMoney;
			model.UserName = user;
			model.VipNo = vipNo;
			model.Remark = remark;
			model.Flag = flag;
			model.SumPrice = sumMoney;
			model.CustomerName = custName;
			model.Mobile = mobile;
			model.Status = status;
			model.PrePayMoney = prePay;
			return dal.Add(model);
		}
		/// <summary>
		/// 增加预售明细(表格列 CargoNo, Color, Size, Price, Agio, Quantity, Total, ReceTotal, unitPoint, totalPoint)
		/// </summary>
		public int AddPreSaleDetail(string saleNo, DataTable dt)
		{
			// One SaleDetail object is refilled for every row, so each assignment below must run
			// on every pass.
			SaleDetail model = new SaleDetail();
			foreach (DataRow row in dt.Rows)
			{
				// Deleted rows are skipped first because reading a deleted DataRow's fields throws
				// DeletedRowInaccessibleException. Lines removed in the grid are therefore not
				// written.
				if (row.RowState == DataRowState.Deleted) continue;
				model.SaleNo = saleNo;
				model.CargoNo = row["CargoNo"].ToString();
				model.Color = row["Color"].ToString();
				model.Size = row["Size"].ToString();
				model.Price = Validator.ConvertToDecimal(row["Price"]);
				model.Agio = Validator.ConvertToDecimal(row["Agio"]);
				model.Quantity = Validator.ConvertInteger(row["Quantity"]);
				model.Total = Validator.ConvertToDecimal(row["Total"]);
				model.ReceTotal = Validator.ConvertToDecimal(row["ReceTotal"]);
				model.unitPoint = Validator.ConvertToDecimal(row["unitPoint"]);
				model.totalPoint = Validator.ConvertToDecimal(row["totalPoint"]);
				dal.AddPreSaleDetail(model);
			}
			// Returns 1 no matter how many rows were written, including none.
			return 1;
		}
		/// <summary>
		/// 是否已付清：0 已付清
		/// </summary>
		public int IsPayFinish(string no)
		{
			return dal.IsPayFinish(no);
		}
		/// <summary>
		/// 按顾客姓名、手机查预售单：表0 单据，表1 明细(saleno)
		/// </summary>
		public DataSet GetList(string custName, string mobile)
		{
			// Only custName and mobile come from the caller. The fixed arguments are flag 4, empty
			// strings for the other four text parameters, and a date range from 1 Jan 1900 to 31
			// Dec 9999, the last day DateTime can represent.
			return dal.GetList(4, "", "", "", "", custName, mobile, new DateTime(1900, 1, 1), new DateTime(9999, 12, 31));
		}
		#endregion  BasicMethod
	}
}
