/*
 * Writes and reads login log entries through stored procedures run by DbHelperSQL. Add sends the
 * five fields that GetParameters builds and returns the first cell of the first result table,
 * converted by Validator.ConvertInteger. GetModel maps one returned row back onto a model, and
 * GetList passes a type to SelectAddLastNo, returning its DataSet unchanged.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Chill.Framework.Common;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	public class SysLog : ISysLog
	{
		#region  构造函数
		public SysLog()
		{ }
		#endregion  构造函数
		public bool Exists(int ID)
		{
			int rowsAffected;
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
            
            int result = DbHelperSQL.RunProcedure("UP_SysLog_Exists", parameters,out rowsAffected);
			// Only a procedure result of exactly 1 means the record exists.
			if (result == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.SysLog model)
		{
			// The five parameters carry no ID, LogOutDate or CreateDate, although GetModel reads
			// those columns back.
			SqlParameter[] parameters = {
					new SqlParameter("@UserId", SqlDbType.NVarChar),
					new SqlParameter("@LogInDate", SqlDbType.DateTime),
					new SqlParameter("@Type", SqlDbType.TinyInt,1),
					new SqlParameter("@LastUploadNo", SqlDbType.NVarChar),
					new SqlParameter("@Content", SqlDbType.NVarChar)};
			parameters[0].Value = model.UserId;
			parameters[1].Value = model.LogInDate;
			// Type is declared TinyInt, so only values 0 to 255 fit.
			parameters[2].Value = model.Type;
			parameters[3].Value = model.LastUploadNo;
			parameters[4].Value = model.Content;
			return parameters;
		}
		public int Add(Melrorel.Pos.Data.Model.SysLog model)
		{
            SqlParameter[] parameters = GetParameters(model);
            DataSet ds = DbHelperSQL.RunProcedure("AddSysLog", parameters, "ds");
            // The procedure must return at least one row, because an empty result makes Rows[0]
            // throw.
            return Validator.ConvertInteger(ds.Tables[0].Rows[0][0]);
		}
		public Melrorel.Pos.Data.Model.SysLog GetModel(int ID)
		{
			
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;

			Melrorel.Pos.Data.Model.SysLog model=new Melrorel.Pos.Data.Model.SysLog();
			DataSet ds=DbHelperSQL.RunProcedure("UP_SysLog_GetModel",parameters,"ds");
			// The model is created and given the ID before the row count is checked, but it is
			// dropped when no row comes back.
			model.ID=ID;
			if(ds.Tables[0].Rows.Count>0)
			{
				model.UserId=ds.Tables[0].Rows[0]["UserId"].ToString();
				// An empty date string, as from a NULL column, leaves the model's default in place
				// instead of failing in DateTime.Parse.
				if(ds.Tables[0].Rows[0]["LogInDate"].ToString()!="")
				{
					model.LogInDate=DateTime.Parse(ds.Tables[0].Rows[0]["LogInDate"].ToString());
				}
				if(ds.Tables[0].Rows[0]["Type"].ToString()!="")
				{
					model.Type=int.Parse(ds.Tables[0].Rows[0]["Type"].ToString());
				}
				model.LastUploadNo=ds.Tables[0].Rows[0]["LastUploadNo"].ToString();
				if(ds.Tables[0].Rows[0]["LogOutDate"].ToString()!="")
				{
					model.LogOutDate=DateTime.Parse(ds.Tables[0].Rows[0]["LogOutDate"].ToString());
				}
				if(ds.Tables[0].Rows[0]["CreateDate"].ToString()!="")
				{
					model.CreateDate=DateTime.Parse(ds.Tables[0].Rows[0]["CreateDate"].ToString());
				}
				model.Content=ds.Tables[0].Rows[0]["Content"].ToString();
				return model;
			}
			else
			{
				return null;
			}
		}
        public DataSet GetList(int type)
        {
            SqlParameter[] parameters = {
					new SqlParameter("@type",SqlDbType.Int,4)};
            parameters[0].Value = type;
            return DbHelperSQL.RunProcedure("SelectAddLastNo",parameters,"ds");
        }
	}
}
