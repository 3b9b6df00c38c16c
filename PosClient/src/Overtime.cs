/*
 * Copies overtime rows from a downloaded table into a new table that uses the local column names.
 * It then hands the whole table to AttendClass.InsertWorkAttendOverTime in a single call.
 */
using System;
using System.Data;

namespace PosClient
{
    /// <summary>
    /// 考勤加班：把总部下发的加班计划（frmInit 非管理员下载的Tables[8]）写入本地 WorkAttendOverTime。
    /// 总部列：emp_no(员工号=Employee.UserName), ovt_date(加班日期), ovt_ontime(加班开始 HH:mm),
    /// ovt_offtime(加班结束 HH:mm，可为 24:00), ovt_reason(加班原因)。
    /// </summary>
    public class Overtime
    {
        public Overtime()
        {
        }

        /// <summary>
        /// 转成本地列名（UserName, OverDate, OverOnTime, OverOffTime, Reason）后交给
        /// AttendClass.InsertWorkAttendOverTime（Pro_WorkAttendOverTime_Insert，同一员工同一天覆盖）。
        /// 员工号或日期为空的行跳过。返回写入的行数。
        /// </summary>
        public int Add_OverTimeData(DataTable dt)
        {
            DataTable local = new DataTable("WorkAttendOverTime");
            local.Columns.Add("UserName");
            local.Columns.Add("OverDate");
            local.Columns.Add("OverOnTime");
            local.Columns.Add("OverOffTime");
            local.Columns.Add("Reason");
            // A null input returns 0 before the insert, so nothing is written.
            if (dt == null) return 0;
            foreach (DataRow dr in dt.Rows)
            {
                string userName = Attendtime.Text(dr, "emp_no");
                string date = Attendtime.Text(dr, "ovt_date");
                // A row with an empty employee number or an empty date is skipped without error.
                if (userName.Length == 0 || date.Length == 0) continue;
                // The date is normalised to yyyy-MM-dd, while the time and reason columns pass
                // through as text. An unparseable date makes DateTime.Parse throw, which ends the
                // method before anything is inserted.
                local.Rows.Add(userName, DateTime.Parse(date).ToString("yyyy-MM-dd"), Attendtime.Text(dr, "ovt_ontime"),
                    Attendtime.Text(dr, "ovt_offtime"), Attendtime.Text(dr, "ovt_reason"));
            }
            // Runs even when every row was skipped, passing an empty table.
            AttendClass.InsertWorkAttendOverTime(local);
            // The count is the number of rows handed to the insert, not a figure the insert
            // reports back.
            return local.Rows.Count;
        }
    }
}
