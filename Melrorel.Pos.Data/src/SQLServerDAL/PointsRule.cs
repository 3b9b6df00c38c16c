/*
 * Maps points rules to the UP_PointsRule_* stored procedures and the shared paging procedure
 * through DbHelperSQL. Add takes its ID from GetMaxId, then sends the same six parameters as
 * Update, which GetParameters builds. GetModel rebuilds the decimal and date fields from their
 * text form, skipping any that are NULL. Every write goes through RunProcedure and ignores the
 * affected-row count.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:PointsRule
	/// </summary>
	public class PointsRule:IPointsRule
	{
		public PointsRule()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// Returns the procedure's RETURN value as the ID.
			return DbHelperSQL.RunProcedure("UP_PointsRule_GetMaxId", parameters, out errorno);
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
			// Only a RETURN value of exactly 1 counts as existing.
			return DbHelperSQL.RunProcedure("UP_PointsRule_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.PointsRule model)
		{
			// The ID is assigned before the insert by a separate call and stored back into the
			// caller's model.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_PointsRule_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.PointsRule model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@RuleName", SqlDbType.NVarChar,50),
					new SqlParameter("@Amount", SqlDbType.Money,8),
					new SqlParameter("@Points", SqlDbType.Money,8),
					new SqlParameter("@BeginDate", SqlDbType.DateTime),
					new SqlParameter("@EndDate", SqlDbType.DateTime)};
			// Values are bound by array index and must follow the order of the declarations.
			parameters[0].Value = model.ID;
			parameters[1].Value = model.RuleName;
			parameters[2].Value = model.Amount;
			parameters[3].Value = model.Points;
			parameters[4].Value = model.BeginDate;
			parameters[5].Value = model.EndDate;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.PointsRule model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_PointsRule_Update", parameters, out errorno);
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
			DbHelperSQL.RunProcedure("UP_PointsRule_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.PointsRule GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			Melrorel.Pos.Data.Model.PointsRule model = new Melrorel.Pos.Data.Model.PointsRule();
			DataSet ds = DbHelperSQL.RunProcedure("UP_PointsRule_GetModel", parameters, "ds");
			model.ID = ID;
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				model.RuleName = row["RuleName"].ToString();
				// NULL columns read as "", so each guard keeps the model's default instead of
				// parsing an empty string; for example, a Money value of 100 reads as "100.0000"
				// and parses to 100.0000m.
				if (row["Amount"].ToString() != "")
				{
					model.Amount = decimal.Parse(row["Amount"].ToString());
				}
				if (row["Points"].ToString() != "")
				{
					model.Points = decimal.Parse(row["Points"].ToString());
				}
				if (row["BeginDate"].ToString() != "")
				{
					// Dates go through ToString and Parse in the current culture, which
					// round-trips within one culture.
					model.BeginDate = DateTime.Parse(row["BeginDate"].ToString());
				}
				if (row["EndDate"].ToString() != "")
				{
					model.EndDate = DateTime.Parse(row["EndDate"].ToString());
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
			return DbHelperSQL.RunProcedure("UP_PointsRule_GetList", parameters, "ds");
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
			// The generic pager gets the table and key column as values, with ascending order and
			// no recount.
			parameters[0].Value = "PointsRule";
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
