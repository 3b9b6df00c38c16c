/*
 * SQL Server data access for stock rows: most methods fill a SqlParameter array and call a stored
 * procedure through DbHelperSQL, either for an int result or for a DataSet named ds. Add takes an
 * id from GetMaxId, writes it into the model and inserts with the same six-parameter builder that
 * Update uses. The price Update instead runs two plain SQL statements, one on stock and one on
 * cargo. GetModel reads more columns than the builder writes, so a model that is read and then
 * saved sends back only Id, CargoNo, Color, Size, Price and Quantity.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.Model;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Stock
	/// </summary>
	public class Stock:IStock
	{
		public Stock()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = { };
            return DbHelperSQL.RunProcedure("UP_Stock_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int ID)
		{
			int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
            int result = DbHelperSQL.RunProcedure("UP_Stock_Exists", parameters, out errorno);

			// True only for a result of exactly 1; zero or any other number reports false.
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
        public int Add(Melrorel.Pos.Data.Model.Stock model)
        {
            // The id comes from a separate procedure call before the insert and is stored into the
            // caller's model, which is also what Add returns.
            model.ID = GetMaxId();
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = GetParameters(model);
            DbHelperSQL.RunProcedure("UP_Stock_ADD", parameters, out errorno); return 
             model.ID;
        } 

        /// <summary>
        /// Six parameters in a fixed order matched by the indexes below; Point, Total, RcvTotal,
        /// Agio and Category are not among them.
        /// </summary>
        private System.Data.SqlClient.SqlParameter[] GetParameters(
         Melrorel.Pos.Data.Model.Stock model)
        {
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Id", SqlDbType.Int,4),
					new System.Data.SqlClient.SqlParameter("@CargoNo", SqlDbType.NVarChar),
					new System.Data.SqlClient.SqlParameter("@Color", SqlDbType.NVarChar),
					new System.Data.SqlClient.SqlParameter("@Size", SqlDbType.NVarChar),
					new System.Data.SqlClient.SqlParameter("@Price", SqlDbType.Money,8),
					new System.Data.SqlClient.SqlParameter("@Quantity", SqlDbType.Int,4)};
            // The NVarChar parameters have no size, so ADO.NET takes it from each value's length.
            parameters[0].Value = model.ID;
            parameters[1].Value = model.CargoNo;
            parameters[2].Value = model.Color;
            parameters[3].Value = model.Size;
            parameters[4].Value = model.Price;
            parameters[5].Value = model.Quantity;
            return parameters;
        }
		/// <summary>
		/// 更新一条数据
		/// </summary>
        public void Update(Melrorel.Pos.Data.Model.Stock model)
        {
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = GetParameters(model);
            // Sends model.ID as given; no new id is drawn.
            DbHelperSQL.RunProcedure("UP_Stock_Update", parameters, out errorno);
        }
        /// <summary>
		/// 更新库存
		/// </summary>
        public void Update(string cargono,decimal price)
        {
            
            // Sets the same price for a cargo number in two tables: first every stock row whose
            // cargono matches, then the cargo rows whose no matches.
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@Price", SqlDbType.Money,8),
					new System.Data.SqlClient.SqlParameter("@CargoNo", SqlDbType.NVarChar)
					};
            parameters[0].Value = price;
            parameters[1].Value = cargono;
            string sql = "update stock set price=@Price where cargono=@CargoNo";
            // The two statements are separate ExecuteSql calls, so if the second one throws, the
            // stock change from the first has already been sent.
            DbHelperSQL.ExecuteSql(sql, parameters);
            // A new array is built for the second statement because a SqlParameter can belong to
            // only one SqlParameterCollection at a time.
            System.Data.SqlClient.SqlParameter[] parameters2 = {
					new System.Data.SqlClient.SqlParameter("@Price", SqlDbType.Money,8),
					new System.Data.SqlClient.SqlParameter("@CargoNo", SqlDbType.NVarChar)
					};
            parameters2[0].Value = price;
            parameters2[1].Value = cargono;
            string sql2 = "update cargo set price=@Price where no=@CargoNo";
            DbHelperSQL.ExecuteSql(sql2, parameters2);
        }

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ID)
		{
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.Int,4)			};
            parameters[0].Value = ID;
            DbHelperSQL.RunProcedure("UP_Stock_Delete", parameters, out errorno);
		}
        /// <summary>
        /// Runs SP_DaliyStock with no parameters and discards the int result.
        /// </summary>
        public void DaliyStock()
        {
            int errorno;
            System.Data.SqlClient.SqlParameter[] parameters = { };
            DbHelperSQL.RunProcedure("SP_DaliyStock", parameters, out errorno);
        }
        /// <summary>
		/// 得到一个对象实体
		/// </summary>
		public  Melrorel.Pos.Data.Model.Stock GetModel(string ID,int flag)
		{
            // ID is sent as NVarChar(50) here, while Exists and Delete send an int @ID; flag is
            // passed through unchanged.
            System.Data.SqlClient.SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@ID", SqlDbType.NVarChar,50),
					new System.Data.SqlClient.SqlParameter("@flag", SqlDbType.Int,4)						};
            parameters[0].Value = ID;
            parameters[1].Value = flag;
            Melrorel.Pos.Data.Model.Stock model = new Melrorel.Pos.Data.Model.Stock();
            DataSet ds = DbHelperSQL.RunProcedure("UP_Stock_GetModel", parameters, "ds");

            // Only the first row is read; no rows gives null rather than an empty model.
            if (ds.Tables[0].Rows.Count > 0)
            {
                // Unlike the message lookup, Id comes from the row; a DBNull column renders as
                // empty text and leaves the model's default.
                if (ds.Tables[0].Rows[0]["Id"].ToString() != "")
                {
                    model.ID = int.Parse(ds.Tables[0].Rows[0]["Id"].ToString());
                }
                model.CargoNo = ds.Tables[0].Rows[0]["CargoNo"].ToString();
                model.Color = ds.Tables[0].Rows[0]["Color"].ToString();
                model.Size = ds.Tables[0].Rows[0]["Size"].ToString();
                if (ds.Tables[0].Rows[0]["Price"].ToString() != "")
                {
                    // Price, Point, Total, RcvTotal and Agio each go through text and
                    // decimal.Parse, using the current culture both when formatting and when
                    // parsing.
                    model.Price = decimal.Parse(ds.Tables[0].Rows[0]["Price"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Quantity"].ToString() != "")
                {
                    model.Quantity = int.Parse(ds.Tables[0].Rows[0]["Quantity"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Point"].ToString() != "")
                {
                    model.Point = decimal.Parse(ds.Tables[0].Rows[0]["Point"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Total"].ToString() != "")
                {
                    model.Total = decimal.Parse(ds.Tables[0].Rows[0]["Total"].ToString());
                }
                if (ds.Tables[0].Rows[0]["RcvTotal"].ToString() != "")
                {
                    model.RcvTotal = decimal.Parse(ds.Tables[0].Rows[0]["RcvTotal"].ToString());
                }
                if (ds.Tables[0].Rows[0]["Agio"].ToString() != "")
                {
                    model.Agio = decimal.Parse(ds.Tables[0].Rows[0]["Agio"].ToString());
                }
                // Category is text, so DBNull becomes an empty string instead of being skipped.
                model.Category = ds.Tables[0].Rows[0]["Category"].ToString();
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
            // No filters; the three-string GetList calls the same procedure with @CargoNo, @Color
            // and @Size.
            return DbHelperSQL.RunProcedure("UP_Stock_GetList", parameters, "ds");
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string cargono,string color,string size)
        {
            SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@CargoNo", SqlDbType.VarChar,255),
                    new System.Data.SqlClient.SqlParameter("@Color", SqlDbType.VarChar,255),
					new System.Data.SqlClient.SqlParameter("@Size", SqlDbType.VarChar,100)				};
            parameters[0].Value = cargono;
            parameters[1].Value = color;
            parameters[2].Value = size;
            return DbHelperSQL.RunProcedure("UP_Stock_GetList", parameters, "ds");
        }
		/// <summary>
		/// 根据条码获得价格
		/// </summary>
        public DataSet GetPrice(string cargono, string color, string size)
		{
			SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@CargoNo", SqlDbType.VarChar,255),
                    new System.Data.SqlClient.SqlParameter("@Color", SqlDbType.VarChar,255),
					new System.Data.SqlClient.SqlParameter("@Size", SqlDbType.VarChar,100)				};
            // Same three filters as GetList, sent to the price procedure instead.
            parameters[0].Value = cargono;
            parameters[1].Value = color;
            parameters[2].Value = size;
            return DbHelperSQL.RunProcedure("UP_Stock_GetPrice", parameters, "ds");
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string cargono, string color, string size,DateTime sdate,DateTime edate)
        {
            SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@CargoNo", SqlDbType.VarChar,255),
                    new System.Data.SqlClient.SqlParameter("@Color", SqlDbType.VarChar,255),
					new System.Data.SqlClient.SqlParameter("@Size", SqlDbType.VarChar,100),
                    new System.Data.SqlClient.SqlParameter("@sdate", SqlDbType.DateTime),
                    new System.Data.SqlClient.SqlParameter("@edate", SqlDbType.DateTime)
                    };
            parameters[0].Value = cargono;
            parameters[1].Value = color;
            parameters[2].Value = size;
            // The date range goes with the three filters to UP_GetJXC, a different procedure from
            // the plain list.
            parameters[3].Value = sdate;
            parameters[4].Value = edate;
            return DbHelperSQL.RunProcedure("UP_GetJXC", parameters, "ds");
        }
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetList(int PageSize,int PageIndex,string strWhere)
		{
			SqlParameter[] parameters = {
					new System.Data.SqlClient.SqlParameter("@tblName", SqlDbType.VarChar, 255),
					new System.Data.SqlClient.SqlParameter("@fldName", SqlDbType.VarChar, 255),
					new System.Data.SqlClient.SqlParameter("@PageSize", SqlDbType.Int),
					new System.Data.SqlClient.SqlParameter("@PageIndex", SqlDbType.Int),
					new System.Data.SqlClient.SqlParameter("@IsReCount", SqlDbType.Bit),
					new System.Data.SqlClient.SqlParameter("@OrderType", SqlDbType.Bit),
					new System.Data.SqlClient.SqlParameter("@strWhere", SqlDbType.VarChar,1000),
					};
			// Table and key field are fixed to Stock and ID, so callers choose only page size,
			// page index and the filter.
			parameters[0].Value = "Stock";
			parameters[1].Value = "ID";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			// IsReCount and OrderType are both sent as 0, the false value of a Bit.
			parameters[4].Value = 0;
			parameters[5].Value = 0;
			// strWhere is handed over as one text value; with Size 1000, ADO.NET sends at most its
			// first 1000 characters.
			parameters[6].Value = strWhere;	
			return DbHelperSQL.RunProcedure("UP_GetRecordByPage",parameters,"ds");
		}

		#endregion  BasicMethod
	}
}
