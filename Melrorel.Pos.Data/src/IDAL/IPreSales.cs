using System;
using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IPreSales 的摘要说明。
	/// </summary>
	public interface IPreSales
	{
		#region  BasicMethod

		/// <summary>
		/// 获取最大ID
		/// </summary>
        int GetMaxId();

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		bool Exists(string no);

		int Existsno(string no);

		int todayno(string no);
		/// <summary>
		/// 增加一条数据
		/// </summary>
        int Add(Melrorel.Pos.Data.Model.PreSales model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
        void Update(Melrorel.Pos.Data.Model.PreSales model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
        void Delete(string ID);

        /// <summary>
        /// Overload of Delete(string ID) keyed by sale number plus an int flag.
        /// </summary>
        void Delete(string saleno, int flag);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        Melrorel.Pos.Data.Model.PreSales GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        DataSet GetList(int flag);
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		DataSet GetList(int PageSize,int PageIndex,string strWhere);
        /// <summary>
        /// Combines the flag, item filters, customer name, mobile and a date range.
        /// </summary>
        DataSet GetList(int flag, string cargono, string color, string size, string saleno, string custname, string mobile, DateTime sdate, DateTime edate);

        int IsPayFinish(string no);
        int IsPay(string no, string shpno);
        /// <summary>
        /// Takes a shop number and returns a DataSet, unlike ISales.GetSaleNo.
        /// </summary>
        DataSet GetSaleNo(string shpno);

        /// <summary>
        /// Takes a SaleDetail model, not a PreSales one.
        /// </summary>
        int AddPreSaleDetail(Melrorel.Pos.Data.Model.SaleDetail model);
		#endregion  BasicMethod
	}
}
