/*
 * Thin reporting front end. Each method hands its arguments unchanged to the SQL Server report
 * class held in the static dal and returns that class's DataSet. Every new Report replaces dal.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using Melrorel.Pos.Data.SQLServerDAL;
namespace Melrorel.Pos.Data.Model
{
	/// <summary>
	/// 报表
	/// </summary>
	public class Report
	{
		private static IReport dal;
		public Report()
		{
			dal = new Melrorel.Pos.Data.SQLServerDAL.Report();
		}
		/// <summary>
		/// 会员消费明细
		/// </summary>
		public DataSet GetList(string vipNo, string tel, string idCard, DateTime sdate, DateTime edate)
		{
			return dal.GetList(vipNo, tel, idCard, sdate, edate);
		}
		/// <summary>
		/// 营业员业绩
		/// </summary>
		public DataSet GetYeJiList(DateTime sdate, DateTime edate)
		{
			return dal.GetYeJiList(sdate, edate);
		}
	}
}
