/*
 * Handles pre-sale orders through the UP_PreSales_* stored procedures, the shared pager run over
 * the Sales table, and a SaleDetail instance for the detail lines. Procedures that take only a
 * document number share the NoParameters helper. Several of them (Exists, Existsno, todayno,
 * IsPayFinish, IsPay) hand back their answer as the RETURN value, which RunProcedure returns. Add
 * takes its ID from GetMaxId before inserting with the parameter set shared with Update. The list
 * and number methods return DataSets whose second table, "ds1", holds detail rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:PreSales (预售单存于 Sales，Flag=4；明细存于 SaleDetail)
	/// </summary>
	public class PreSales:IPreSales
	{
		public PreSales()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The ID is the procedure's RETURN value, and errorno's row count is discarded.
			return DbHelperSQL.RunProcedure("UP_PreSales_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 只有单号一个参数的过程
		/// </summary>
		private SqlParameter[] NoParameters(string no)
		{
			// A new array is built on every call, so no two commands ever share these parameter
			// objects.
			SqlParameter[] parameters = {
					new SqlParameter("@no", SqlDbType.NVarChar,50)};
			parameters[0].Value = no;
			return parameters;
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string no)
		{
			int errorno;
			// Only a RETURN value of exactly 1 counts as existing.
			return DbHelperSQL.RunProcedure("UP_PreSales_Exists", NoParameters(no), out errorno) == 1;
		}

		/// <summary>
		/// 该单号的预售单数
		/// </summary>
		public int Existsno(string no)
		{
			int errorno;
			// The count comes back as the RETURN value, not as a result set.
			return DbHelperSQL.RunProcedure("UP_PreSales_Existsno", NoParameters(no), out errorno);
		}

		/// <summary>
		/// 以 no(店号+日期)开头的预售单数
		/// </summary>
		public int todayno(string no)
		{
			int errorno;
			// The count comes back as the RETURN value; the caller supplies the prefix text.
			return DbHelperSQL.RunProcedure("UP_PreSales_todayno", NoParameters(no), out errorno);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.PreSales model)
		{
			// The ID is fetched before the insert and stored back into the caller's model.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_PreSales_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// Add 与 Update 共用
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.PreSales model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@No", SqlDbType.NVarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4),
					new SqlParameter("@SumAgio", SqlDbType.Decimal),
					new SqlParameter("@RcvMoney", SqlDbType.Money,8),
					new SqlParameter("@UserName", SqlDbType.NVarChar,50),
					new SqlParameter("@VipNo", SqlDbType.NVarChar,50),
					new SqlParameter("@Remark", SqlDbType.NVarChar,500),
					new SqlParameter("@Flag", SqlDbType.Int,4),
					new SqlParameter("@SumPrice", SqlDbType.Money,8),
					new SqlParameter("@CustomerName", SqlDbType.NVarChar,50),
					new SqlParameter("@Mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@Status", SqlDbType.NVarChar,20),
					new SqlParameter("@PrePayMoney", SqlDbType.Money,8)};
			// All fourteen values are bound by array index, so this order must match the
			// declarations above.
			parameters[0].Value = model.ID;
			parameters[1].Value = model.No;
			parameters[2].Value = model.Quantity;
			parameters[3].Value = model.SumAgio;
			parameters[4].Value = model.RcvMoney;
			parameters[5].Value = model.UserName;
			parameters[6].Value = model.VipNo;
			parameters[7].Value = model.Remark;
			parameters[8].Value = model.Flag;
			parameters[9].Value = model.SumPrice;
			parameters[10].Value = model.CustomerName;
			parameters[11].Value = model.Mobile;
			parameters[12].Value = model.Status;
			parameters[13].Value = model.PrePayMoney;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.PreSales model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_PreSales_Update", parameters, out errorno);
		}

		/// <summary>
		/// 删除一张预售单(连同明细)
		/// </summary>
		public void Delete(string ID)
		{
			int errorno;
			// The string goes in as @no, so the argument is a document number and not the integer
			// ID.
			DbHelperSQL.RunProcedure("UP_PreSales_Delete", NoParameters(ID), out errorno);
		}

		/// <summary>
		/// 删除某类型的一张单(连同明细)
		/// </summary>
		public void Delete(string saleno, int flag)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@no", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4)};
			parameters[0].Value = saleno;
			parameters[1].Value = flag;
			// This calls the same procedure as the one-argument overload, with @flag added, so the
			// procedure must default @flag when it is left out.
			DbHelperSQL.RunProcedure("UP_PreSales_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.PreSales GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			DataSet ds = DbHelperSQL.RunProcedure("UP_PreSales_GetModel", parameters, "ds");
			// Unlike the other entity classes, the model is created only after a row is found, and
			// an empty first table returns null.
			if (ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			DataRow row = ds.Tables[0].Rows[0];
			Melrorel.Pos.Data.Model.PreSales model = new Melrorel.Pos.Data.Model.PreSales();
			model.ID = ID;
			model.No = row["No"].ToString();
			// NULL columns read as "", so each guard leaves the model's default rather than
			// letting int.Parse or decimal.Parse throw.
			if (row["Quantity"].ToString() != "")
			{
				model.Quantity = int.Parse(row["Quantity"].ToString());
			}
			if (row["SumAgio"].ToString() != "")
			{
				model.SumAgio = decimal.Parse(row["SumAgio"].ToString());
			}
			if (row["RcvMoney"].ToString() != "")
			{
				model.RcvMoney = decimal.Parse(row["RcvMoney"].ToString());
			}
			model.UserName = row["UserName"].ToString();
			model.VipNo = row["VipNo"].ToString();
			model.Remark = row["Remark"].ToString();
			if (row["Flag"].ToString() != "")
			{
				model.Flag = int.Parse(row["Flag"].ToString());
			}
			if (row["SumPrice"].ToString() != "")
			{
				model.SumPrice = decimal.Parse(row["SumPrice"].ToString());
			}
			model.CustomerName = row["CustomerName"].ToString();
			model.Mobile = row["Mobile"].ToString();
			model.Status = row["Status"].ToString();
			if (row["PrePayMoney"].ToString() != "")
			{
				model.PrePayMoney = decimal.Parse(row["PrePayMoney"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表：表0 单据，表1 明细
		/// </summary>
		public DataSet GetList()
		{
			SqlParameter[] parameters = { };
			// The result has tables "ds" (documents) and "ds1" (details), named by DbHelperSQL's
			// Fill.
			return DbHelperSQL.RunProcedure("UP_PreSales_GetList", parameters, "ds");
		}

		/// <summary>
		/// 获得某类型单据列表：表0 单据，表1 明细
		/// </summary>
		public DataSet GetList(int flag)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@flag", SqlDbType.Int,4)};
			parameters[0].Value = flag;
			// The same procedure as the parameterless overload, filtered by @flag.
			return DbHelperSQL.RunProcedure("UP_PreSales_GetList", parameters, "ds");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar, 255),
					new SqlParameter("@fldName", SqlDbType.VarChar, 255),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Bit),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar,1000)};
			// Pages over the Sales table by ID in ascending order; any further narrowing must come
			// from strWhere.
			parameters[0].Value = "Sales";
			parameters[1].Value = "ID";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			parameters[4].Value = 0;
			parameters[5].Value = 0;
			parameters[6].Value = strWhere;
			return DbHelperSQL.RunProcedure("UP_GetRecordByPage",parameters,"ds");
		}

		/// <summary>
		/// 按类型、货号、颜色、尺码、单号、顾客、手机、日期查询：表0 单据，表1 明细(saleno)
		/// </summary>
		public DataSet GetList(int flag, string cargono, string color, string size, string saleno, string custname, string mobile, DateTime sdate, DateTime edate)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@cargono", SqlDbType.NVarChar,50),
					new SqlParameter("@color", SqlDbType.NVarChar,50),
					new SqlParameter("@size", SqlDbType.NVarChar,50),
					new SqlParameter("@saleno", SqlDbType.NVarChar,50),
					new SqlParameter("@custname", SqlDbType.NVarChar,50),
					new SqlParameter("@mobile", SqlDbType.NVarChar,50),
					new SqlParameter("@sdate", SqlDbType.DateTime),
					new SqlParameter("@edate", SqlDbType.DateTime)};
			// Nine filters go into one call; sdate and edate bound the date range, and the
			// procedure decides how empty strings are treated.
			parameters[0].Value = flag;
			parameters[1].Value = cargono;
			parameters[2].Value = color;
			parameters[3].Value = size;
			parameters[4].Value = saleno;
			parameters[5].Value = custname;
			parameters[6].Value = mobile;
			parameters[7].Value = sdate;
			parameters[8].Value = edate;
			return DbHelperSQL.RunProcedure("UP_PreSales_GetList", parameters, "ds");
		}

		/// <summary>
		/// 是否已付清：0 已付清(Status=POSTED)，1 未付清
		/// </summary>
		public int IsPayFinish(string no)
		{
			int errorno;
			// The paid-or-unpaid code comes straight from the procedure's RETURN value.
			return DbHelperSQL.RunProcedure("UP_PreSales_IsPayFinish", NoParameters(no), out errorno);
		}

		/// <summary>
		/// 本店该预售单是否已付清：1 已付清
		/// </summary>
		public int IsPay(string no, string shpno)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@no", SqlDbType.NVarChar,50),
					new SqlParameter("@shpno", SqlDbType.NVarChar,50)};
			parameters[0].Value = no;
			parameters[1].Value = shpno;
			// The shop number narrows the check to one shop, and the answer again comes back as
			// the RETURN value.
			return DbHelperSQL.RunProcedure("UP_PreSales_IsPay", parameters, out errorno);
		}

		/// <summary>
		/// 新预售单号：表0 单号(No)，表1 空明细表
		/// </summary>
		public DataSet GetSaleNo(string shpno)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@shpno", SqlDbType.NVarChar,50)};
			parameters[0].Value = shpno;
			// Callers read the new number from Tables[0]; table "ds1" comes back with columns but
			// no rows.
			return DbHelperSQL.RunProcedure("UP_PreSales_GetSaleNo", parameters, "ds");
		}

		/// <summary>
		/// 增加一条预售明细(写入 SaleDetail)
		/// </summary>
		public int AddPreSaleDetail(Melrorel.Pos.Data.Model.SaleDetail model)
		{
			// A new SaleDetail instance is created for each call, and its Add result is returned
			// unchanged.
			return new SaleDetail().Add(model);
		}

		#endregion  BasicMethod
	}
}
