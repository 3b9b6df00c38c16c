/*
 * Provides ADO.NET helpers that open a fresh SqlConnection per call from the app-settings
 * ConnectionString, with a 360-second command timeout. AddShopDiscount writes shop lowest-discount
 * rows into POS.dbo.DiscountControl, keyed by shop, start date and end date. For each input row it
 * looks the key up through the private parameterized ExecuteDataTable. It inserts a new row when
 * none is found, and otherwise hands the row to UpdateInfo to overwrite LowestDiscount. SelectInfo
 * reads WorkAttendOverTime by user name and date through the same helper.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using Chill.Framework.Common;
namespace Melrorel.Pos.Data.Model
{
    public class DiscountControl
    {

        /// <summary>
        /// Read once when the type is first used and shared by every method here, static or not.
        /// </summary>
        public static readonly string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];


        /// <summary>
        /// 执行查询语句，返回DataTable
        /// </summary>
        /// <param name="cmdText">sql语句</param>
        public DataTable ExecuteDataTable(string cmdText)
        {
            DataTable dt = new DataTable();
            using (SqlConnection connection = new SqlConnection(connString))
            {
                // Fill opens the closed connection itself and closes it again afterwards, so no
                // explicit Open is needed here.
                SqlDataAdapter adapter = new SqlDataAdapter(cmdText, connection);
                adapter.SelectCommand.CommandType = CommandType.Text;
                // 360 seconds is the six minutes stated in the scalar helpers' summaries.
                adapter.SelectCommand.CommandTimeout = 360;
                adapter.Fill(dt);
                connection.Close();
            }
            return dt;
        }

        private DataTable ExecuteDataTable(string cmdText, SqlParameter[] parms)
        {
            DataTable dt = new DataTable();
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlDataAdapter adapter = new SqlDataAdapter(cmdText, connection);
                adapter.SelectCommand.CommandType = CommandType.Text;
                adapter.SelectCommand.CommandTimeout = 360;
                adapter.SelectCommand.Parameters.AddRange(parms);
                adapter.Fill(dt);
                connection.Close();
            }
            return dt;
        }

        /// <summary>
        /// 执行一条返回第一条记录第一列的SqlCommand命令，超时时间为6分钟
        /// </summary>
        /// <param name="cmdText">计算查询结果语句</param>
        /// <param name="parms">查询参数</param> 
        public static object ExecuteScalar(string cmdText, SqlParameter[] parms, System.Data.CommandType cmdtype)
        {
            // The initial 0 is always overwritten by ExecuteScalar. An empty result gives null,
            // and a SQL NULL is mapped from DBNull to null below, so callers see null in both
            // cases.
            object obj = 0;
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, connection);
                cmd.CommandType = cmdtype;
                cmd.CommandTimeout = 360;
                // parms may be null for statements that take no parameters.
                if (parms != null) cmd.Parameters.AddRange(parms);
                connection.Open();
                obj = cmd.ExecuteScalar();
                connection.Close();
            }
            if (obj == System.DBNull.Value)
            {
                return null;
            }
            return obj;
        }


        /// <summary>
        /// 执行一条返回第一条记录第一列的SqlCommand命令，超时时间为6分钟
        /// </summary>
        /// <param name="cmdText">计算查询结果语句</param>
        public object ExecuteScalar(string cmdText)
        {
            object obj = 0;
            using (SqlConnection connection = new SqlConnection(connString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, connection);
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = 360;
                connection.Open();
                obj = cmd.ExecuteScalar();
                connection.Close();
            }
            if (obj == System.DBNull.Value)
            {
                return null;
            }
            return obj;
        }

        /// <summary>
        /// Expects the columns shp_no, begindate, enddate and discount, and handles each row with
        /// its own statements, not one transaction. It returns true if the table had at least one
        /// row and false for an empty table. A row whose date or discount text cannot be parsed
        /// throws and stops the loop, leaving earlier rows already written.
        /// </summary>
        public bool AddShopDiscount( DataTable dt)
        {
            bool flg = false;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string tempS = dt.Rows[i]["begindate"].ToString();
                string tempEnd = dt.Rows[i]["enddate"].ToString();
               // The lookup passes the dates as strings for SQL Server to convert, while the
               // insert below and UpdateInfo parse them with DateTime.Parse in .NET.
               DataTable dts = ExecuteDataTable("select [LowestDiscount] from [POS].[dbo].[DiscountControl] where ShopId=@ShopId and StartDate=@StartDate and EndDate=@EndDate", new SqlParameter[] { new SqlParameter("@ShopId", dt.Rows[i]["shp_no"].ToString()), new SqlParameter("@StartDate", tempS), new SqlParameter("@EndDate", tempEnd) }); 
               if (dts.Rows.Count < 1)
               {
                   try
                   {
                       using (SqlConnection tempconnection = new SqlConnection(connString))
                       {

                           SqlCommand cmd = null;
                           cmd = new SqlCommand("INSERT INTO [POS].[dbo].[DiscountControl]([ShopId],[StartDate],[EndDate],[LowestDiscount]) VALUES(@ShopId,@StartDate,@EndDate,@LowestDiscount) ", tempconnection);

                           cmd.Parameters.Add("@ShopId", SqlDbType.NVarChar).Value = dt.Rows[i]["shp_no"].ToString();
                           cmd.Parameters.Add("@StartDate", SqlDbType.DateTime).Value = DateTime.Parse(dt.Rows[i]["begindate"].ToString());
                           cmd.Parameters.Add("@EndDate", SqlDbType.DateTime).Value = DateTime.Parse(dt.Rows[i]["enddate"].ToString());
                           cmd.Parameters.Add("@LowestDiscount", SqlDbType.Decimal).Value = decimal.Parse(dt.Rows[i]["discount"].ToString());

                           if (tempconnection.State == ConnectionState.Open)
                           {
                               tempconnection.Close();
                           }

                           tempconnection.Open();
                           cmd.ExecuteNonQuery();
                           tempconnection.Close();
                       }
                   }
                   catch (Exception)
                   {
                       throw;
                   }
               }
               else
               {
                   UpdateInfo(dt.Rows[i]["begindate"].ToString(), dt.Rows[i]["enddate"].ToString(), dt.Rows[i]["discount"].ToString(), dt.Rows[i]["shp_no"].ToString());
               }
                // Set after every row, so the result only tells whether the loop ran at least
                // once.
                flg = true;
            }

            return flg;
        
        }
        public DataTable SelectInfo(DateTime time, string _username)
        {
            string strSql = "select * from WorkAttendOverTime where UserName = @UserName and OverDate = @OverDate";
            // A null user name is sent as an empty string. OverDate must equal the passed DateTime
            // exactly, including its time part.
            return ExecuteDataTable(strSql, new SqlParameter[] { new SqlParameter("@UserName", _username ?? string.Empty), new SqlParameter("@OverDate", time) });
        }


        /// <summary>
        /// Parses the strings with the current culture and throws FormatException on bad date or
        /// decimal text. Every row matching the shop and both dates gets the new LowestDiscount.
        /// </summary>
        public void UpdateInfo(string startDate, string endDate, string discount, string shopId)
        {
            using (SqlConnection tempconnection = new SqlConnection(connString))
            {

                SqlCommand cmd = null;
                cmd = new SqlCommand("update[POS].[dbo].[DiscountControl] set LowestDiscount=@discount where ShopId=@shopId and StartDate=@startDate and EndDate=@endDate ", tempconnection);
                cmd.Parameters.Add("@shopId", SqlDbType.NVarChar).Value = shopId;
                cmd.Parameters.Add("@startDate", SqlDbType.DateTime).Value = DateTime.Parse(startDate);
                cmd.Parameters.Add("@endDate", SqlDbType.DateTime).Value = DateTime.Parse(endDate);
                cmd.Parameters.Add("@discount", SqlDbType.Decimal).Value = decimal.Parse(discount);
                if (tempconnection.State == ConnectionState.Open)
                {
                    tempconnection.Close();
                }

                tempconnection.Open();
                cmd.ExecuteNonQuery();
                tempconnection.Close();
            }
        }
    }
}
