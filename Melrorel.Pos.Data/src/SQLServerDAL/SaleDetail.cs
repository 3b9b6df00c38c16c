/*
 * Reads and writes sale line items through stored procedures run by DbHelperSQL. Each row has an
 * integer ID and is grouped by SaleNo. Add and Update share GetParameters, so both procedures
 * receive the same fourteen parameters in the same order. Add takes the new ID from
 * UP_SaleDetail_GetMaxId before inserting, so that call must come first. Delete and the filtered
 * GetList work on a whole sale number rather than one ID, and GetModel maps a single returned row
 * back onto the model.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:SaleDetail
	/// </summary>
	public class SaleDetail:ISaleDetail
	{
		public SaleDetail()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The integer the procedure run returns is passed straight back, and Add uses it
			// unchanged as the new row's ID.
			return DbHelperSQL.RunProcedure("UP_SaleDetail_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			// Only a result of exactly 1 counts as existing, so 0 or any other value gives false.
			return DbHelperSQL.RunProcedure("UP_SaleDetail_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.SaleDetail model)
		{
			// The ID is written onto the caller's model before the parameters are built, so the
			// insert and the return value use the same number. The model keeps this ID afterwards.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_SaleDetail_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// Add 与 Update 共用。No 为空时过程取 SaleNo
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.SaleDetail model)
		{
			// The assignments below set values by index 0 to 13, so they rely on this array's
			// order. A new parameter needs its value set at the same position.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@No", SqlDbType.NVarChar,50),
					new SqlParameter("@SaleNo", SqlDbType.NVarChar,50),
					new SqlParameter("@CargoNo", SqlDbType.NVarChar,50),
					new SqlParameter("@Color", SqlDbType.NVarChar,50),
					new SqlParameter("@Size", SqlDbType.NVarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4),
					new SqlParameter("@Price", SqlDbType.Money,8),
					new SqlParameter("@Agio", SqlDbType.Decimal),
					new SqlParameter("@Total", SqlDbType.Money,8),
					new SqlParameter("@ReceTotal", SqlDbType.Money,8),
					new SqlParameter("@unitPoint", SqlDbType.Decimal),
					new SqlParameter("@totalPoint", SqlDbType.Decimal),
					new SqlParameter("@flag", SqlDbType.Int,4)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.No;
			parameters[2].Value = model.SaleNo;
			parameters[3].Value = model.CargoNo;
			parameters[4].Value = model.Color;
			parameters[5].Value = model.Size;
			parameters[6].Value = model.Quantity;
			parameters[7].Value = model.Price;
			parameters[8].Value = model.Agio;
			parameters[9].Value = model.Total;
			parameters[10].Value = model.ReceTotal;
			parameters[11].Value = model.unitPoint;
			parameters[12].Value = model.totalPoint;
			parameters[13].Value = model.flag;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.SaleDetail model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			// Unlike Add, the ID is not reassigned here, so the model must already carry the ID of
			// the row to change.
			DbHelperSQL.RunProcedure("UP_SaleDetail_Update", parameters, out errorno);
		}

		/// <summary>
		/// 删除一张单的明细
		/// </summary>
		public void Delete(string saleno)
		{
			int errorno;
			// This removes every line with the given sale number, not a single row by ID.
			SqlParameter[] parameters = {
					new SqlParameter("@SaleNo", SqlDbType.NVarChar,50)};
			parameters[0].Value = saleno;
			DbHelperSQL.RunProcedure("UP_SaleDetail_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.SaleDetail GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			DataSet ds = DbHelperSQL.RunProcedure("UP_SaleDetail_GetModel", parameters, "ds");
			// When no row matches, the result is null rather than an empty model.
			if (ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			DataRow row = ds.Tables[0].Rows[0];
			Melrorel.Pos.Data.Model.SaleDetail model = new Melrorel.Pos.Data.Model.SaleDetail();
			// ID comes from the argument, not from the returned row.
			model.ID = ID;
			// A NULL text column becomes an empty string through ToString.
			model.No = row["No"].ToString();
			model.SaleNo = row["SaleNo"].ToString();
			model.CargoNo = row["CargoNo"].ToString();
			model.Color = row["Color"].ToString();
			model.Size = row["Size"].ToString();
			// A NULL numeric column also turns into an empty string. That case is skipped, so the
			// model keeps its default value. A non-empty value that cannot be parsed throws.
			if (row["Quantity"].ToString() != "")
			{
				model.Quantity = int.Parse(row["Quantity"].ToString());
			}
			if (row["Price"].ToString() != "")
			{
				model.Price = decimal.Parse(row["Price"].ToString());
			}
			if (row["Agio"].ToString() != "")
			{
				model.Agio = decimal.Parse(row["Agio"].ToString());
			}
			if (row["Total"].ToString() != "")
			{
				model.Total = decimal.Parse(row["Total"].ToString());
			}
			if (row["ReceTotal"].ToString() != "")
			{
				model.ReceTotal = decimal.Parse(row["ReceTotal"].ToString());
			}
			if (row["unitPoint"].ToString() != "")
			{
				model.unitPoint = decimal.Parse(row["unitPoint"].ToString());
			}
			if (row["totalPoint"].ToString() != "")
			{
				model.totalPoint = decimal.Parse(row["totalPoint"].ToString());
			}
			if (row["flag"].ToString() != "")
			{
				model.flag = int.Parse(row["flag"].ToString());
			}
			return model;
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			SqlParameter[] parameters = { };
			return DbHelperSQL.RunProcedure("UP_SaleDetail_GetList", parameters, "ds");
		}

		/// <summary>
		/// 获得一张单的明细
		/// </summary>
		public DataSet GetList(string saleNo)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@SaleNo", SqlDbType.NVarChar,50)};
			parameters[0].Value = saleNo;
			// This calls the same procedure as the unfiltered GetList, here given @SaleNo so it
			// returns the lines of one sale.
			return DbHelperSQL.RunProcedure("UP_SaleDetail_GetList", parameters, "ds");
		}

		/// <summary>
		/// 根据销售单号查询尚未完成批发出库的台账明细列表(flag=0)
		/// </summary>
		public DataSet GetUntradeList(string saleNo)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@SaleNo", SqlDbType.NVarChar,50)};
			parameters[0].Value = saleNo;
			return DbHelperSQL.RunProcedure("UP_SaleDetail_GetUntradeList", parameters, "ds");
		}

		#endregion  BasicMethod
	}
}
