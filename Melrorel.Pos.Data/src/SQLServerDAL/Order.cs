/*
 * Maps order headers to the UP_Order_* stored procedures and to the shared paging procedure. Add
 * takes its ID from GetMaxId before inserting through the parameter set shared with Update. The
 * GetList overloads all call UP_Order_GetList, with no parameters, with @type, or with six
 * filters, so that procedure must give defaults for whichever parameters a call leaves out.
 * GetModel guards the typed columns against NULL before parsing them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Order
	/// </summary>
	public class Order:IOrder
	{
		public Order()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The ID is the procedure's RETURN value; the row count in errorno is ignored.
			return DbHelperSQL.RunProcedure("UP_Order_GetMaxId", parameters, out errorno);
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
			// Only a RETURN of 1 means the order exists.
			return DbHelperSQL.RunProcedure("UP_Order_Exists", parameters, out errorno) == 1;
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.Order model)
		{
			// The ID is fetched before the insert on a separate connection and written back into
			// model.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Order_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.Order model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@Ch_Id", SqlDbType.NVarChar,50),
					new SqlParameter("@OrderDate", SqlDbType.DateTime),
					new SqlParameter("@Type", SqlDbType.Int,4),
					new SqlParameter("@UserName", SqlDbType.NVarChar,50),
					new SqlParameter("@Remark", SqlDbType.NVarChar,200)};
			// Index order must match the parameter declarations, since values are assigned by
			// position.
			parameters[0].Value = model.ID;
			parameters[1].Value = model.Ch_Id;
			parameters[2].Value = model.OrderDate;
			parameters[3].Value = model.Type;
			parameters[4].Value = model.UserName;
			parameters[5].Value = model.Remark;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.Order model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Order_Update", parameters, out errorno);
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
			DbHelperSQL.RunProcedure("UP_Order_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.Order GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			Melrorel.Pos.Data.Model.Order model = new Melrorel.Pos.Data.Model.Order();
			DataSet ds = DbHelperSQL.RunProcedure("UP_Order_GetModel", parameters, "ds");
			model.ID = ID;
			// An empty first table means no order with this ID, and null is returned.
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				model.Ch_Id = row["Ch_Id"].ToString();
				// NULL columns read as "", so the check leaves the model's default in place
				// instead of letting DateTime.Parse or int.Parse throw FormatException on an empty
				// string.
				if (row["OrderDate"].ToString() != "")
				{
					// The date goes through text using the current culture for both ToString and
					// Parse, so both sides use the same format.
					model.OrderDate = DateTime.Parse(row["OrderDate"].ToString());
				}
				if (row["Type"].ToString() != "")
				{
					model.Type = int.Parse(row["Type"].ToString());
				}
				model.UserName = row["UserName"].ToString();
				model.Remark = row["Remark"].ToString();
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
			return DbHelperSQL.RunProcedure("UP_Order_GetList", parameters, "ds");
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
			// The table name is passed as a value to the generic pager, with ID as the key column;
			// the pager, not this code, builds the query from it.
			parameters[0].Value = "Order";
			parameters[1].Value = "ID";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			parameters[4].Value = 0;
			parameters[5].Value = 0;
			parameters[6].Value = strWhere;
			return DbHelperSQL.RunProcedure("UP_GetRecordByPage", parameters, "ds");
		}

		/// <summary>
		/// 按类型获得数据列表(0 入库单，1 库存调整单)
		/// </summary>
		public DataSet GetList(int type)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@type", SqlDbType.Int,4)};
			parameters[0].Value = type;
			// The same procedure as the parameterless GetList, called here with only @type.
			return DbHelperSQL.RunProcedure("UP_Order_GetList", parameters, "ds");
		}

		/// <summary>
		/// 按类型、货号、颜色、尺码和日期获得明细列表
		/// </summary>
		public DataSet GetList(int type, string cargono, string color, string size, DateTime sdate, DateTime edate)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@type", SqlDbType.Int,4),
					new SqlParameter("@CargoNo", SqlDbType.NVarChar,50),
					new SqlParameter("@Color", SqlDbType.NVarChar,50),
					new SqlParameter("@Size", SqlDbType.NVarChar,50),
					new SqlParameter("@sdate", SqlDbType.DateTime),
					new SqlParameter("@edate", SqlDbType.DateTime)};
			// Six filters go into one call; sdate and edate bound the date range, and the
			// procedure decides how empty strings are treated.
			parameters[0].Value = type;
			parameters[1].Value = cargono;
			parameters[2].Value = color;
			parameters[3].Value = size;
			parameters[4].Value = sdate;
			parameters[5].Value = edate;
			return DbHelperSQL.RunProcedure("UP_Order_GetList", parameters, "ds");
		}

		#endregion  BasicMethod
	}
}
