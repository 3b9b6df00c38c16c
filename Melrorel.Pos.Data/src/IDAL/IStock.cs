using System;
using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IStock 的摘要说明。
	/// </summary>
	public interface IStock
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
		int Add(Melrorel.Pos.Data.Model.Stock model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.Stock model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int ID);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        Melrorel.Pos.Data.Model.Stock GetModel(string ID, int flag);

        /// <summary>
        /// Same cargo number, color and size key as GetPrice.
        /// </summary>
        DataSet GetList(string cargono, string color, string size);
        DataSet GetPrice(string cargono, string color, string size);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        DataSet GetList(int PageSize, int PageIndex, string strWhere);
        /// <summary>
        /// Adds a date range from sdate to edate to the cargo number, color and size filter.
        /// </summary>
        DataSet GetList(string cargono, string color, string size, DateTime sdate, DateTime edate);


        /// <summary>
        /// Takes no arguments.
        /// </summary>
        void DaliyStock();
		#endregion  BasicMethod

        /// <summary>
        /// Overload of Update keyed by cargo number and a price, placed outside the BasicMethod
        /// region.
        /// </summary>
        void Update(string cargono, decimal price);
	}
}
