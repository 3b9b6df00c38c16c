/*
 * Maps the PosType model, through the IType interface, to the UP_PosType_* stored procedures. Add
 * takes its Id from GetMaxId, then sends the three parameters that Update also uses. GetMaxNoList
 * returns whatever result set its procedure produces, while GetModel returns null when the Id is
 * not found.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:PosType
	/// </summary>
	public class PosType:IType
	{
		public PosType()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The Id is the procedure's RETURN value; the row count is ignored.
			return DbHelperSQL.RunProcedure("UP_PosType_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;
			// Only a RETURN of 1 is treated as present.
			return DbHelperSQL.RunProcedure("UP_PosType_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.PosType model)
		{
			// The Id is fetched on its own connection before the insert and written back into the
			// caller's model.
			model.Id = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_PosType_ADD", parameters, out errorno);
			return model.Id;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.PosType model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@Name", SqlDbType.NVarChar,50),
					new SqlParameter("@Type", SqlDbType.NVarChar,50)};
			// Positional assignment must follow the parameter declarations above.
			parameters[0].Value = model.Id;
			parameters[1].Value = model.Name;
			parameters[2].Value = model.Type;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.PosType model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_PosType_Update", parameters, out errorno);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
			int errorno;
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;
			DbHelperSQL.RunProcedure("UP_PosType_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.PosType GetModel(int Id)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;
			Melrorel.Pos.Data.Model.PosType model = new Melrorel.Pos.Data.Model.PosType();
			DataSet ds = DbHelperSQL.RunProcedure("UP_PosType_GetModel", parameters, "ds");
			model.Id = Id;
			// An empty first table means no such Id, and null is returned.
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				// NULL columns become "" through DBNull.ToString().
				model.Name = row["Name"].ToString();
				model.Type = row["Type"].ToString();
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
			return DbHelperSQL.RunProcedure("UP_PosType_GetList", parameters, "ds");
		}

		/// <summary>
		/// 每种类型的最大ID
		/// </summary>
		public DataSet GetMaxNoList()
		{
			SqlParameter[] parameters = { };
			return DbHelperSQL.RunProcedure("UP_PosType_GetMaxNoList", parameters, "ds");
		}

		#endregion  BasicMethod
	}
}
