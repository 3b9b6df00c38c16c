/*
 * Reads and writes time-card entries in SQL Server through one stored procedure per method called
 * via DbHelperSQL. Add fills Id from GetMaxId before GetParameters copies the model into six
 * parameters, and Update reuses that builder. GetModel maps the first returned row onto a model
 * and skips empty date and type columns. The two GetList overloads and GetUploadList return
 * DataSets.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:timecard
	/// </summary>
	public class timecard:Itimecard
	{
		public timecard()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			return DbHelperSQL.RunProcedure("UP_timecard_GetMaxId", parameters, out errorno);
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
			// True only when the integer result is exactly 1.
			return DbHelperSQL.RunProcedure("UP_timecard_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.timecard model)
		{
			// Id is set first because GetParameters reads it; the caller's model is changed and
			// the same value is returned.
			model.Id = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_timecard_ADD", parameters, out errorno);
			return model.Id;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.timecard model)
		{
			// Positions 0 to 5 here must match the assignments below.
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@stime", SqlDbType.DateTime),
					new SqlParameter("@name", SqlDbType.NVarChar,50),
					new SqlParameter("@topic", SqlDbType.NVarChar,100),
					new SqlParameter("@des", SqlDbType.NVarChar,500),
					new SqlParameter("@Type", SqlDbType.Int,4)};
			parameters[0].Value = model.Id;
			parameters[1].Value = model.stime;
			parameters[2].Value = model.name;
			parameters[3].Value = model.topic;
			parameters[4].Value = model.des;
			parameters[5].Value = model.Type;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.timecard model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			// Sends the caller's model.Id, so the record to change is chosen by the model passed
			// in.
			DbHelperSQL.RunProcedure("UP_timecard_Update", parameters, out errorno);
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
			DbHelperSQL.RunProcedure("UP_timecard_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.timecard GetModel(int Id)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4)};
			parameters[0].Value = Id;
			Melrorel.Pos.Data.Model.timecard model = new Melrorel.Pos.Data.Model.timecard();
			DataSet ds = DbHelperSQL.RunProcedure("UP_timecard_GetModel", parameters, "ds");
			// Id comes from the argument; the model is discarded and null returned when no row
			// exists.
			model.Id = Id;
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				// A DBNull stime becomes "" and is skipped, keeping the model's default; text that
				// does not parse throws FormatException.
				if (row["stime"].ToString() != "")
				{
					model.stime = DateTime.Parse(row["stime"].ToString());
				}
				model.name = row["name"].ToString();
				model.topic = row["topic"].ToString();
				model.des = row["des"].ToString();
				if (row["Type"].ToString() != "")
				{
					model.Type = int.Parse(row["Type"].ToString());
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
			return DbHelperSQL.RunProcedure("UP_timecard_GetList", parameters, "ds");
		}

		/// <summary>
		/// 按类型和用户获得数据列表
		/// </summary>
		public DataSet GetList(int type, string userId)
		{
			// @UserId is at index 0 and @Type at index 1, the reverse of the argument order, and
			// type goes into a VarChar(255) parameter even though it is an int.
			SqlParameter[] parameters = {
					new SqlParameter("@UserId", SqlDbType.VarChar,255),
					new SqlParameter("@Type", SqlDbType.VarChar,255)};
			parameters[0].Value = userId;
			parameters[1].Value = type;
			return DbHelperSQL.RunProcedure("UP_timecard_GetList", parameters, "ds");
		}

		/// <summary>
		/// 获得上传数据列表
		/// </summary>
		public DataSet GetUploadList(string no)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@no", SqlDbType.NVarChar,50)};
			parameters[0].Value = no;
			// Sends only @no, so which entries count as newer is decided inside
			// UP_timecard_Upload.
			return DbHelperSQL.RunProcedure("UP_timecard_Upload", parameters, "ds");
		}

		#endregion  BasicMethod
	}
}
