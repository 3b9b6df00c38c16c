/*
 * Reads and writes sales documents in SQL Server by wrapping one stored procedure per method
 * through DbHelperSQL. The class keeps no state between calls. Checks and counts use the
 * RunProcedure overload that returns an int, and lists use the overload that fills a DataSet whose
 * table is named "ds". NoParameters builds the single @no parameter used by most lookups, and
 * GetParameters builds the twelve-parameter list shared by Add and Update. Add must take its ID
 * from GetMaxId before the parameters are built, and GetModel maps the first returned row back
 * onto a model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Sales
	/// </summary>
	public class Sales:ISales
	{
		public Sales()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The int from RunProcedure is returned as it is, and Add writes it straight into the
			// new record's ID.
			return DbHelperSQL.RunProcedure("UP_Sales_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 只有单号一个参数的过程
		/// </summary>
		private SqlParameter[] NoParameters(string no)
		{
			// A new array is built on every call because a SqlParameter can belong to only one
			// SqlParameterCollection at a time, so a shared instance would fail on its second use.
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
			// True only when the integer result is exactly 1; 0 gives false, and so does 2 or any
			// other value.
			return DbHelperSQL.RunProcedure("UP_Sales_Exists", NoParameters(no), out errorno) == 1;
		}

		/// <summary>
		/// 该单号的单据数
		/// </summary>
		public int Existsno(string no)
		{
			int errorno;
			// Unlike Exists, the integer comes back unchanged, so a caller can tell one document
			// from several with the same number.
			return DbHelperSQL.RunProcedure("UP_Sales_Existsno", NoParameters(no), out errorno);
		}

		/// <summary>
		/// 以 no(店号+日期)开头的单据数
		/// </summary>
		public int todayno(string no)
		{
			int errorno;
			// Sends the same single @no parameter as Exists; whatever prefix matching takes place
			// is done by the procedure.
			return DbHelperSQL.RunProcedure("UP_Sales_todayno", NoParameters(no), out errorno);
		}

		/// <summary>
		/// 新销售单号(本店)
		/// </summary>
		public string GetSaleNo()
		{
			SqlParameter[] parameters = { };
			DataSet ds = DbHelperSQL.RunProcedure("UP_Sales_GetSaleNo", parameters, "ds");
			// The number is read from column "No" of the first row of the first table; if the
			// procedure returns no row, Rows[0] throws instead of returning an empty string.
			return ds.Tables[0].Rows[0]["No"].ToString();
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.Sales model)
		{
			// The ID must be set before GetParameters runs, because GetParameters copies model.ID
			// into @ID; the caller's model is changed in place.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Sales_ADD", parameters, out errorno);
			// Returns the ID taken from GetMaxId, not anything reported by the insert procedure.
			return model.ID;
		}

		/// <summary>
		/// Add 与 Update 共用
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.Sales model)
		{
			// Each declaration's position must match the index used in the Value assignments below
			// (0 to 11), so adding a column means adding both at the same index. SaleDate is not
			// sent here, although GetModel reads it back.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@No", SqlDbType.NVarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4),
					new SqlParameter("@SumAgio", SqlDbType.Decimal),
					new SqlParameter("@TotalMoney", SqlDbType.Money,8),
					new SqlParameter("@RcvMoney", SqlDbType.Money,8),
					new SqlParameter("@Saller", SqlDbType.NVarChar,50),
					new SqlParameter("@UserName", SqlDbType.NVarChar,50),
					new SqlParameter("@VipNo", SqlDbType.NVarChar,50),
					new SqlParameter("@Remark", SqlDbType.NVarChar,500),
					new SqlParameter("@Flag", SqlDbType.Int,4),
					new SqlParameter("@IsCreditCard", SqlDbType.Char,1)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.No;
			parameters[2].Value = model.Quantity;
			parameters[3].Value = model.SumAgio;
			parameters[4].Value = model.TotalMoney;
			parameters[5].Value = model.RcvMoney;
			parameters[6].Value = model.Saller;
			parameters[7].Value = model.UserName;
			parameters[8].Value = model.VipNo;
			parameters[9].Value = model.Remark;
			parameters[10].Value = model.Flag;
			parameters[11].Value = model.IsCreditCard;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.Sales model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			// Sends the same twelve parameters as Add, but @ID keeps the caller's model.ID instead
			// of a value from GetMaxId.
			DbHelperSQL.RunProcedure("UP_Sales_Update", parameters, out errorno);
		}

		/// <summary>
		/// 删除一张单(连同明细)
		/// </summary>
		public void Delete(string ID)
		{
			int errorno;
			// The string goes through NoParameters, so it is sent as @no whatever the argument's
			// name suggests.
			DbHelperSQL.RunProcedure("UP_Sales_Delete", NoParameters(ID), out errorno);
		}

		/// <summary>
		/// 删除某类型的一张单(连同明细)
		/// </summary>
		public void Delete(string saleno, int flag)
		{
			int errorno;
			// Uses the same @no as the one-argument Delete plus @flag, and both overloads call
			// UP_Sales_Delete.
			SqlParameter[] parameters = {
					new SqlParameter("@no", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4)};
			parameters[0].Value = saleno;
			parameters[1].Value = flag;
			DbHelperSQL.RunProcedure("UP_Sales_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.Sales GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			DataSet ds = DbHelperSQL.RunProcedure("UP_Sales_GetModel", parameters, "ds");
			// An empty first table yields null, so callers must check the result before using it.
			if (ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			DataRow row = ds.Tables[0].Rows[0];
			Melrorel.Pos.Data.Model.Sales model = new Melrorel.Pos.Data.Model.Sales();
			// ID is copied from the argument, not from the row.
			model.ID = ID;
			model.No = row["No"].ToString();
			// A DBNull column turns into "" through ToString, so this check leaves SaleDate at the
			// model's default. Non-empty text that does not parse throws FormatException. The
			// numeric columns below follow the same pattern.
			if (row["SaleDate"].ToString() != "")
			{
				model.SaleDate = DateTime.Parse(row["SaleDate"].ToString());
			}
			if (row["Quantity"].ToString() != "")
			{
				model.Quantity = int.Parse(row["Quantity"].ToString());
			}
			if (row["SumAgio"].ToString() != "")
			{
				model.SumAgio = decimal.Parse(row["SumAgio"].ToString());
			}
			if (row["TotalMoney"].ToString() != "")
			{
				model.TotalMoney = decimal.Parse(row["TotalMoney"].ToString());
			}
			if (row["RCVMoney"].ToString() != "")
			{
				model.RcvMoney = decimal.Parse(row["RCVMoney"].ToString());
			}
			// String columns are copied without a check; a DBNull value becomes "".
			model.Saller = row["Saller"].ToString();
			model.UserName = row["UserName"].ToString();
			model.VipNo = row["VipNo"].ToString();
			model.Remark = row["Remark"].ToString();
			if (row["Flag"].ToString() != "")
			{
				model.Flag = int.Parse(row["Flag"].ToString());
			}
			model.IsCreditCard = row["IsCreditCard"].ToString();
			return model;
		}

		/// <summary>
		/// 获得数据列表：表0 单据，表1 明细
		/// </summary>
		public DataSet GetList()
		{
			SqlParameter[] parameters = { };
			// With no parameters, this is the same procedure the flag and the search overloads
			// call with arguments.
			return DbHelperSQL.RunProcedure("UP_Sales_GetList", parameters, "ds");
		}

		/// <summary>
		/// 获得单号列表
		/// </summary>
		public DataSet GetSalenoList()
		{
			SqlParameter[] parameters = { };
			return DbHelperSQL.RunProcedure("UP_Sales_GetSalenoList", parameters, "ds");
		}

		/// <summary>
		/// 获得某类型单据列表：表0 单据，表1 明细
		/// </summary>
		public DataSet GetList(int flag)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@flag", SqlDbType.Int,4)};
			parameters[0].Value = flag;
			// Sends only @flag to UP_Sales_GetList; the seven-argument overload sends @flag
			// together with six more parameters.
			return DbHelperSQL.RunProcedure("UP_Sales_GetList", parameters, "ds");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			// Uses the generic paging procedure with the table fixed to "Sales" and the key field
			// to "ID"; strWhere is passed to it unchanged.
			SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar, 255),
					new SqlParameter("@fldName", SqlDbType.VarChar, 255),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Bit),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar,1000)};
			parameters[0].Value = "Sales";
			parameters[1].Value = "ID";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			// Both bit flags are always sent as 0 from this overload.
			parameters[4].Value = 0;
			parameters[5].Value = 0;
			parameters[6].Value = strWhere;
			return DbHelperSQL.RunProcedure("UP_GetRecordByPage",parameters,"ds");
		}

		/// <summary>
		/// 获得上传数据列表：表0 单号在 no 之后的单据，表1 其明细
		/// </summary>
		public DataSet GetUploadList(int flag,string no)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@no", SqlDbType.NVarChar,50)};
			parameters[0].Value = flag;
			parameters[1].Value = no;
			// Sends @flag and @no in that order to UP_Sales_Upload.
			return DbHelperSQL.RunProcedure("UP_Sales_Upload", parameters, "ds");
		}

		/// <summary>
		/// 获得全部未上传销售单(Flag=0)
		/// </summary>
		public DataSet GetUploadList1()
		{
			SqlParameter[] parameters = { };
			// Calls the same procedure as GetUploadList but with no parameters at all.
			return DbHelperSQL.RunProcedure("UP_Sales_Upload", parameters, "ds");
		}

		/// <summary>
		/// 同 GetUploadList
		/// </summary>
		public DataSet GetUploadList2013(int flag,string no)
		{
			// Forwards both arguments unchanged, so the two methods always return the same result.
			return GetUploadList(flag, no);
		}

		/// <summary>
		/// 商品销售排行(CargoNo, Quantity, ReceTotal)
		/// </summary>
		public DataSet GetSalesListSort(DateTime sdate,DateTime edate)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@sdate", SqlDbType.DateTime),
					new SqlParameter("@edate", SqlDbType.DateTime)};
			parameters[0].Value = sdate;
			parameters[1].Value = edate;
			// The dates go in as DateTime values with no time part trimmed off, so any bound on
			// the time of day is left to the procedure.
			return DbHelperSQL.RunProcedure("UP_Sales_GetSalesListSort", parameters, "ds");
		}

		/// <summary>
		/// 按货号、颜色、尺码、日期查某类型单据
		/// </summary>
		public DataSet GetList(int flag, string cargono, string color, string size, DateTime sdate, DateTime edate)
		{
			// Passes null for saleno; with SqlClient a null Value makes the procedure's default
			// for @saleno apply instead of a SQL NULL.
			return GetList(flag, cargono, color, size, null, sdate, edate);
		}

		/// <summary>
		/// 按货号、颜色、尺码、单号、日期查某类型单据
		/// </summary>
		public DataSet GetList(int flag, string cargono, string color, string size, string saleno, DateTime sdate, DateTime edate)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@flag", SqlDbType.Int,4),
					new SqlParameter("@cargono", SqlDbType.NVarChar,50),
					new SqlParameter("@color", SqlDbType.NVarChar,50),
					new SqlParameter("@size", SqlDbType.NVarChar,50),
					new SqlParameter("@saleno", SqlDbType.NVarChar,50),
					new SqlParameter("@sdate", SqlDbType.DateTime),
					new SqlParameter("@edate", SqlDbType.DateTime)};
			parameters[0].Value = flag;
			parameters[1].Value = cargono;
			parameters[2].Value = color;
			parameters[3].Value = size;
			// Null cargono, color, size or saleno values from callers are sent the same way, so
			// each falls back to the procedure's default.
			parameters[4].Value = saleno;
			parameters[5].Value = sdate;
			parameters[6].Value = edate;
			return DbHelperSQL.RunProcedure("UP_Sales_GetList", parameters, "ds");
		}

		/// <summary>
		/// 是否已付款：1 已付款
		/// </summary>
		public int CheckSOIsPay(string no)
		{
			int errorno;
			// Returns the integer result unchanged; by the method's summary, 1 means paid.
			return DbHelperSQL.RunProcedure("UP_Sales_CheckSOIsPay", NoParameters(no), out errorno);
		}

		/// <summary>
		/// 以 no 开头的某类型单据数
		/// </summary>
		public int GetCount(string no,int flag)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@no", SqlDbType.NVarChar,50),
					new SqlParameter("@flag", SqlDbType.Int,4)};
			parameters[0].Value = no;
			parameters[1].Value = flag;
			// Same procedure result handling as Existsno, with @flag narrowing the count.
			return DbHelperSQL.RunProcedure("UP_Sales_GetCount", parameters, out errorno);
		}

		/// <summary>
		/// 同上，flag 为文字
		/// </summary>
		public int GetCount(string no, string flag)
		{
			// int.Parse throws on empty or non-numeric text; for example "2" becomes GetCount(no,
			// 2).
			return GetCount(no, int.Parse(flag));
		}

		/// <summary>
		/// 原销售单已退数量
		/// </summary>
		public int GetOldCount(string no)
		{
			int errorno;
			// Returns the integer result unchanged, so a caller can compare it with the quantity
			// of the original sale.
			return DbHelperSQL.RunProcedure("UP_Sales_GetOldCount", NoParameters(no), out errorno);
		}

		#endregion  BasicMethod
	}
}
