/*
 * Declares report queries returning DataSet results for a date range, one overload also filtering
 * by vipno, phone and idcard.
 */
using System;
using System.Data;
namespace Melrorel.Pos.Data.IDAL
{
    public interface IReport
    {
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        DataSet GetList(string vipno, string phone, string idcard, DateTime sdate, DateTime edate);
        DataSet GetList(DateTime sdate, DateTime edate);
        DataSet GetYeJiList(DateTime sdate, DateTime edate);
    }
}
