/*
 * Reads and writes employee rows through the UP_Employee_* stored procedures and the shared paging
 * procedure, plus inline parameterised SQL for the login check, the username lookup, clearing the
 * table and stamping the logout time. Add first fetches an ID from GetMaxId, then sends the same
 * parameter set that Update uses, which GetParameters builds. Read methods return a model or null,
 * or a DataSet, straight from DbHelperSQL.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Melrorel.Pos.Data.IDAL;
namespace Melrorel.Pos.Data.SQLServerDAL
{
	/// <summary>
	/// 数据访问类:Employee
	/// </summary>
	public class Employee:IEmployee
	{
		public Employee()
		{}
		#region  BasicMethod

		/// <summary>
		/// 得到最大ID
		/// </summary>
		public int GetMaxId()
		{
			int errorno;
			SqlParameter[] parameters = { };
			// The ID comes from the procedure's RETURN value; the affected-row count written to
			// errorno is ignored.
			return DbHelperSQL.RunProcedure("UP_Employee_GetMaxId", parameters, out errorno);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(Melrorel.Pos.Data.Model.Employee model)
		{
			// The new ID is fetched on its own connection before the insert and is written into
			// the caller's model, so the caller sees it even without using the return value.
			model.ID = GetMaxId();
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Employee_ADD", parameters, out errorno);
			return model.ID;
		}

		/// <summary>
		/// 增加、更新的参数
		/// </summary>
		private SqlParameter[] GetParameters(Melrorel.Pos.Data.Model.Employee model)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4),
					new SqlParameter("@UserName", SqlDbType.NVarChar,50),
					new SqlParameter("@CnName", SqlDbType.NVarChar,50),
					new SqlParameter("@PassWord", SqlDbType.NVarChar,50),
					new SqlParameter("@Depart", SqlDbType.NVarChar,50),
					new SqlParameter("@shp_no", SqlDbType.NVarChar,50)};
			// Each value is tied to its parameter by array index, so the order here must stay in
			// step with the declarations above.
			parameters[0].Value = model.ID;
			parameters[1].Value = model.UserName;
			parameters[2].Value = model.CnName;
			parameters[3].Value = model.PassWord;
			parameters[4].Value = model.Depart;
			parameters[5].Value = model.shp_no;
			return parameters;
		}

		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Melrorel.Pos.Data.Model.Employee model)
		{
			int errorno;
			SqlParameter[] parameters = GetParameters(model);
			DbHelperSQL.RunProcedure("UP_Employee_Update", parameters, out errorno);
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
			DbHelperSQL.RunProcedure("UP_Employee_Delete", parameters, out errorno);
		}

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Melrorel.Pos.Data.Model.Employee GetModel(int ID)
		{
			SqlParameter[] parameters = {
					new SqlParameter("@ID", SqlDbType.Int,4)};
			parameters[0].Value = ID;
			Melrorel.Pos.Data.Model.Employee model = new Melrorel.Pos.Data.Model.Employee();
			DataSet ds = DbHelperSQL.RunProcedure("UP_Employee_GetModel", parameters, "ds");
			// ID is set before the row check, but the model is thrown away when no row comes back.
			model.ID = ID;
			if (ds.Tables[0].Rows.Count > 0)
			{
				DataRow row = ds.Tables[0].Rows[0];
				// DBNull.ToString() gives "", so NULL columns arrive as empty strings rather than
				// null.
				model.UserName = row["UserName"].ToString();
				model.CnName = row["CnName"].ToString();
				model.PassWord = row["PassWord"].ToString();
				model.Depart = row["Depart"].ToString();
				model.shp_no = row["shp_no"].ToString();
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
			return DbHelperSQL.RunProcedure("UP_Employee_GetList", parameters, "ds");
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
			// The generic pager receives the table and key column as values; IsReCount and
			// OrderType are fixed at 0, and strWhere is passed as-is, up to 1000 characters.
			parameters[0].Value = "Employee";
			parameters[1].Value = "ID";
			parameters[2].Value = PageSize;
			parameters[3].Value = PageIndex;
			parameters[4].Value = 0;
			parameters[5].Value = 0;
			parameters[6].Value = strWhere;
			return DbHelperSQL.RunProcedure("UP_GetRecordByPage", parameters, "ds");
		}

		/// <summary>
		/// 根据用户名获取ID，没有时为0
		/// </summary>
		public int Getid(string username)
		{
			object o = DbHelperSQL.GetSingle("select ID from Employee where UserName=@UserName",
				new SqlParameter("@UserName", username));
			// GetSingle maps both no row and NULL to null, which becomes 0 here; otherwise the ID
			// goes through its text form, for example 7 → "7" → 7.
			return o == null ? 0 : int.Parse(o.ToString());
		}

		/// <summary>
		/// 用户名和密码正确时返回员工ID，否则为空
		/// </summary>
		public string Exists(string userId, string password)
		{
			object o = DbHelperSQL.GetSingle("select ID from Employee where UserName=@UserName and PassWord=@PassWord",
				new SqlParameter("@UserName", userId), new SqlParameter("@PassWord", password));
			// An empty string means no matching username/password pair; a match returns the ID as
			// text, for example "12".
			return o == null ? "" : o.ToString();
		}

		/// <summary>
		/// 删除全部员工
		/// </summary>
		public void Deleteinfo()
		{
			// There is no WHERE clause, so every employee row is removed.
			DbHelperSQL.ExecuteSql("delete from Employee");
		}

		/// <summary>
		/// 记录退出时间
		/// </summary>
		public void LogOut(int ID)
		{
			// getdate() stamps the database server's clock rather than the client's.
			DbHelperSQL.ExecuteSql("update Employee set LogOutDate=getdate() where ID=@ID", new SqlParameter("@ID", ID));
		}

		#endregion  BasicMethod
	}
}
