/*
 * Provides SQL Server access for goods, mostly through stored procedures called via DbHelperSQL
 * with typed parameters. Add first fetches an ID from UP_Cargo_GetMaxId and writes it onto the
 * caller's model, then runs UP_Cargo_ADD with parameters built by GetParameters, which Update also
 * uses. GetModel and GetGoodsName read the first returned row and fall back to null or an empty
 * string when there is none. GetList(int, string) builds plain SQL text instead of calling a
 * procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Cargo
	/// </summary>
	public class Cargo:ICargo
	{
		public Cargo()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// Returns the int that DbHelperSQL.RunProcedure gives for this procedure. errorno is
			// discarded here and in every other method.
			return DbHelperSQL.RunProcedure("UP_Cargo_GetMaxId", parameters, out errorno);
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
			// Only a result of exactly 1 counts as existing.
			return DbHelperSQL.RunProcedure("UP_Cargo_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.Cargo model)
		{
			// The ID is assigned before the insert and also returned, so the caller's object and
			// the return value carry the same number.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Cargo_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.Cargo model)
		{
			// Add and Update share this list, so both send all eight values, including Color, Size
			// and Quantity. The procedures decide which of them they use.
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@No", SqlDbType.NVarChar,50),
					new SqlParameter("@Name", SqlDbType.NVarChar,100),
					new SqlParameter("@Color", SqlDbType.NVarChar,50),
					new SqlParameter("@Size", SqlDbType.NVarChar,50),
					new SqlParameter("@Price", SqlDbType.Money,8),
					new SqlParameter("@Category", SqlDbType.NVarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4)};
			parameters[0].Value = model.ID;
			parameters[1].Value = model.No;
			parameters[2].Value = model.Name;
			parameters[3].Value = model.Color;
			parameters[4].Value = model.Size;
			parameters[5].Value = model.Price;
			parameters[6].Value = model.Category;
			parameters[7].Value = model.Quantity;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.Cargo model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Cargo_Update", parameters, out errorno);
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
			DbHelperSQL.RunProcedure("UP_Cargo_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.Cargo GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			Melrorel.Pos.Data.Model.Cargo model = new Melrorel.Pos.Data.Model.Cargo();
			DataSet ds = DbHelperSQL.RunProcedure("UP_Cargo_GetModel", parameters, "ds");
			// ID is set before the lookup, but the object is discarded when no row comes back.
			model.ID = ID;
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				model.No = row["No"].ToString();
				model.Name = row["Name"].ToString();
				// Checking for an empty string covers a DBNull price, whose ToString is empty, and
				// leaves Price at 0.
				if (row["Price"].ToString() != "")
				{
					model.Price = decimal.Parse(row["Price"].ToString());
				}
				// Color, Size and Quantity are not read back, so they keep their default values.
				model.Category = row["Category"].ToString();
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
			return DbHelperSQL.RunProcedure("UP_Cargo_GetList", parameters, "ds");
		}

		/// <summary>
		/// 得到货品名称，没有时为空
		/// </summary>
		public string GetGoodsName(string no)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@No", SqlDbType.NVarChar,50)};
			parameters[0].Value = no;
			DataSet ds = DbHelperSQL.RunProcedure("UP_Cargo_GetGoodsName", parameters, "ds");
			if (ds.Tables[0].Rows.Count > 0)
			{
				// If several rows match, only the first row's Name is used.
				return ds.Tables[0].Rows[0]["Name"].ToString();
			}
			return "";
		}

		/// <summary>
		/// 按条件获得数据列表(type 未用)
		/// </summary>
		public DataSet GetList(int type, string strWhere)
		{
			// type is ignored. strWhere is appended as raw SQL text, and a null or blank value
			// returns every row.
			string sql = "select * from Cargo";
			if (strWhere != null && strWhere.Trim() != "")
			{
				sql += " where " + strWhere;
			}
			return DbHelperSQL.Query(sql);
		}

		#endregion  BasicMethod
	}
}
