/*
 * Declares the sales data-access contract: create, update, delete and fetch Sales records, check
 * and produce sale numbers, and return DataSet lists filtered by flag, cargo number, color, size,
 * sale number or a date range. It also covers upload lists, a pay check and counts keyed by a
 * number. Records are fetched by int ID but deleted by string.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层ISales 的摘要说明。
	/// </summary>
	public interface ISales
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

		string GetSaleNo();
		/// <summary>
		/// 增加一条数据
		/// </summary>
        int Add(Melrorel.Pos.Data.Model.Sales model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
        void Update(Melrorel.Pos.Data.Model.Sales model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
        void Delete(string ID);

        /// <summary>
        /// This Delete overload takes a flag alongside the sale number.
        /// </summary>
        void Delete(string saleno, int flag);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
        Melrorel.Pos.Data.Model.Sales GetModel(int ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
        DataSet GetSalenoList();
        DataSet GetList(int flag);
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		DataSet GetList(int PageSize,int PageIndex,string strWhere);
        DataSet GetUploadList(int flag,string no);
        DataSet GetUploadList1();
        DataSet GetUploadList2013(int flag,string no);
        DataSet GetSalesListSort(DateTime sdate,DateTime edate);
        DataSet GetList(int flag, string cargono, string color, string size, DateTime sdate, DateTime edate);
        DataSet GetList(int flag, string cargono, string color, string size, string saleno, DateTime sdate, DateTime edate);

        int CheckSOIsPay(string no);

        /// <summary>
        /// These two GetCount overloads differ only in the flag's type, so the argument's static
        /// type (int or string) decides which one is called.
        /// </summary>
        int GetCount(string no,int flag);

        int GetCount(string no, string flag);

        int GetOldCount(string no);
		#endregion  BasicMethod
	}
}
