using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层ICargo 的摘要说明。
	/// </summary>
	public interface ICargo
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
        /// Looks up by the string number rather than the int ID used by Exists, Delete and
        /// GetModel.
        /// </summary>
        string GetGoodsName(string no);
		/// <summary>
		/// 增加一条数据
		/// </summary>
        int Add(Melrorel.Pos.Data.Model.Cargo model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
        void Update(Melrorel.Pos.Data.Model.Cargo model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int ID);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.Cargo GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        /// <summary>
        /// Filtered by a type code plus a where-clause string.
        /// </summary>
        DataSet GetList(int type, string strWhere);
		#endregion  BasicMethod
	}
}
