using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IMessagePermit 的摘要说明。
	/// </summary>
	public interface IMessagePermit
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
		int Add(Melrorel.Pos.Data.Model.MessagePermit model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.MessagePermit model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int Id);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.MessagePermit GetModel(int Id);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
		#endregion  BasicMethod
	}
}
