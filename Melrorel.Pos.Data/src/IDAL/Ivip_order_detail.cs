using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层Ivip_order_detail 的摘要说明。
	/// </summary>
	public interface Ivip_order_detail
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
		int Add(Melrorel.Pos.Data.Model.vip_order_detail model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.vip_order_detail model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int Id);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.vip_order_detail GetModel(string Id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		DataSet GetList(int PageSize,int PageIndex,string strWhere);
		#endregion  BasicMethod
	}
}
