/*
 * Maps the message-permit model to the UP_MessagePermit_* stored procedures through DbHelperSQL.
 * Add takes the new Id from GetMaxId's return value, then sends the parameter set that
 * GetParameters also builds for Update. Exists and GetMaxId read the procedure's RETURN value,
 * while GetModel and GetList read result sets. GetModel returns null when no row matches.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:MessagePermit
	/// </summary>
	public class MessagePermit:IMessagePermit
	{
		public MessagePermit()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// Returns the procedure's RETURN value; errorno receives only the row count and is not
			// used.
			return DbHelperSQL.RunProcedure("UP_MessagePermit_GetMaxId", parameters, out errorno);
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
			// Only a RETURN value of exactly 1 counts as present; 0 or any other code gives false.
			return DbHelperSQL.RunProcedure("UP_MessagePermit_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.MessagePermit model)
		{
			// The Id comes from a separate procedure call before the insert and is stored back
			// into the caller's model.
			model.Id = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_MessagePermit_ADD", parameters, out errorno);
			return model.Id;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.MessagePermit model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@Sender", SqlDbType.NVarChar,50),
					new SqlParameter("@Receiver", SqlDbType.NVarChar,50),
					new SqlParameter("@shp_no", SqlDbType.NVarChar,50),
					new SqlParameter("@RcvName", SqlDbType.NVarChar,50),
					new SqlParameter("@Depart", SqlDbType.NVarChar,50)};
			// Values are matched to parameters by index, so they must follow the declaration order
			// above.
			parameters[0].Value = model.Id;
			parameters[1].Value = model.Sender;
			parameters[2].Value = model.Receiver;
			parameters[3].Value = model.shp_no;
			parameters[4].Value = model.RcvName;
			parameters[5].Value = model.Depart;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.MessagePermit model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_MessagePermit_Update", parameters, out errorno);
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
			DbHelperSQL.RunProcedure("UP_MessagePermit_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.MessagePermit GetModel(int Id)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;
			Melrorel.Pos.Data.Model.MessagePermit model = new Melrorel.Pos.Data.Model.MessagePermit();
			DataSet ds = DbHelperSQL.RunProcedure("UP_MessagePermit_GetModel", parameters, "ds");
			model.Id = Id;
			// The procedure must return at least one result set; an empty first table means no
			// such Id.
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				// NULL columns become "" through DBNull.ToString().
				model.Sender = row["Sender"].ToString();
				model.Receiver = row["Receiver"].ToString();
				model.shp_no = row["shp_no"].ToString();
				model.RcvName = row["RcvName"].ToString();
				model.Depart = row["Depart"].ToString();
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
			return DbHelperSQL.RunProcedure("UP_MessagePermit_GetList", parameters, "ds");
		}


		#endregion  BasicMethod
	}
}
