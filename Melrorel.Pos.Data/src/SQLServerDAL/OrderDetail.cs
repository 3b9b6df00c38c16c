/*
 * Implements IOrderDetail on SQL Server by calling stored procedures through DbHelperSQL. Each
 * method builds a SqlParameter array and runs a named procedure, getting either an int result or a
 * DataSet named ds. Add takes its id from GetMaxId and writes it onto the model before inserting,
 * and Add and Update share GetParameters, so both send the same ten parameters in the same order.
 * GetModel maps the first returned row onto a new model or returns null, and the paged GetList
 * passes fixed table and key names to a generic paging procedure.
 */
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.Model;

namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:OrderDetail
	/// </summary>
	public class OrderDetail:IDAL.IOrderDetail
	{
		
		public OrderDetail()
		{}
		#region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
		public int GetMaxId()
		{
            int rowsAffected;
            SqlParameter[] parameters=new SqlParameter[0];
            // The id is the value RunProcedure returns; the out value rowsAffected is ignored.
            return DbHelperSQL.RunProcedure("UP_OrderDetail_GetMaxId",parameters, out rowsAffected);
		}
        /// <summary>
        /// 是否存在该记录
        /// </summary>
		public bool Exists(int Id)
		{
		    int rowsAffected;
            SqlParameter[] parameters=new SqlParameter[1];
            parameters[0]=new SqlParameter("@Id", SqlDbType.Int,4);
            parameters[0].Value=Id;
            int result=DbHelperSQL.RunProcedure("UP_OrderDetail_Exists", parameters, out rowsAffected);
            // Only a result of exactly 1 counts as present; 0 or any other value, such as 2,
            // yields false.
            if(result==1)
            {
                return true;
            }
            return false;
		}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(Melrorel.Pos.Data.Model.OrderDetail model)
        {
            // The id is written onto the caller's model before the insert, so the caller holds the
            // new id after Add returns.
            model.Id = GetMaxId(); //暂时不用数据库自增的主键
            int rowsAffected;
            SqlParameter[] parameters = GetParameters(model);
            DbHelperSQL.RunProcedure("UP_OrderDetail_ADD", parameters, out rowsAffected);
            // The value returned is the id chosen above; rowsAffected from the insert is not
            // checked.
            return model.Id;
        }

        private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.OrderDetail model)
        {
            // Values are assigned below by index, so adding or reordering an entry here means
            // shifting those assignments to match.
            SqlParameter[] parameters = {
					new SqlParameter("@Id", SqlDbType.Int,4),
					new SqlParameter("@OrderNo", SqlDbType.VarChar,50),
					new SqlParameter("@CargoNo", SqlDbType.VarChar,50),
					new SqlParameter("@Color", SqlDbType.VarChar,50),
					new SqlParameter("@Size", SqlDbType.VarChar,50),
					new SqlParameter("@Quantity", SqlDbType.Int,4),
                    new SqlParameter("@Ch_Id",SqlDbType.NVarChar),
                    new SqlParameter("@Price",SqlDbType.Money,8),
                    new SqlParameter("@Chd_Id",SqlDbType.NVarChar),
                    new SqlParameter("@TotalMoney",SqlDbType.Money)

    };
            parameters[0].Value = model.Id;
            parameters[1].Value = model.OrderNo;
            parameters[2].Value = model.CargoNo;
            parameters[3].Value = model.Color;
            parameters[4].Value = model.Size;
            parameters[5].Value = model.Quantity;
            parameters[6].Value = model.Ch_Id;
            parameters[7].Value = model.Price;
            parameters[8].Value = model.Chd_Id;
            // The model's Total property feeds the TotalMoney parameter, the same column GetModel
            // reads back into Total.
            parameters[9].Value = model.Total;


            return parameters;
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Melrorel.Pos.Data.Model.OrderDetail model)
        {
            int rowsAffected;
            // Update sends the same ten parameters as Add, including model.Id, but does not fill
            // the id in, so it must already be set on the model.
            SqlParameter[] parameters = GetParameters(model);
            DbHelperSQL.RunProcedure("UP_OrderDetail_Update",parameters, out rowsAffected);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int Id)
		{
			int rowsAffected;
			SqlParameter[] parameters={
									  new SqlParameter("@Id",SqlDbType.Int,4)
										};
			parameters[0].Value = Id;
			DbHelperSQL.RunProcedure("UP_OrderDetail_Delete",parameters, out rowsAffected);
		}
		/// <summary>
		/// The id is a string sent as NVarChar(50), unlike Exists and Delete, which send an int.
		/// </summary>
		public Melrorel.Pos.Data.Model.OrderDetail GetModel(string Id)
		{
			
			SqlParameter[] parameters={
									  new SqlParameter("@Id", SqlDbType.NVarChar,50)
										};
			parameters[0].Value = Id;
            Melrorel.Pos.Data.Model.OrderDetail model = new Melrorel.Pos.Data.Model.OrderDetail();
            // Only the first table of the returned set is read below.
            DataSet ds = DbHelperSQL.RunProcedure("UP_OrderDetail_GetModel", parameters, "ds");
			if(ds.Tables[0].Rows.Count>0)
			{
				// Id goes through Validator.ConvertInteger, while Quantity and Price use int.Parse
				// and decimal.Parse behind an empty-string check, so a DBNull column (whose
				// ToString is empty) leaves them at the model's defaults.
				model.Id=Chill.Framework.Common.Validator.ConvertInteger(ds.Tables[0].Rows[0]["Id"].ToString());
				model.OrderNo=ds.Tables[0].Rows[0]["OrderNo"].ToString();
				model.CargoNo=ds.Tables[0].Rows[0]["CargoNo"].ToString();
				model.Color=ds.Tables[0].Rows[0]["Color"].ToString();
				model.Size=ds.Tables[0].Rows[0]["Size"].ToString();
				if(ds.Tables[0].Rows[0]["Quantity"].ToString()!="")
				{
					// int.Parse throws if the column holds non-numeric text.
					model.Quantity=int.Parse(ds.Tables[0].Rows[0]["Quantity"].ToString());
				}
                model.Ch_Id = ds.Tables[0].Rows[0]["Ch_Id"].ToString();

                if (ds.Tables[0].Rows[0]["Price"].ToString() != "")
                {
                    model.Price = decimal.Parse(ds.Tables[0].Rows[0]["Price"].ToString());
                }
                model.Chd_Id = ds.Tables[0].Rows[0]["Chd_Id"].ToString();
                // TotalMoney is converted with Validator.ConvertToDecimal rather than
                // decimal.Parse, with no empty check.
                model.Total = Chill.Framework.Common.Validator.ConvertToDecimal(ds.Tables[0].Rows[0]["TotalMoney"].ToString());

				return model;
			}
			else
			{
				// Null means no row matched; callers must check before using the result.
				return null;
			}
		}

		public DataSet GetList()
		{
            SqlParameter[] parameters = new SqlParameter[0];
            return DbHelperSQL.RunProcedure("UP_OrderDetail_GetList", parameters, "ds");
		}

        /// <summary>
        /// 分页
        /// </summary>
        public DataSet GetList(int PageSize, int PageIndex, string strWhere)
        {
            SqlParameter[] parameters = {					
					new SqlParameter("@tblName",SqlDbType.VarChar, 255),
					new SqlParameter("@fldName",SqlDbType.VarChar, 255),
					new SqlParameter("@PageSize",SqlDbType.Int),
					new SqlParameter("@PageIndex",SqlDbType.Int),
					new SqlParameter("@IsReCount",SqlDbType.Bit),
					new SqlParameter("@OrderType",SqlDbType.Bit),
					new SqlParameter("@strWhere",SqlDbType.VarChar,1000)
					};
            // Table and key column are fixed here; only page size, page index and the where text
            // come from the caller.
            parameters[0].Value = "OrderDetail";
            parameters[1].Value = "Id";
            parameters[2].Value = PageSize;
            parameters[3].Value = PageIndex;
            // IsReCount and OrderType are both sent as 0.
            parameters[4].Value = 0;
            parameters[5].Value = 0;
            // strWhere is passed as given, declared VarChar(1000).
            parameters[6].Value = strWhere;

            return DbHelperSQL.RunProcedure("UP_GetRecordByPage", parameters, "ds");
        }
		#endregion  BasicMethod
	}
}
