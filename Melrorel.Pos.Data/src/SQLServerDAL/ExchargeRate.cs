/*
 * Implements IExchargeRate on SQL Server: each method builds a SqlParameter array and runs a
 * stored procedure through DbHelperSQL, then reads back either an integer result or a DataSet
 * named ds. Add and Update share SetParameters, so both procedures receive the same six parameters
 * in the same order. Add takes the new ID from GetMaxId before inserting and returns it. GetModel
 * turns the first returned row into a model object, or returns null when the procedure returns no
 * rows.
 */
using System.Data;
using Melrorel.Pos.Data.IDAL;
using System.Data.SqlClient;
using Melrorel.Pos.Data;

namespace Melrorel.Pos.Data.SQLServerDAL
{
    /// <summary>
    /// 数据访问类:ExchargeRate
    /// </summary>
    public class ExchargeRate:Melrorel.Pos.Data.IDAL.IExchargeRate
    {
        public ExchargeRate()
        {}
		#region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId()
        {
            int iExecuteCountResult;
            // No parameters are passed; the integer that RunProcedure returns is used directly as
            // the ID value, and the row count in the out argument is ignored.
            SqlParameter[] parameters = {
					};
            return DbHelperSQL.RunProcedure("UP_ExchargeRate_GetMaxId", parameters, out iExecuteCountResult);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int ID)
        {
            int iExecuteCountResult;
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@ID", SqlDbType.Int,4)
                        };
            parameters[0].Value = ID;

            int result = DbHelperSQL.RunProcedure("UP_ExchargeRate_Exists", parameters, out iExecuteCountResult);
            // Only a procedure result of exactly 1 counts as existing; 0, 2 or any other value
            // returns false.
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
        public int Add(Melrorel.Pos.Data.Model.ExchargeRate model)
        {
            // Overwrites whatever ID the caller set, so the record is inserted with GetMaxId's
            // value and that same value is returned.
            model.ID = GetMaxId();
            int iExecuteCountResult;
            SqlParameter[] parameters = SetParameters(model);

            DbHelperSQL.RunProcedure("UP_ExchargeRate_ADD", parameters, out iExecuteCountResult);
            
            return model.ID;
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Melrorel.Pos.Data.Model.ExchargeRate model)
        {
            int iExecuteCountResult;
            SqlParameter[] parameters = SetParameters(model);

            DbHelperSQL.RunProcedure("UP_ExchargeRate_Update", parameters, out iExecuteCountResult);
        }
        private SqlParameter[] SetParameters(Melrorel.Pos.Data.Model.ExchargeRate model)
        {
            // Values are assigned by index below, so reordering this array means reordering those
            // assignments too. ExRate is sent as Money and IsUser as TinyInt.
            SqlParameter[] parameters = {
					    new SqlParameter("@ID", SqlDbType.Int,4),
                        new SqlParameter("@LoaclCurr", SqlDbType.NVarChar),
                        new SqlParameter("@FreigCurr", SqlDbType.NVarChar),
                        new SqlParameter("@ExRate", SqlDbType.Money,8),
                        new SqlParameter("@IsUser", SqlDbType.TinyInt,1),
                        new SqlParameter("@CurrencyId", SqlDbType.NVarChar)};
            parameters[0].Value = model.ID;
            parameters[1].Value = model.LoaclCurr;
            parameters[2].Value = model.FreigCurr;
            parameters[3].Value = model.ExRate;
            parameters[4].Value = model.IsUser;
            parameters[5].Value = model.CurrencyId;
            return parameters;
        }
        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {
            int iExecuteCountResult;
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@ID", SqlDbType.Int,4)
                        };
            parameters[0].Value = ID;


            DbHelperSQL.RunProcedure("UP_ExchargeRate_Delete", parameters, out iExecuteCountResult);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Melrorel.Pos.Data.Model.ExchargeRate GetModel(int ID)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@ID", SqlDbType.Int,4)
                        };
            parameters[0].Value = ID;

            // Constructing the model also replaces the model class's static data-access object
            // with a new instance.
            Melrorel.Pos.Data.Model.ExchargeRate model = new Melrorel.Pos.Data.Model.ExchargeRate();
            DataSet ds = DbHelperSQL.RunProcedure("UP_ExchargeRate_GetModel", parameters, "ds");

            // ID is set before the row check, but it only matters when a row is found, since the
            // method returns null otherwise.
            model.ID = ID;

            if (ds.Tables[0].Rows.Count > 0)
            {
                model.LoaclCurr = ds.Tables[0].Rows[0]["LoaclCurr"].ToString();
                model.FreigCurr = ds.Tables[0].Rows[0]["FreigCurr"].ToString();
                // CurrencyId is read from a column named Curr, although it is written through the
                // @CurrencyId parameter.
                model.CurrencyId = ds.Tables[0].Rows[0]["Curr"].ToString();
                // An empty ExRate or IsUser value, such as a database NULL whose ToString is
                // empty, skips parsing and leaves the field at 0.
                if (ds.Tables[0].Rows[0]["ExRate"].ToString() != "")
                {
                    model.ExRate = decimal.Parse(ds.Tables[0].Rows[0]["ExRate"].ToString());
                }
                if (ds.Tables[0].Rows[0]["IsUser"].ToString() != "")
                {
                    model.IsUser = int.Parse(ds.Tables[0].Rows[0]["IsUser"].ToString());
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
            SqlParameter[] parameters = new SqlParameter[]{
					};
            return DbHelperSQL.RunProcedure("UP_ExchargeRate_GetList", parameters, "ds");
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere)
        {
            // Paging is handed to the generic UP_GetRecordByPage procedure, which receives the
            // table name ExchargeRate and ID as the field name. IsReCount and OrderType are both
            // fixed at 0, and strWhere is passed through unchanged as text.
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@tblName", SqlDbType.VarChar, 255),
                        new SqlParameter("@fldName", SqlDbType.VarChar, 255),
					    new SqlParameter("@PageSize", SqlDbType.Int),
					    new SqlParameter("@PageIndex", SqlDbType.Int),
					    new SqlParameter("@IsReCount", SqlDbType.Bit),
					    new SqlParameter("@OrderType", SqlDbType.Bit),
					    new SqlParameter("@strWhere", SqlDbType.VarChar,1000),
                        };
            parameters[0].Value = "ExchargeRate";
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
