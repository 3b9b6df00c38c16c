/*
 * Runs three reporting stored procedures on SQL Server and returns each result as a DataSet named
 * ds. Every query takes a date range whose start goes to @dateafter and whose end goes to
 * @datebefore.
 */
using System;
using System.Data;
using Melrorel.Pos.Data.IDAL;
using System.Data.SqlClient;
using Melrorel.Pos.Data;

namespace Melrorel.Pos.Data.SQLServerDAL
{
    /// <summary>
    /// 数据访问类:Report
    /// </summary>
    public class Report:IReport
    {
        public Report()
        {}
		#region  BasicMethod
        public DataSet GetList(string vipno, string phone, string idcard, DateTime sdate, DateTime edate)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@vipno", SqlDbType.NVarChar,50),
					    new SqlParameter("@tel", SqlDbType.NVarChar,50),
                        new SqlParameter("@idcard",SqlDbType.NVarChar,50),
                        new SqlParameter("@dateafter",SqlDbType.DateTime),
                        new SqlParameter("@datebefore",SqlDbType.DateTime)
                        };
            parameters[0].Value = vipno;
            parameters[1].Value = phone;
            parameters[2].Value = idcard;
            parameters[3].Value = sdate;
            parameters[4].Value = edate;
            return DbHelperSQL.RunProcedure("RptSelectVipSaleInfo", parameters, "ds");
        }

        /// <summary>
        /// Sends only the date range and runs RptSelectSaleDetail.
        /// </summary>
        public DataSet GetList(DateTime sdate, DateTime edate)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@dateafter", SqlDbType.DateTime),
					    new SqlParameter("@datebefore", SqlDbType.DateTime)
                        };

            parameters[0].Value = sdate;
            parameters[1].Value = edate;
            return DbHelperSQL.RunProcedure("RptSelectSaleDetail", parameters, "ds");
        }

        /// <summary>
        /// Takes the same parameters as the two-argument GetList but runs RptSelectYeJi instead.
        /// </summary>
        public DataSet GetYeJiList(DateTime sdate, DateTime edate)
        {
            SqlParameter[] parameters = new SqlParameter[]{
					    new SqlParameter("@dateafter", SqlDbType.DateTime),
					    new SqlParameter("@datebefore", SqlDbType.DateTime)
                        };

            parameters[0].Value = sdate;
            parameters[1].Value = edate;
            return DbHelperSQL.RunProcedure("RptSelectYeJi", parameters, "ds");
        }

        #endregion  BasicMethod
    }
}
