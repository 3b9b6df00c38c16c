using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层ISaleDetail 的摘要说明。
	/// </summary>
	public interface ISaleDetail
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
		int Add(Melrorel.Pos.Data.Model.SaleDetail model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.SaleDetail model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(string saleno);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.SaleDetail GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();

        /// <summary>
        /// Lists rows for one sale number; Delete also works by sale number, while Exists and
        /// GetModel use the int ID.
        /// </summary>
        DataSet GetList(string saleNo);
        /// <summary>
        /// Same sale number key as GetList(string saleNo).
        /// </summary>
        DataSet GetUntradeList(string saleNo);
		#endregion  BasicMethod
	}
}
