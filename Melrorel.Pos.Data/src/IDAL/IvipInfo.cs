/*
 * Declares data access for vipInfo member records: basic create, update, delete and fetch, lookups
 * from a card number to an id, card type or main id, and generation of vip numbers. DataSet
 * queries filter by vip number, phone, ID card and a date range, and include points and sales-sort
 * queries.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.Model;
namespace Melrorel.Pos.Data.IDAL
{
	/// <summary>
	/// 接口层IvipInfo 的摘要说明。
	/// </summary>
	public interface IvipInfo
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
		/// Existsno and doubleno share one signature, a number plus a card number, and return an
		/// int rather than a bool.
		/// </summary>
		int Existsno(string no,string cardno);
		int doubleno(string no,string cardno);
		
		int Getid(string cardno);

        string Getcardtype(string cardno);

        int Getid1(string cardno);

        int GetMainID(string CardNo);

		string GetMaxVipNo();
		string GetNewVipNo();
        /// <summary>
		/// 增加一条数据
		/// </summary>
		int Add(Melrorel.Pos.Data.Model.vipInfo model);
		/// <summary>
		/// 更新一条数据
		/// </summary>
		void Update(Melrorel.Pos.Data.Model.vipInfo model);
		/// <summary>
		/// 删除一条数据
		/// </summary>
		void Delete(int ID);

        /// <summary>
        /// Delete1 takes a whole DataTable instead of a single id.
        /// </summary>
        void Delete1(DataTable dt);
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		Melrorel.Pos.Data.Model.vipInfo GetModel(string ID);
		/// <summary>
		/// 获得数据列表
		/// </summary>
		DataSet GetList();
		DataSet GetUploadList(string no);
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		DataSet GetList(int PageSize,int PageIndex,string strWhere);
        /// <summary>
        /// Besides the text filters, this query takes three decimal values.
        /// </summary>
        DataSet GetVipPoints(string cnname,string cardno,string idcard,string tel,decimal currmonth, decimal prepoints, decimal currpoints);
		DataSet GetList(string vipno, string phone, string idcard, DateTime sdate, DateTime edate);
        DataSet GetVipSaleSort(string vipno, string phone, string idcard, DateTime sdate, DateTime edate);

        DataSet GetList(string vipno, string phone, string idcard);
		#endregion  BasicMethod
	}
}
