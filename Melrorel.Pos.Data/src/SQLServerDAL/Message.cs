/*
 * SQL Server data access for messages: each method fills a SqlParameter array and calls a stored
 * procedure through DbHelperSQL. Calls with an out error number return an int result, while those
 * given a table name return a DataSet. Add first asks GetMaxId for an id and writes it into the
 * model, then inserts through the same parameter builder that Update uses; GetModel turns the
 * first returned row back into a Model.Message.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Message
	/// </summary>
	public class Message:IMessage
	{
		public Message()
		{}

		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = { };
            return DbHelperSQL.RunProcedure("UP_Message_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int Id)
		{
            int errorno; 
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;
            int result = DbHelperSQL.RunProcedure("UP_Message_Exists", parameters, out errorno);

			// Any result other than exactly 1, including 0 or a larger count, reports false.
			if (result == 1)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.Message model)
		{
            // The id is fetched in a separate call before the insert and written into the caller's
            // model, so the model passed in carries the new Id afterwards.
            model.Id = GetMaxId();
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = SetParameter(model);
            DbHelperSQL.RunProcedure("UP_Message_ADD", parameters, out errorno); 
            // Returns the id assigned above, not a value from the insert call.
            return model.Id;
		}

        /// <summary>
        /// Builds all eight parameters in a fixed order that the index assignments below must
        /// follow; Add and Update share it, so both also send Id, Type and MsgNo.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] SetParameter(Melrorel.Pos.Data.Model.Message model)
        {
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@msgDate", SqlDbType.DateTime),
					new System.Data.SqlClient.SqlParameter("@MsgSend", SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@Msg", SqlDbType.NVarChar),
					new System.Data.SqlClient.SqlParameter("@MsgRcv", SqlDbType.VarChar,50),
					new System.Data.SqlClient.SqlParameter("@IsCallBack", SqlDbType.SmallInt,2),
                    new System.Data.SqlClient.SqlParameter("@Type", SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@MsgNo", SqlDbType.NVarChar,50)  };
            // Index 0 is @Id, 6 is @Type and 7 is @MsgNo; reordering the array without the indices
            // would bind values to the wrong names.
            parameters[0].Value = model.Id;
            parameters[1].Value = model.msgDate;
            parameters[2].Value = model.MsgSend;
            parameters[3].Value = model.Msg;
            parameters[4].Value = model.MsgRcv;
            // IsCallBack is an int in the model but a SmallInt parameter.
            parameters[5].Value = model.IsCallBack;
            parameters[6].Value = model.Type;
            parameters[7].Value = model.MsgNo;
            return parameters;
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.Message model)
		{
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = SetParameter(model);
            // Sends model.Id as given; unlike Add, it does not call GetMaxId.
            DbHelperSQL.RunProcedure("UP_Message_Update", parameters, out errorno);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;
            DbHelperSQL.RunProcedure("UP_Message_Delete", parameters, out errorno);
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.Message GetModel(int Id)
		{
            
            SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int,4)			};
            parameters[0].Value = Id;
            // Constructing the model runs its constructor, which replaces the static data-access
            // object in Model.Message.
            Melrorel.Pos.Data.Model.Message model = new Melrorel.Pos.Data.Model.Message();
            // Id is taken from the argument, not the row. A DBNull date, IsCallBack or Type renders
            // as empty text and leaves its default (DateTime.MinValue, 0). No row gives null.
            DataSet ds = DbHelperSQL.RunProcedure("UP_Message_GetModel", parameters, "ds");
            model.Id = Id;
            if (ds.Tables[0].Rows.Count > 0)
            {
                if (ds.Tables[0].Rows[0]["msgDate"].ToString() != "")
                {
                    // DateTime.Parse reads back the text that ToString produced, both using the
                    // current culture.
                    model.msgDate = DateTime.Parse(ds.Tables[0].Rows[0]["msgDate"].ToString());
                }
                // A DBNull text column becomes an empty string here, not null.
                model.MsgSend = ds.Tables[0].Rows[0]["MsgSend"].ToString();
                model.Msg = ds.Tables[0].Rows[0]["Msg"].ToString();
                model.MsgRcv = ds.Tables[0].Rows[0]["MsgRcv"].ToString();
                model.MsgNo = ds.Tables[0].Rows[0]["MsgNo"].ToString();
                if (ds.Tables[0].Rows[0]["IsCallBack"].ToString() != "")
                {
                    model.IsCallBack = int.Parse(ds.Tables[0].Rows[0]["IsCallBack"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Type"].ToString() != "")
                {
                    model.Type = int.Parse(ds.Tables[0].Rows[0]["Type"].ToString());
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
            System.Data.SqlClient.SqlParameter[] parameters = { };
            // Same procedure as the two-argument GetList, called with no parameters.
            return DbHelperSQL.RunProcedure("UP_Message_GetList", parameters, "ds");
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(int type, string userId)
        {
            SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@UserId", SqlDbType.VarChar,255),
                    new System.Data.SqlClient.SqlParameter("@Type", SqlDbType.VarChar,255) 
                                        };
            parameters[0].Value = userId;
            // @Type is declared VarChar, so the int type is sent as text, for example 1 as "1".
            parameters[1].Value = type;
            return DbHelperSQL.RunProcedure("UP_Message_GetList", parameters, "ds");
        }
        /// <summary>
		/// 获得上传数据列表
		/// </summary>
		public DataSet GetUploadList(string no)
		{
             SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@msgno", SqlDbType.NVarChar,50)			};
            parameters[0].Value = no;
            return DbHelperSQL.RunProcedure("UP_Message_Upload", parameters, "ds");
		}

		#endregion  BasicMethod
	}
}
