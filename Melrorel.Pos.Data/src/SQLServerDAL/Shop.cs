/*
 * Reads and writes shop records in SQL Server; each method builds its own SqlParameter array and
 * calls one stored procedure through DbHelperSQL. Add takes its ID from GetMaxId and then shares
 * GetParameters with Update, so both send the same eight parameters in the same order. GetModel
 * turns the first returned row into a model or returns null. The list methods return DataSets, one
 * of them paged through the shared UP_GetRecordByPage procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Shop
	/// </summary>
	public class Shop:IShop
	{
		public Shop()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The int from RunProcedure is returned as it is, and Add uses it directly as the new
			// ID.
			return DbHelperSQL.RunProcedure("UP_Shop_GetMaxId", parameters, out errorno);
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
			// True only for an integer result of exactly 1.
			return DbHelperSQL.RunProcedure("UP_Shop_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.Shop model)
		{
			// Must come before GetParameters because @ID is copied from model.ID; the caller's
			// object is changed and the same ID is returned.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Shop_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.Shop model)
		{
			// Declaration order defines the indices 0 to 7 used below, so a new column needs a
			// declaration and an assignment at the same position.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@NO", SqlDbType.NVarChar,50),
					new SqlParameter("@Name", SqlDbType.NVarChar,100),
					new SqlParameter("@Address", SqlDbType.NVarChar,200),
					new SqlParameter("@Tel", SqlDbType.NVarChar,50),
					new SqlParameter("@Currency", SqlDbType.NVarChar,20),
					new SqlParameter("@Remark", SqlDbType.NVarChar,50),
					new SqlParameter("@Discount", SqlDbType.Money,8)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.NO;
			parameters[2].Value = model.Name;
			parameters[3].Value = model.Address;
			parameters[4].Value = model.Tel;
			parameters[5].Value = model.Currency;
			parameters[6].Value = model.Remark;
			parameters[7].Value = model.Discount;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.Shop model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			// Sends the caller's model.ID as @ID, unlike Add, which replaces it first.
			DbHelperSQL.RunProcedure("UP_Shop_Update", parameters, out errorno);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ID)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			DbHelperSQL.RunProcedure("UP_Shop_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.Shop GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			// The model is created before the query but is only returned when a row exists;
			// otherwise the result is null.
			Melrorel.Pos.Data.Model.Shop model = new Melrorel.Pos.Data.Model.Shop();
			DataSet ds = DbHelperSQL.RunProcedure("UP_Shop_GetModel", parameters, "ds");
			model.ID = ID;
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				model.NO = row["NO"].ToString();
				model.Name = row["Name"].ToString();
				model.Address = row["Address"].ToString();
				model.Tel = row["Tel"].ToString();
				model.Currency = row["Currency"].ToString();
				model.Remark = row["Remark"].ToString();
				// A DBNull Discount becomes "" through ToString, so it is skipped and keeps the
				// model's default; other text that does not parse throws FormatException.
				if (row["Discount"].ToString() != "")
				{
					model.Discount = decimal.Parse(row["Discount"].ToString());
				}
				return model;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList()
		{
			SqlParameter[] parameters = { };
			return DbHelperSQL.RunProcedure("UP_Shop_GetList", parameters, "ds");
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize, int PageIndex, string strWhere)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@tblName", SqlDbType.VarChar, 255),
					new SqlParameter("@fldName", SqlDbType.VarChar, 255),
					new SqlParameter("@PageSize", SqlDbType.Int),
					new SqlParameter("@PageIndex", SqlDbType.Int),
					new SqlParameter("@IsReCount", SqlDbType.Bit),
					new SqlParameter("@OrderType", SqlDbType.Bit),
					new SqlParameter("@strWhere", SqlDbType.VarChar,1000)};
			// The table and key field are fixed to "Shop" and "ID", the two bit flags are sent as
			// 0, and strWhere is passed unchanged.
			parameters[0].Value = "Shop";
			parameters[1].Value = "ID";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			parameters[4].Value = 0;
			parameters[5].Value = 0;
			parameters[6].Value = strWhere;
			return DbHelperSQL.RunProcedure("UP_GetRecordByPage", parameters, "ds");
		}


		#endregion  BasicMethod
	}
}
