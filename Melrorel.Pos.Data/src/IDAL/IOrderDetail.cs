using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IOrderDetail 的摘要说明。
	/// </summary>
	public interface IOrderDetail
	{
		#region  BasicMethod
        /// <summary>
        /// 得到最大ID
        /// </summary>
        int GetMaxId();

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int Id);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(Melrorel.Pos.Data.Model.OrderDetail model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.OrderDetail model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int Id);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.OrderDetail GetModel(string Id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        /// <summary>
        /// The SQL Server version sends these to UP_GetRecordByPage over the OrderDetail table
        /// keyed on Id.
        /// </summary>
        DataSet GetList(int PageSize, int PageIndex, string strWhere);
		#endregion  BasicMethod
	}
}
