using System.Data;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IEmployee 的摘要说明。
	/// </summary>
	public interface IEmployee
	{
		#region  BasicMethod

		/// <summary>
		/// 获取最大ID
		/// </summary>
		int GetMaxId();

		/// <summary>
		/// 根据用户名获取ID
		/// </summary>
		int Getid(string username);

		/// <summary>
		/// 是否有该记录
		/// </summary>
		string Exists(string userId, string password);
		/// <summary>
		/// 增加一条数据
		/// </summary>
        int Add(Melrorel.Pos.Data.Model.Employee model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
        void Update(Melrorel.Pos.Data.Model.Employee model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int ID);

        /// <summary>
        /// Takes no key at all, unlike Delete(int ID).
        /// </summary>
        void Deleteinfo();

		/// <summary>
		/// Keyed by the same int ID as Delete and GetModel.
		/// </summary>
		void LogOut(int ID);

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.Employee GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        /// <summary>
        /// 分页
        /// </summary>
        DataSet GetList(int PageSize, int PageIndex, string strWhere);
		#endregion  BasicMethod
	}
}
