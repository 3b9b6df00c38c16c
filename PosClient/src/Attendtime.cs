/*
 * Copies a downloaded shift table into the local attendance schedule one row at a time, calling a
 * stored procedure for each usable row and counting the rows sent. Text reads each column
 * defensively, so missing or null columns become empty strings. Add_AttendTimeData uses those
 * empty strings to skip rows without an employee number or a date.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace PosClient
{
    /// <summary>
    /// 考勤排班：把总部下发的排班（frmInit 非管理员下载的Tables[7]）写入本地 WorkAttendTime，
    /// 供 WorkAttendInfo_select 与打卡记录一起出考勤报表。
    /// 总部列：emp_no(员工号=Employee.UserName), att_date(日期), att_shift(班次),
    /// att_ontime(上班时间 HH:mm), att_offtime(下班时间 HH:mm)。
    /// </summary>
    public class Attendtime
    {
        public Attendtime()
        {
        }

        /// <summary>
        /// 逐行写入排班；同一员工同一天已有排班时覆盖（Pro_WorkAttendTime_Insert）。
        /// 员工号或日期为空的行跳过。返回写入的行数。
        /// </summary>
        public int Add_AttendTimeData(DataTable dt)
        {
            int count = 0;
            // A null table writes nothing and returns 0.
            if (dt == null) return count;
            foreach (DataRow dr in dt.Rows)
            {
                string userName = Text(dr, "emp_no");
                string date = Text(dr, "att_date");
                // Skipped rows are not counted, so the result can be smaller than dt.Rows.Count.
                if (userName.Length == 0 || date.Length == 0) continue;
                // DateTime.Parse(date).Date drops any time part. A date that does not parse throws
                // FormatException, which stops the loop after earlier rows have already been
                // written.
                SqlParameter[] parms = {
                                   new SqlParameter("@UserName", userName),
                                   new SqlParameter("@StandordDate", DateTime.Parse(date).Date),
                                   new SqlParameter("@Shift", Text(dr, "att_shift")),
                                   new SqlParameter("@ToWorkTime", Text(dr, "att_ontime")),
                                   new SqlParameter("@OffWorkTime", Text(dr, "att_offtime"))
                               };
                // The scalar result is not used; a row counts as written once this call returns
                // without an exception.
                AttendClass.ExecuteScalar("Pro_WorkAttendTime_Insert", parms, CommandType.StoredProcedure);
                count++;
            }
            return count;
        }

        /// <summary>列的文本；列不存在或为空时为空串</summary>
        internal static string Text(DataRow dr, string name)
        {
            // The Contains check turns a missing column into "" instead of an ArgumentException.
            // Trim makes a value of spaces count as empty in the skip test.
            if (!dr.Table.Columns.Contains(name) || dr[name] == DBNull.Value) return "";
            return dr[name].ToString().Trim();
        }
    }
}
