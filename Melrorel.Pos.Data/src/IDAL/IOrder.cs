using System;
using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IOrder 的摘要说明。
	/// </summary>
	public interface IOrder
	{
		#region  BasicMethod
		/// <summary>
		/// 得到最大ID
		/// </summary>
		int GetMaxId();

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int ID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(Melrorel.Pos.Data.Model.Order model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.Order model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int ID);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.Order GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        /// <summary>
        /// Filtered by type only, beside the parameterless and paged overloads.
        /// </summary>
        DataSet GetList(int type);
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		DataSet GetList(int PageSize,int PageIndex,string strWhere);
		/// <summary>
		/// Adds cargo number, color, size and a date range from sdate to edate to the type filter.
		/// </summary>
		DataSet GetList(int type, string cargono, string color, string size, DateTime sdate, DateTime edate);
		#endregion  BasicMethod
	}
}
