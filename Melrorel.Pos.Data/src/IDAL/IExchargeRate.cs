using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IExchargeRate 的摘要说明。
	/// </summary>
	public interface IExchargeRate
	{
		#region  BasicMethod

		/// <summary>
		/// 获取最大ID
		/// </summary>
		int GetMaxId();

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(int ID);
		/// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(Melrorel.Pos.Data.Model.ExchargeRate model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.ExchargeRate model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int ID);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.ExchargeRate GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
        DataSet GetList(int PageSize, int PageIndex, string strWhere);
		#endregion  BasicMethod
	}
}
