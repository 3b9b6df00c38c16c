/*
 * Serves a point-of-sale client as a single class that is both an attendance report row and a
 * large set of SQL Server helpers. Each helper opens its own SqlConnection from the configured
 * connection string and runs a text command or stored procedure, most with a 360-second timeout.
 * It returns a DataTable, DataSet, scalar or affected-row count. The feature methods cover
 * attendance, stock counts, sales numbering, discounts, coupons, lottery and membership, and they
 * only build SQL text or parameter arrays before calling those helpers. SelectAttInfo turns
 * procedure rows into AttendClass objects and derives lateness, early leave, effective hours and
 * overtime through GetTime and GetTimeInfo. Upload bookkeeping reads the newest LastUploadNo of a
 * given type from dbo.Syslog so that only rows after it are picked.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using System.Windows.Forms;

namespace PosClient
{
    /// <summary>
    /// Each instance carries one attendance report row, and here only SelectAttInfo builds them.
    /// Most other members are static and share connString.
    /// </summary>
    public class AttendClass
    {
        /// <summary>
        /// Read once from the ConnectionString app setting when the type is initialised. Every
        /// helper below builds a fresh SqlConnection from it, so a change to the setting at run
        /// time has no effect while the process is running.
        /// </summary>
        public static readonly string connString = System.Configuration.ConfigurationSettings.AppSettings["ConnectionString"];

        /// <summary>
        /// ID
        /// </summary>
        private Int32 _id;

        /// <summary>
        /// 用户名
        /// </summary>
        private string _userName;

        /// <summary>
        /// 店铺名
        /// </summary>
        private string _shopName;

        /// <summary>
        /// 班次
        /// </summary>
        private string _shift;

        /// <summary>
        /// 日期
        /// </summary>
        private string _date;

        /// <summary>
        /// 上班时间
        /// </summary>
        private string _toWorkTime;

        /// <summary>
        /// 下班时间
        /// </summary>
        private string _offWorkTime;

        /// <summary>
        /// 实到
        /// </summary>
        private string _attendTime;

        /// <summary>
        /// 实离
        /// </summary>
        private string _signOffTime;

        /// <summary>
        /// 早退
        /// </summary>
        private string _zaoTui;

        /// <summary>
        /// 迟到
        /// </summary>
        private string _chiDao;

        /// <summary>
        /// 返工
        /// </summary>
        private string _isMiner;

        /// <summary>
        /// 引导
        /// </summary>
        private string _yinDao;

        /// <summary>
        /// ERP考勤
        /// </summary>
        private string _shiDao;

        /// <summary>
        /// 加班起点时间
        /// </summary>
        private string _overJaBan;

        /// <summary>
        /// 加班终点时间
        /// </summary>
        private string _overXiaBan;

        /// <summary>
        /// 加班起点
        /// </summary>
        private string _jaBanQD;

        /// <summary>
        /// 加班止点
        /// </summary>
        private string _jaBanQT;

        /// <summary>
        /// 加班
        /// </summary>
        private string _overTime;

        /// <summary>
        /// 加班原因
        /// </summary>
        private string _overTimeReson;

        /// <summary>
        /// 有效时间
        /// </summary>
        private string _effTime;


        /// <summary>
        /// 有效加班
        /// </summary>
        private string _effOverTime;

        #region Model

        /// <summary>
        /// ID
        /// </summary>
        public Int32 ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// 用户名
        /// </summary>
        public string UserName
        {
            // In rows built by SelectAttInfo this holds the CnName column, not the UserName key
            // that WorkAttendInfo rows are matched on.
            get { return _userName; }
            set { _userName = value; }
        }

        /// <summary>
        /// 店铺名
        /// </summary>
        public string ShopName
        {
            get { return _shopName; }
            set { _shopName = value; }
        }

        /// <summary>
        /// 班次
        /// </summary>
        public string Shift
        {
            get { return _shift; }
            set { _shift = value; }
        }

        /// <summary>
        /// 日期
        /// </summary>
        public string Date
        {
            // SelectAttInfo stores the StandordDate column here, reformatted as yyyy-MM-dd.
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// 上班时间
        /// </summary>
        public string ToWorkTime
        {
            // Kept exactly as the procedure returns it. SelectAttInfo passes it back into
            // DateTime.Parse, so it must be readable as a time whenever the actual times are
            // present.
            get { return _toWorkTime; }
            set { _toWorkTime = value; }
        }

        /// <summary>
        /// 下班时间
        /// </summary>
        public string OffWorkTime
        {
            get { return _offWorkTime; }
            set { _offWorkTime = value; }
        }

        /// <summary>
        /// 实到
        /// </summary>
        public string AttendTime
        {
            // Either empty or the arrival time as ToShortTimeString text, which follows the
            // current culture. Later comparisons reparse this text, so seconds are gone before any
            // span is computed.
            get { return _attendTime; }
            set { _attendTime = value; }
        }

        /// <summary>
        ///实离
        /// </summary>
        public string SignOffTime
        {
            get { return _signOffTime; }
            set { _signOffTime = value; }
        }

        /// <summary>
        /// 早退
        /// </summary>
        public string ZaoTui
        {
            // Filled from GetTime(SignOffTime, OffWorkTime). It holds an H:mm gap when sign-off
            // came before the scheduled end, and null otherwise.
            get { return _zaoTui; }
            set { _zaoTui = value; }
        }

        /// <summary>
        /// 迟到
        /// </summary>
        public string ChiDao
        {
            // Filled from GetTime(ToWorkTime, AttendTime). It holds an H:mm gap when arrival was
            // after the scheduled start, and null otherwise, including when no arrival was
            // recorded.
            get { return _chiDao; }
            set { _chiDao = value; }
        }

        /// <summary>
        /// 返工
        /// </summary>
        public string IsMiner
        {
            // Set to √ when a shift is scheduled but neither arrival nor sign-off exists, and set
            // to null when no shift is scheduled. In every other case it is never assigned and
            // keeps the default null.
            get { return _isMiner; }
            set { _isMiner = value; }
        }

        /// <summary>
        /// 引导
        /// </summary>
        public string YinDao
        {
            get { return _yinDao; }
            set { _yinDao = value; }
        }

        /// <summary>
        /// ERP考勤
        /// </summary>
        public string ShiDao
        {
            // Set to √ when at least one of arrival or sign-off exists, and to null when both are
            // empty.
            get { return _shiDao; }
            set { _shiDao = value; }
        }

        /// <summary>
        /// 加班起点时间
        /// </summary>
        public string OverJaBan
        {
            get { return _overJaBan; }
            set { _overJaBan = value; }
        }

        /// <summary>
        /// 加班终点时间
        /// </summary>
        public string OverXiaBan
        {
            get { return _overXiaBan; }
            set { _overXiaBan = value; }
        }

        /// <summary>
        /// 加班起点
        /// </summary>
        public string JaBanQD
        {
            // Forced to 00:00 when the planned overtime start is 00:00. Otherwise it is the
            // JaBanQD column in short-time form, or empty.
            get { return _jaBanQD; }
            set { _jaBanQD = value; }
        }

        /// <summary>
        /// 加班止点
        /// </summary>
        public string JaBanQT
        {
            // Forced to 24:00 when the planned end is 24:00. SelectAttInfo only hands that value
            // to GetTimeInfo as its second argument, which maps it to midnight.
            get { return _jaBanQT; }
            set { _jaBanQT = value; }
        }

        /// <summary>
        /// 加班
        /// </summary>
        public string OverTime
        {
            // An H:mm value from GetTimeInfo in which minutes under 30 show as 00. It is null when
            // any overtime time is missing or the span is not positive.
            get { return _overTime; }
            set { _overTime = value; }
        }

        /// <summary>
        /// 加班原因
        /// </summary>
        public string OverTimeReson
        {
            get { return _overTimeReson; }
            set { _overTimeReson = value; }
        }

        /// <summary>
        /// 有效时间
        /// </summary>
        public string EffTime
        {
            // The hours worked inside the scheduled shift. It is set only when both arrival and
            // sign-off exist and is otherwise left null.
            get { return _effTime; }
            set { _effTime = value; }
        }

        /// <summary>
        /// 有效加班
        /// </summary>
        public string EffOverTime
        {
            get { return _effOverTime; }
            set { _effOverTime = value; }
        }

        #endregion Model

        /// <summary>
        /// 根据员工表中的员工信息，填充考勤信息表，如果员工几日发生变化则更新考勤信息表信息
        /// </summary>
        public void GetEmployeeData()
        {
            // Lists employees with a non-empty CnName. The scalar subquery returns one shop name,
            // and that same name is attached to every employee row.
            string sqlUserName = "select distinct UserName,ID,CnName,(select top 1 Name from dbo.Shop where Name <>'')as ShopName from dbo.Employee where CnName<>'' ";
            string sqlDetail = "select UserName from dbo.WorkAttendInfo";

            DataTable dtEmployee = ExecuteDataTable(sqlUserName);
            // Only the row count of this result is used. It chooses between inserting every
            // employee directly and looking each one up.
            DataTable dtFind = ExecuteDataTable(sqlDetail);

            for (int i = 0; i < dtEmployee.Rows.Count; i++)
            {
                // An empty WorkAttendInfo table means nothing can match, so each employee is
                // inserted without a lookup.
                if (dtFind.Rows.Count < 1)
                {
                    // ID is parsed from its text form with int.Parse, so a NULL ID, whose text is
                    // empty, throws and stops the sync part-way.
                    InsertDataInfo(int.Parse(dtEmployee.Rows[i]["ID"].ToString()), dtEmployee.Rows[i]["UserName"].ToString(), dtEmployee.Rows[i]["CnName"].ToString(), dtEmployee.Rows[i]["ShopName"].ToString());
                }
                else
                {
                    // Each pass repeats the same lookup for employee i. A missing employee is
                    // therefore inserted on the first pass, then found and updated with the same
                    // values on any further pass.
                    for (int j = 0; j < dtFind.Rows.Count; j++)
                    {
                        string sqlFind = "select * from dbo.WorkAttendInfo where UserName= @UserName";
                        // A new parameter array is built on every pass because a SqlParameter
                        // already held by one command's collection cannot be added to another.
                        SqlParameter[] findParms = { new SqlParameter("@UserName", dtEmployee.Rows[i]["UserName"].ToString()) };
                        DataTable dtFindSome = ExecuteDataTable(sqlFind, findParms, CommandType.Text);
                        if (dtFindSome.Rows.Count < 1)
                        {
                            InsertDataInfo(int.Parse(dtEmployee.Rows[i]["ID"].ToString()), dtEmployee.Rows[i]["UserName"].ToString(), dtEmployee.Rows[i]["CnName"].ToString(), dtEmployee.Rows[i]["ShopName"].ToString());
                        }
                        else
                        {
                            // Refreshes EmpID, CnName and ShopName on every WorkAttendInfo row
                            // that has this UserName.
                            UpdateDataInfo(int.Parse(dtEmployee.Rows[i]["ID"].ToString()), dtEmployee.Rows[i]["UserName"].ToString(), dtEmployee.Rows[i]["CnName"].ToString(), dtEmployee.Rows[i]["ShopName"].ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 执行带参数的select查询并返回查询的datatable
        /// </summary>
        /// <param name="cmdText">select查询语句</param>
        /// <param name="parms">查询所带的参数</param>
        /// <param name="cmdtype">操作命令的类型</param>
        /// <returns>返回查询的datatable</returns>
        public static DataTable ExecuteDataTable(string cmdText, SqlParameter[] parms, CommandType cmdtype)
        {
            // Returned even when the query yields no rows, so callers check Rows.Count instead of
            // testing for null.
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                // Fill opens and closes the connection itself. The using block disposes the
                // connection even if Fill throws.
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = cmdtype;
                // 360 seconds is far above the provider's 30-second default, which gives
                // long-running procedures room to finish.
                da.SelectCommand.CommandTimeout = 360;
                // Null means the command has no parameters. Output parameters in the array keep
                // their values after Fill, which is how the paging methods read @iRowCount.
                if (parms != null)
                {
                    da.SelectCommand.Parameters.AddRange(parms);
                }
                da.Fill(dt);
                conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// 执行select查询并返回查询的datatable
        /// </summary>
        /// <param name="cmdText">select查询语句</param>
        /// <returns>返回查询的datatable</returns>
        public static DataTable ExecuteDataTable(string cmdText)
        {
            DataTable dt = new DataTable();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                // Behaves like the parameterised overload but always runs plain text with no
                // parameters. Any value must therefore already be written into cmdText, as
                // GetDataByID and GetUPNO do.
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = CommandType.Text;
                da.SelectCommand.CommandTimeout = 360;
                da.Fill(dt);
                conn.Close();
            }
            return dt;
        }

        /// <summary>
        /// 执行带参数的数据库操作（增删改）命令
        /// </summary>
        /// <param name="sqlcmd">包含参数化的数据库操作命令</param>
        /// <param name="paras">数据库操作命令的参数数组</param>
        /// <returns>返回int结果集</returns>
        public static int ExecuteSql(string sqlcmd, params SqlParameter[] paras)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlCommand cmd = new SqlCommand(sqlcmd, conn);
                // A newly constructed connection is closed, so it is opened here. No command
                // timeout is set, so the provider default applies instead of 360 seconds.
                if (conn.State == ConnectionState.Closed)
                {
                    conn.Open();
                }
                // Calling with no parameters gives an empty array rather than null, so the loop
                // simply runs zero times.
                foreach (SqlParameter para in paras)
                {
                    cmd.Parameters.Add(para);
                }
                // Returns the count reported by ExecuteNonQuery. UpdateByID, UpdateSingle and
                // UpdateSingle1 treat any positive count as success.
                int rowsAffected = cmd.ExecuteNonQuery();
                conn.Close();
                return rowsAffected;
            }
        }

        /// <summary>
        /// 执行带参数的查询首行的方法
        /// </summary>
        /// <param name="cmdText">查询语句</param>
        /// <param name="cmdtype">查询类型</param>
        /// <returns>返回查询首行</returns>
        public static DataRow ExecuteFirstRow(string cmdText, CommandType cmdtype)
        {
            // Stays null when the query returns no rows, and that is how callers detect an empty
            // result.
            DataRow dr = null;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                DataTable dt = new DataTable();
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = cmdtype;
                da.SelectCommand.CommandTimeout = 360;
                da.Fill(dt);
                if (dt.Rows.Count > 0)
                {
                    // The row still belongs to the local DataTable, so its columns stay readable
                    // after the connection closes.
                    dr = dt.Rows[0];
                }
                conn.Close();
            }
            return dr;
        }


        /// <summary>
        /// 考勤信息表插入方法
        /// </summary>
        public void InsertDataInfo(int EmpID, string UserName, string CnName, string ShopName)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlCommand cmd = null;
                // FingerTemp and RDate are written as NULL, so a new row carries only the employee
                // and shop columns.
                cmd = new SqlCommand("Insert into dbo.WorkAttendInfo(EmpID,UserName,CnName ,ShopName,FingerTemp,RDate)values(@EmpID,@UserName,@CnName,@ShopName,@FingerTemp,@RDate)", conn);
                cmd.Parameters.Add("@EmpID", SqlDbType.Int).Value = EmpID;
                cmd.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName;
                cmd.Parameters.Add("@CnName", SqlDbType.NVarChar).Value = CnName;
                cmd.Parameters.Add("@ShopName", SqlDbType.NVarChar).Value = ShopName;
                cmd.Parameters.Add("@FingerTemp", SqlDbType.NVarChar).Value = DBNull.Value;
                cmd.Parameters.Add("@RDate", SqlDbType.DateTime).Value = DBNull.Value;

                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                // Opened just before execution. If ExecuteNonQuery throws, the using block still
                // disposes the connection.
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }


        /// <summary>
        /// 考勤信息表更新方法
        /// </summary>
        public void UpdateDataInfo(int EmpID, string UserName, string CnName, string ShopName)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlCommand cmd = null;
                // UserName is the match key and the one value never changed here. Every row with
                // that name gets the new EmpID, CnName and ShopName.
                cmd = new SqlCommand("update WorkAttendInfo set EmpID=@EmpID,CnName=@CnName,ShopName=@ShopName where UserName=@UserName ", conn);
                cmd.Parameters.Add("@EmpID", SqlDbType.Int).Value = EmpID;
                cmd.Parameters.Add("@UserName", SqlDbType.NVarChar).Value = UserName;
                cmd.Parameters.Add("@CnName", SqlDbType.NVarChar).Value = CnName;
                cmd.Parameters.Add("@ShopName", SqlDbType.NVarChar).Value = ShopName;

                if (conn.State == ConnectionState.Open)
                {
                    conn.Close();
                }
                conn.Open();
                cmd.ExecuteNonQuery();
                conn.Close();
            }
        }

        /// <summary>
        /// 根据店铺名、员工姓名和日期区间查询打印员工考勤信息
        /// </summary>
        public static List<AttendClass> SelectAttInfo(string DepName, string Name, string startdate, string enddate)
        {
            // Builds one AttendClass per row of WorkAttendInfo_select, filtered by shop, name and
            // date range. All derived columns are computed here in C#.
            List<AttendClass> dataList = new List<AttendClass>();

            // The date bounds are passed as the caller's strings, and the procedure interprets
            // them.
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@ShopName",DepName),
                                   new SqlParameter("@Name",Name),
                                   new SqlParameter("@beginDate",startdate),
                                   new SqlParameter("@endDate",enddate),
                                   
                               };
            DataTable dt = ExecuteDataTable("WorkAttendInfo_select", parms, CommandType.StoredProcedure);
            foreach (DataRow row in dt.Rows)
            {
                AttendClass data = new AttendClass();
                data.UserName = row["CnName"].ToString();
                data.ShopName = row["ShopName"].ToString();
                // Throws if StandordDate is NULL or cannot be parsed, which aborts the whole
                // report rather than skipping the row.
                data.Date = DateTime.Parse(row["StandordDate"].ToString()).ToString("yyyy-MM-dd");
                data.Shift = row["Shift"].ToString();
                data.ToWorkTime = row["ToWorkTime"].ToString();
                data.OffWorkTime = row["OffWorkTime"].ToString();
                // Reduced to hours and minutes in the current culture's short-time form, while an
                // empty column stays empty. GetTime and GetTimeInfo later reparse this text.
                data.AttendTime = row["AttendTime"].ToString() == "" ? "" : DateTime.Parse(row["AttendTime"].ToString()).ToShortTimeString();
                data.SignOffTime = row["SignOffTime"].ToString() == "" ? "" : DateTime.Parse(row["SignOffTime"].ToString()).ToShortTimeString();
                // Effective time needs both ends of the actual attendance. If either is missing,
                // EffTime stays null.
                if (data.AttendTime.Trim().Length != 0 && data.SignOffTime.Trim().Length != 0)
                {
                    TimeSpan TsTWT;
                    TimeSpan TsOWT;
                    TimeSpan TsAT;
                    TimeSpan TsSot;
                    // DateTime.Parse places a bare time on today's date, so all four spans share
                    // one date and compare as times of day.
                    TsTWT = new TimeSpan(DateTime.Parse(data.ToWorkTime).Ticks);
                    TsOWT = new TimeSpan(DateTime.Parse(data.OffWorkTime).Ticks);
                    TsAT = new TimeSpan(DateTime.Parse(data.AttendTime).Ticks);
                    TsSot = new TimeSpan(DateTime.Parse(data.SignOffTime).Ticks);
                    // The effective window runs from the later of the scheduled start and arrival
                    // to the earlier of the scheduled end and sign-off. For a 09:00-18:00 shift,
                    // arriving 09:10 and leaving 17:40 gives GetTimeInfo(09:10, 17:40) = 8:30.
                    // Arriving 08:50 and leaving 18:20 gives GetTimeInfo(09:00, 18:00) = 9:00.
                    if (TsAT > TsTWT)
                    {
                        if (TsSot > TsOWT)
                        {
                            data.EffTime = GetTimeInfo(data.AttendTime, data.OffWorkTime);
                        }
                        else
                        {
                            data.EffTime = GetTimeInfo(data.AttendTime, data.SignOffTime);
                        }
                    }
                    else
                    {
                        if (TsSot > TsOWT)
                        {
                            data.EffTime = GetTimeInfo(data.ToWorkTime, data.OffWorkTime);
                        }
                        else
                        {
                            data.EffTime = GetTimeInfo(data.ToWorkTime, data.SignOffTime);
                        }
                    }
                }
                // Tests the raw column, not the formatted property, and stays null when no arrival
                // was recorded. With a 09:00 start and a 09:07 arrival, GetTime(09:00, 09:07)
                // gives 0:07.
                data.ChiDao = row["AttendTime"].ToString().Trim().Length == 0 ? null : GetTime(data.ToWorkTime, data.AttendTime);
                // Early leave is the gap from sign-off to the scheduled end. A 17:45 sign-off
                // against an 18:00 end gives 0:15, while signing off at or after 18:00 gives null.
                data.ZaoTui = row["SignOffTime"].ToString().Trim().Length == 0 ? null : GetTime(data.SignOffTime, data.OffWorkTime);
                // Starts as √ and is cleared below only when no shift is scheduled at all.
                data.YinDao ="√";
                if (data.AttendTime.Length != 0 || data.SignOffTime.Length != 0)
                {
                    data.ShiDao = "√";
                }
                else
                {
                    data.ShiDao = null;
                }
                // An empty scheduled start and end means there is no shift that day, so YinDao and
                // IsMiner are both cleared. Otherwise, a shift with no attendance record at all
                // marks IsMiner with √.
                if (data.ToWorkTime.Trim().Length == 0 && data.OffWorkTime.Trim().Length == 0)
                {
                    data.YinDao = null;
                    data.IsMiner = null;
                }
                else if (data.AttendTime.Length == 0 && data.SignOffTime.Length == 0)
                {
                    data.IsMiner = "√";
                }
                // The planned overtime bounds are kept as raw column text because they are
                // compared against the literals 00:00 and 24:00.
                data.OverJaBan = row["OverOnTime"].ToString();
                data.OverXiaBan = row["OverOffTime"].ToString();
                // A planned start of 00:00 pins the actual start to 00:00, whatever the JaBanQD
                // column holds.
                if (data.OverJaBan == "00:00")
                {
                    data.JaBanQD = "00:00";
                }
                else
                {
                    data.JaBanQD = row["JaBanQD"].ToString() == "" ? "" : DateTime.Parse(row["JaBanQD"].ToString()).ToShortTimeString();
                }
                // A planned end of 24:00 pins the actual end to 24:00, which GetTimeInfo reads as
                // the end of the day.
                if (data.OverXiaBan == "24:00")
                {
                    data.JaBanQT = "24:00";
                }
                else
                {
                    data.JaBanQT = row["JaBanQT"].ToString() == "" ? "" : DateTime.Parse(row["JaBanQT"].ToString()).ToShortTimeString();
                }
                // Overtime is computed only when all four overtime times are non-empty. Otherwise
                // OverTime stays null.
                if (data.OverJaBan.Trim().Length != 0 && data.OverXiaBan.Trim().Length != 0 && data.JaBanQD.Trim().Length != 0 && data.JaBanQT.Trim().Length != 0)
                {
                    // Counting starts at the later of the actual and planned start and stops at
                    // the earlier of the actual and planned end. With a planned 18:00-21:00 and an
                    // actual 18:20-21:30, GetTimeInfo(18:20, 21:00) gives 2:40. With an actual
                    // 17:50-20:10, GetTimeInfo(18:00, 20:10) gives 2:00, because 10 minutes is
                    // under 30.
                    if (DateTime.Parse(data.JaBanQD) > DateTime.Parse(data.OverJaBan))//加班确定开始时间大于计划加班开始时间
                    {
                        // The != 24:00 test comes first so DateTime.Parse is never given 24:00.
                        // When the planned end is 24:00, the actual end is used, which is also
                        // 24:00, and GetTimeInfo maps it to midnight.
                        if (data.OverXiaBan != "24:00" && DateTime.Parse(data.JaBanQT) > DateTime.Parse(data.OverXiaBan))//加班确定的结束时间大于计划结束时间
                        {
                            data.OverTime = GetTimeInfo(data.JaBanQD ,data.OverXiaBan);
                        }
                        else//加班确定的结束时间不大于计划结束时间
                        {
                            data.OverTime = GetTimeInfo(data.JaBanQD, data.JaBanQT);
                        }
                    }
                    else//加班确定开始时间不大于计划加班开始时间
                    {
                        if (data.OverXiaBan != "24:00" && DateTime.Parse(data.JaBanQT) > DateTime.Parse(data.OverXiaBan))//加班确定的结束时间大于计划结束时间
                        {
                            data.OverTime = GetTimeInfo(data.OverJaBan, data.OverXiaBan);
                        }
                        else
                        {
                            data.OverTime = GetTimeInfo(data.OverJaBan, data.JaBanQT);
                        }
                    }
                }
                // The reason is copied unchanged. Rows are added in the order the procedure
                // returns them.
                data.OverTimeReson = row["ReaSon"].ToString();
                dataList.Add(data);
            }
            return dataList;
        }

        /// <summary>
        /// 执行类型为增删改的操作，并返回影响行数
        /// </summary>
        /// <param name="cmdText">操作语句</param>
        /// <param name="cmdtype">操作类型</param>
        /// <returns>返回影响的行数</returns>
        public static int ExecuteNonQuery(string cmdText, CommandType cmdtype)
        {
            int i;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                // Takes no parameters, so any values must already be in cmdText. It returns the
                // affected-row count reported by the server.
                SqlCommand cmd = new SqlCommand(cmdText, conn);
                cmd.CommandType = cmdtype;
                cmd.CommandTimeout = 360;
                conn.Open();
                i = cmd.ExecuteNonQuery();
                conn.Close();
            }
            return i;
        }

        /// <summary>
        /// 计算时间差
        /// </summary>
        public static string GetTime(string Ts1, string Ts2)
        {
            // Null answers both blank input and no positive gap, so callers cannot tell those two
            // cases apart.
            string s = null;
            if ((Ts1.Trim().Length == 0) || (Ts2.Trim().Length == 0))
            {
                return (s);
            }
            TimeSpan start, end, diff;

            // Both strings get today's date from DateTime.Parse, so their ticks compare as times
            // of day. Text that does not parse throws FormatException.
            start = new TimeSpan(DateTime.Parse(Ts1).Ticks);
            end = new TimeSpan(DateTime.Parse(Ts2).Ticks);
            // Only a strictly later second time yields a result, and an equal or earlier one gives
            // null. GetTime(09:00, 10:05) gives 1:05, while GetTime(10:05, 09:00) gives null.
            if (end > start)
            {
                diff = start.Subtract(end).Duration();
                // Hours are not padded but minutes always have two digits, so a 65-minute gap
                // prints as 1:05.
                s = diff.Hours.ToString() + ":" + diff.Minutes.ToString("00");
            }
            return (s);
        }

        /// <summary>
        /// 加班计算方法
        /// </summary>
        public static string GetTimeInfo(string Ts1, string Ts2)
        {
            // Uses the same null conventions as GetTime: blank input or a span that is not
            // positive gives null.
            string s = null;
            if ((Ts1.Trim().Length == 0) || (Ts2.Trim().Length == 0))
            {
                return (s);
            }
            TimeSpan start, end, diff;

            start = new TimeSpan(DateTime.Parse(Ts1).Ticks);
            // Only the second argument may be 24:00, and it becomes the start of tomorrow so a
            // span can run up to midnight. For example, 22:00 to 24:00 gives 2:00.
            end = Ts2 == "24:00" ? new TimeSpan(DateTime.Today.AddDays(1).Ticks) : new TimeSpan(DateTime.Parse(Ts2).Ticks);
            // Both strings are parsed onto the same calendar day ("24:00", overtime planned to end
            // at midnight, onto the end of it), so the tick comparison is effectively a
            // time-of-day comparison.
            if (end > start)
            {
                diff = start.Subtract(end).Duration();
                // Minutes under 30 drop to 00, while 30 or more are kept, so 2:29 becomes 2:00 and
                // 2:45 stays 2:45. Hours also drops whole days, so 00:00 to 24:00 prints as 0:00.
                s = diff.Hours.ToString() + ":" + (diff.Minutes >= 30 ? diff.Minutes.ToString() : "00");
            }
            return (s);
        }

        /// <summary>
        /// 执行查询，并返回查询所返回的结果集中第一行的第一列。
        /// </summary>
        /// <param name="cmdText">查询结果集合语句</param>
        /// <returns>结果集中的第一行第一列的值</returns>
        public static object ExecuteScalar(string cmdText)
        {
            object result;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, conn);
                cmd.CommandType = CommandType.Text;
                cmd.CommandTimeout = 360;
                conn.Open();
                result = cmd.ExecuteScalar();
                conn.Close();
            }
            // ExecuteScalar yields null for an empty result and DBNull for a NULL value. Both come
            // back as null, so callers test for null only.
            if (result != DBNull.Value)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// 执行带参数的查询，并返回查询所返回的结果集中第一行的第一列。
        /// </summary>
        /// <param name="cmdText">查询结果集合语句</param>
        /// <returns>结果集中的第一行第一列的值</returns>
        public static object ExecuteScalar(string cmdText, SqlParameter[] parms, CommandType cmdtype)
        {
            object result;
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlCommand cmd = new SqlCommand(cmdText, conn);
                cmd.CommandType = cmdtype;
                cmd.CommandTimeout = 360;
                // Null means no parameters. This overload also runs the insert and update
                // procedures below, which ignore the scalar it returns.
                if (parms != null)
                {
                    cmd.Parameters.AddRange(parms);
                }
                conn.Open();
                result = cmd.ExecuteScalar();
                conn.Close();
            }
            if (result != DBNull.Value)
            {
                return result;
            }
            return null;
        }

        /// <summary>
        /// 插入盘点数据，主表和明细表插入
        /// </summary>
        /// <param name="Info">盘点数据集合</param>
        /// <param name="Name">输入人</param>
        /// <param name="strDate">盘点单号生成日期</param>
        /// <param name="Dt">输入日期</param>
        /// <param name="Remark">备注</param>
        public static void InsertInventData(List<InventoryClass> Info, string Name, string strDate, string Dt, string Remark)
        {
            // The header goes in first because every detail row needs its new ID. If the procedure
            // returns nothing, InsertData yields 0 and the details are stored under 0.
            int MainID = InsertData(Name, strDate, Dt, Remark);
            int totalQty = 0;
            float totalAmount = 0.0f;

            // Each detail is written with its own call, and quantity and retail amount are summed
            // in the same pass.
            foreach (InventoryClass info in Info)
            {
                InsertInfo(info.ItemNum, info.Color, info.Size, info.Qty, info.RetailPrice, info.RetailAmount, MainID,info.str_no);

                totalQty += info.Qty;
                totalAmount += info.RetailAmount;
            }
            // The header totals are written last, from the sums of the rows just inserted, so they
            // cover only this call's list. An empty list leaves a header with zero quantity and
            // zero amount.
            UpdateData(MainID, totalQty, totalAmount);
        }

        /// <summary>
        /// 盘点主表插入
        /// </summary>
        public static int InsertData(string Name, string strDate, string dt, string Remark)
        {
            // @strDate receives only the first six characters of the trimmed text, so an
            // eight-character yyyyMMdd value keeps yyyyMM, and shorter text makes Substring throw.
            // dt must be readable by DateTime.Parse.
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@Single",Name ),
                                   new SqlParameter("@strDate",strDate.Trim().Substring(0,6) ),
                                   new SqlParameter("@DateTime",DateTime.Parse(dt)),
                                   new SqlParameter("@Remark",Remark )
                               };
            // The first column of the procedure's first result is taken as the new header ID. A
            // null from ExecuteScalar, meaning no row or NULL, becomes 0.
            object mainId = ExecuteScalar("Pro_InventoryMain_InsertData", parms, CommandType.StoredProcedure);
            if (mainId != null)
            {
                return int.Parse(mainId.ToString());
            }
            return 0;
        }

        /// <summary>
        /// 盘点明细表插入
        /// </summary>
        public static void InsertInfo(string ItemNum, string Color, string Size, int Qty, float RetailPrice, float RetailAmount, int InMainID,string str_no)
        {
            // Sends one parameter per detail column plus the header ID. The procedure's scalar
            // result is discarded.
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@ItemNum",ItemNum ),
                                   new SqlParameter("@Color",Color ),
                                   new SqlParameter("@Size",Size ),
                                   new SqlParameter("@Qty",Qty ),
                                   new SqlParameter("@RetailPrice",RetailPrice ),
                                   new SqlParameter("@RetailAmount",RetailAmount),
                                   new SqlParameter("@InMainID",InMainID ),
                                   new SqlParameter("@str_no",str_no )
                               };
            ExecuteScalar("Pro_InventoryInfo_InsertData", parms, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 盘点主表 修改盘点数量和金额
        /// </summary>
        /// <param name="Id">主表id</param>
        /// <param name="qty">盘点数量</param>
        /// <param name="amount">金额</param>
        public static void UpdateData(int Id, int qty, float amount)
        {
            // The names here must match those declared by Pro_InventoryMain_UpdateData exactly,
            // including @TotatAmount.
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@ID",Id),
                                   new SqlParameter("@TotalQty",qty ),
                                   new SqlParameter("@TotatAmount",amount )
                               };
            ExecuteScalar("Pro_InventoryMain_UpdateData", parms, CommandType.StoredProcedure);
        }

      
        /// <summary>
        /// 插入盘点数据，账物界面的主表和明细表的插入（账物盘点进行插入操作）
        /// </summary>
        /// <param name="Info">盘点数据集合</param>
        /// <param name="Name">输入人</param>
        /// <param name="strDate">盘点单号生成日期</param>
        /// <param name="Dt">输入日期</param>
        /// <param name="Remark">备注</param>
        public static void InsertInventCWData(List<InventoryClass> Info, string Name, string strDate, string Dt, string Remark)
        {
            // The number is derived rather than created by an insert. It is the most recent
            // upstrCW in dbo.CWJL by uptime plus one, or 1 when CWJL has no row or the value is
            // NULL.
            int MainID = 1;
            
            string strCW = "select top 1 upstrCW from dbo.CWJL order by uptime desc";
            object objCW = ExecuteScalar(strCW);
            if (objCW == null)
            {
                MainID = 1;
            }
            else
            {
                // A latest upstrCW of 41 makes every detail in this call use 42. Non-numeric text
                // makes int.Parse throw before any detail is written.
                MainID = int.Parse(objCW.ToString()) + 1;
            }
            int totalQty = 0;

            foreach (InventoryClass info in Info)
            {
                // Unlike InsertInventData, this method writes no header row and updates none. Only
                // the detail rows carry the derived number.
                InsertCWInfo(info.ItemNum, info.Color, info.Size, info.Qty, MainID, info.str_no);

                totalQty += info.Qty;
            }
            
        }
     
        /// <summary>
        /// 盘点明细表插入（账物盘点的明细表插入）
        /// </summary>
        public static void InsertCWInfo(string ItemNum, string Color, string Size, int Qty, int InMainID, string str_no)
        {
            // Has the same shape as InsertInfo but without the price columns, and it goes to a
            // different procedure.
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@ItemNum",ItemNum ),
                                   new SqlParameter("@Color",Color ),
                                   new SqlParameter("@Size",Size ),
                                   new SqlParameter("@Qty",Qty ),
                                   new SqlParameter("@InMainID",InMainID ),
                                   new SqlParameter("@str_no",str_no )
                               };
            ExecuteScalar("Pro_CWInfo_InsertData", parms, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 查询盘点日志主表
        /// </summary>
        /// <param name="choice">查询条件</param>
        /// <param name="keyText">查询的值</param>
        /// <param name="StartDate">盘点单的起始日期</param>
        /// <param name="EndDate">盘点单的结束日期</param>
        /// <param name="PageSize">每页显示行数</param>
        /// <param name="PageIndex">第几页</param>
        /// <param name="total">查询的总数</param>
        /// <returns>返回查询的结果集</returns>
        public static DataTable SelectInventMain(string choice, string keyText, string StartDate, string EndDate, int PageSize, int PageIndex, out int total)
        {
            // At most one filter is set, chosen by the choice label. A blank key or an unmatched
            // label leaves all three null, and ADO.NET omits a parameter whose value is null, so
            // the procedure's defaults apply.
            string NO = null;
            string ShopName = null;
            string Singer = null;
            if (choice == "单号")
            {
                NO = keyText.Trim() == "" ? (null) : (keyText.Trim());
            }
            else if (choice == "店铺名称")
            {
                ShopName = keyText.Trim() == "" ? (null) : (keyText.Trim());
            }
            else if (choice == "制单人")
            {
                Singer = keyText.Trim() == "" ? (null) : (keyText.Trim());
            }
            // Output parameter for the total matching row count used for paging. It is filled when
            // Fill runs the procedure.
            SqlParameter RetVal = new SqlParameter("@iRowCount", DbType.Int32);
            RetVal.Direction = ParameterDirection.Output;
            SqlParameter[] parms = {
                                   new SqlParameter("@Num",NO),
                                   new SqlParameter("@ShopName",ShopName),
                                   new SqlParameter("@Singer",Singer ),
                                   new SqlParameter("@StartDate",StartDate ),
                                   new SqlParameter("@EndDate",EndDate ),
                                   new SqlParameter("@PageSize",PageSize),
                                   new SqlParameter("@PageIndex",PageIndex),
                                   RetVal
                               };
            DataTable dt = ExecuteDataTable("Pro_InventoryMain_SelectData", parms, CommandType.StoredProcedure);
            // Read only after ExecuteDataTable returns, once the procedure has run and set the
            // output value.
            total = Convert.ToInt32(RetVal.Value);
            return dt;
        }

        /// <summary>
        /// 根据ID获取对应盘点单主表信息
        /// </summary>
        /// <param name="MainID">盘点单的id</param>
        /// <returns>返回datatable表</returns>
        public static DataTable GetDataByID(int MainID)
        {
            // MainID is an int, so concatenating it yields only an integer literal. Sname is the
            // single shop name the subquery returns, repeated on each header row.
            string strSql = "select *,(select top 1 Name from dbo.Shop where Name<>'' )as Sname  from dbo.InventoryMain where ID= " + MainID.ToString();
            return ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 根据盘点单id检索盘点单明细
        /// </summary>
        public static DataTable GetDetailDataByID(int MainID)
        {
            // Details link to their header through InMainID, the same value InsertInfo passes.
            string strSql = "select * from dbo.Inventory where InMainID= " + MainID.ToString();
            return ExecuteDataTable(strSql);
        }

        /// <summary>
        /// 修改盘点单注释内容
        /// </summary>
        /// <param name="MainID">盘点单id</param>
        /// <param name="Remark">备注内容</param>
        /// <returns>bool类型数据</returns>
        public static bool UpdateByID(int MainID, string Remark)
        {
            bool updated = false;
            // Remark is trimmed and passed as a parameter. The method returns true when at least
            // one header row changed and false for an unknown ID.
            string strSql = "update dbo.InventoryMain set Remark =@Remark where ID = " + MainID.ToString();
            int i = ExecuteSql(strSql, new SqlParameter("@Remark", Remark.Trim()));
            if (i > 0)
            {
                updated = true;
            }
            return updated;
        }

        /// <summary>
        /// 上传盘点单主表数据
        /// </summary>
        /// <param name="UploadNo">上传标识</param>
        /// <returns>返回dataset的数据集</returns>
        public static DataSet GetInvenMainData(string UploadNo)
        {
            SqlParameter[] parms = {
                                   new SqlParameter("@UploadNo",UploadNo )
                               };
            // Returns every result set the procedure produces as tables of one DataSet.
            return ExecuteDataSet("Pro_InventoryMain_UploadData", parms, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 上传盘点单明细表数据
        /// </summary>
        /// <param name="MainID">上传界面id（即盘点单主表id）</param>
        /// <returns>明细表数据集</returns>
        public static DataSet GetDetailData(int MainID)
        {
            SqlParameter[] parms = {
                                   new SqlParameter("@MainID",MainID )
                               };
            return ExecuteDataSet("Pro_InventoryInfo_UnloadData", parms, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 上传考勤明细数据
        /// </summary>
        /// <returns>考勤明细数据集</returns>
        public static DataSet GetAttendDetailData()
        {
            // Takes no parameters, so the procedure alone decides which attendance rows come back.
            return ExecuteDataSet("WorkAttendInfo_UploadDetailData", CommandType.StoredProcedure);
        }

        /// <summary>
        /// Same as GetAttendDetailData but runs the 2016 procedure.
        /// </summary>
        public static DataSet GetAttendDetailData2016()
        {
            return ExecuteDataSet("WorkAttendInfo_UploadDetailData2016", CommandType.StoredProcedure);
        }

        /// <summary>
        /// 记录上传盘点单主表最后的Id
        /// </summary>
        /// <param name="no">盘点单主表的id</param>
        public static void AddLastUploadNo(string no, int type)
        {
            // Fills a SysLog record with the number, the type tag, today's date with the time
            // cleared and the current user name. GetLastUploadNo looks up type 88 and
            // GetLastUploadNo1 looks up type 55 in dbo.Syslog.
            Melrorel.Pos.Data.Model.SysLog mdLog = new Melrorel.Pos.Data.Model.SysLog();
            mdLog.LastUploadNo = no;
            mdLog.Type = type;
            mdLog.LogInDate = DateTime.Now.Date;
            mdLog.UserId = CommonHelper.UserName;
            // Add is called on a second SysLog instance, with the filled record passed as its
            // argument.
            Melrorel.Pos.Data.Model.SysLog bllLog = new Melrorel.Pos.Data.Model.SysLog();
            bllLog.Add(mdLog);
        }

        /// <summary>
        /// 得到无标识带参数（参数和数据库中的名称一样）的dataset数据集
        /// </summary>
        public static DataSet ExecuteDataSet(string cmdText, CommandType cmdtype)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                // Adds no parameters, so it suits only commands that need none or whose parameters
                // all have defaults.
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = cmdtype;
                da.SelectCommand.CommandTimeout = 360;
                da.Fill(ds);
                conn.Close();
            }
            return ds;
        }

        /// <summary>
        /// 得到带参数（参数和数据库中的名称不一样）的dataset数据集
        /// </summary>
        public static DataSet ExecuteDataSet(string cmdText, SqlParameter[] parms, CommandType cmdtype)
        {
            DataSet ds = new DataSet();
            using (SqlConnection conn = new SqlConnection(connString))
            {
                SqlDataAdapter da = new SqlDataAdapter(cmdText, conn);
                da.SelectCommand.CommandType = cmdtype;
                da.SelectCommand.CommandTimeout = 360;
                // GetInvenMainData1 passes null here when there is no upload number, which gives
                // an unfiltered query.
                if (parms != null)
                {
                    da.SelectCommand.Parameters.AddRange(parms);
                }
                da.Fill(ds);
                conn.Close();
            }
            return ds;
        }

        /// <summary>
        /// 会员信息的查询
        /// </summary>
        /// <param name="vipNo">会员卡号</param>
        /// <param name="vipPhone">会员电话</param>
        /// <param name="vipMonth">会员生日月</param>
        /// <param name="PageSize">每页显示行数</param>
        /// <param name="PageIndex">第几页</param>
        /// <param name="Total">查询的总数</param>
        /// <returns>返回会员信息</returns>
        public static DataTable GetVIPInfoData(string vipNo, string vipPhone, string vipMonth, int PageSize, int PageIndex, out int Total)
        {
            SqlParameter RetVal = new SqlParameter("@iRowCount", DbType.Int32);
            RetVal.Direction = ParameterDirection.Output;
            // vipMonth is sent in the @IDCard slot. Empty strings are sent as empty values, while
            // null arguments would be omitted from the call.
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@CardNo",vipNo),
                                   new SqlParameter("@Phone",vipPhone),
                                   new SqlParameter("@IDCard",vipMonth),
                                   new SqlParameter("@PageSize",PageSize),
                                   new SqlParameter("@PageIndex",PageIndex),
                                   RetVal
                               };
            DataTable dt = ExecuteDataTable("UP_vipInfo_GetVipData_Select", parms, CommandType.StoredProcedure);
            // The total is read after the procedure has run, for the caller's paging.
            Total = Convert.ToInt32(RetVal.Value);
            return dt;
        }

        /// <summary>
        /// 查询出会员卡的详细信息
        /// </summary>
        /// <param name="VipNo">会员卡号</param>
        /// <returns>查询到的会员详细信息</returns>
        public static DataTable GetVIPDetailInfo(string VipNo)
        {
            SqlParameter[] parms = {
                                  new SqlParameter("@VipNo",VipNo)                             
                               };
            return ExecuteDataTable("UP_vipInfo_GetVipData_SelectByVipNo", parms, CommandType.StoredProcedure);
        }

        /// <summary>
        /// 上班考勤导入保存方法
        /// </summary>
        public static void InsertWorkAttendTime(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                try
                {
                    SqlParameter[] parms = {
                                   new SqlParameter("@Name",dt.Rows[i]["UserName"].ToString()),
                                   new SqlParameter("@ErpID",DateTime.Parse(dt.Rows[i]["StandordDate"].ToString())),
                                   new SqlParameter("@Area",dt.Rows[i]["ToWorkTime"].ToString()),
                               };
                    ExecuteScalar("", parms, CommandType.StoredProcedure);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 加班导入的保存方法
        /// </summary>
        public static void InsertWorkAttendOverTime(DataTable dt)
        {
            for (int i = 0; i < dt.Rows.Count; i++)
            {
               
                try
                {
                    // Rows are saved one call at a time, each on its own connection. The catch
                    // rethrows, so the first failing row stops the loop and the earlier rows stay
                    // saved.
                    SqlParameter[] parms = {
                                   new SqlParameter("@UserName",dt.Rows[i]["UserName"].ToString()),
                                   new SqlParameter("@OverDate",DateTime.Parse(dt.Rows[i]["OverDate"].ToString())),
                                   new SqlParameter("@OverOnTime",dt.Rows[i]["OverOnTime"].ToString()),
                                   new SqlParameter("@OverOffTime",dt.Rows[i]["OverOffTime"].ToString()),
                                   new SqlParameter("@Reason",dt.Rows[i]["Reason"].ToString())
                               };
                    ExecuteScalar("Pro_WorkAttendOverTime_Insert", parms, CommandType.StoredProcedure);
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// 根据条件查询销售数据
        /// </summary>
        /// <returns>返回表的内容</returns>
        public static DataTable SelectSalesInfo(string Num, string No, string Col, string Si, string StartTime, string EndTime, int PageSize, int PageIndex, out int total)
        {
            string strnum = null;
            string strno = null;
            string strcolor = null;
            string strsize = null;

            // Empty filters become null, so their parameters are omitted from the call and the
            // procedure's defaults apply. A null argument throws on Length.
            if (Num.Length > 0)
            {
                strnum = Num;
            }
            if (No.Length > 0)
            {
                strno = No;
            }
            if (Col.Length > 0)
            {
                strcolor = Col;
            }
            if (Si.Length > 0)
            {
                strsize = Si;
            }


            SqlParameter RetVal = new SqlParameter("@iRowCount", DbType.Int32);
            RetVal.Direction = ParameterDirection.Output;
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@Number",strnum),
                                   new SqlParameter("@ItemNo",strno),
                                   new SqlParameter("@Color",strcolor ),
                                   new SqlParameter("@Size",strsize ),
                                   new SqlParameter("@StartTime",StartTime ),
                                   new SqlParameter("@EndTime",EndTime ),
                                   new SqlParameter("@PageSize",PageSize),
                                   new SqlParameter("@PageIndex",PageIndex),
                                   RetVal
                               };
            DataTable dt = ExecuteDataTable("Pro_Sales_SelectDataInfo", parms, CommandType.StoredProcedure);
            // The total number of matching rows is set by the procedure and read after Fill,
            // independent of PageSize.
            total = Convert.ToInt32(RetVal.Value);
            return dt;
        }

        /// <summary>
        /// 从日志表获得盘点单主表的最后一个盘点单的id
        /// </summary>
        /// <returns>返回日志表的id</returns>
        public static string GetLastUploadNo()
        {
            // Takes the newest type-88 entry by ID. It returns an empty string when none exists or
            // the value is NULL.
            string strSql = "select  top 1 LastUploadNo from dbo.Syslog  where type=88 order by ID desc ";
            object lastNo = ExecuteScalar(strSql);
            if (lastNo == null)
            {
                return "";
            }
            else
            {
                return lastNo.ToString();
            }
        }

        /// <summary>
        /// 获得登入界面的盘点单主表中未上传的id
        /// </summary>
        /// <returns>盘点单主表中未上传的id</returns>
        public static DataTable GetUPNO()
        {
            string uploadNo = GetLastUploadNo();
            string strSql = "";
            // With no upload recorded yet, every MainID is pending. Otherwise only IDs greater
            // than the last uploaded one are returned, so a last upload of 120 returns MainID 121
            // and above.
            if (uploadNo.Trim().Length == 0)
            {
                strSql = "select MainID from dbo.InventoryMain";
                return ExecuteDataTable(strSql);
            }
            else
            {
                strSql = "select MainID from dbo.InventoryMain where MainID > @UploadNo";
                SqlParameter[] parms = { new SqlParameter("@UploadNo", uploadNo) };
                return ExecuteDataTable(strSql, parms, CommandType.Text);
            }
        }

        /// <summary>
        /// 得到表中门店的打折率
        /// </summary>
        /// <returns>打折率</returns>
        public static decimal GetDiscount()
        {
            // Reads Discount from the first row POS.dbo.Shop returns. A missing row or NULL gives
            // 0, and text that decimal.Parse cannot read throws.
            string strSql = " SELECT [Discount] FROM [POS].[dbo].[Shop] ";
            object discount = ExecuteScalar(strSql);
            if (discount == null)
            {
                return 0m;
            }
            else
            {
                return decimal.Parse(discount.ToString());
            }
        }

        /// <summary>
        /// 折扣导入的保存方法
        /// </summary>
        public bool AddDiscount(DataTable dt)
        {
            // Rows are handled in order. A row whose StartDate and EndDate pair already exists in
            // Agio is skipped, so importing the same periods again adds nothing.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Both cells must parse as dates, or the import stops at this row with the earlier
                // rows kept.
                DateTime startDate = DateTime.Parse(dt.Rows[i]["StartDate"].ToString());
                DateTime endDate = DateTime.Parse(dt.Rows[i]["EndDate"].ToString());
                string strSql = "SELECT * FROM [POS].[dbo].[Agio] where [StartDate] = @StartDate and [EndDate] = @EndDate";
                SqlParameter[] findParms = { new SqlParameter("@StartDate", startDate), new SqlParameter("@EndDate", endDate) };
                DataTable dtAgio = ExecuteDataTable(strSql, findParms, CommandType.Text);
                if (dtAgio.Rows.Count < 1)
                {
                    try
                    {
                        // The dates are parsed again from the same cells, and the discount goes
                        // through as text for the procedure to convert.
                        SqlParameter[] parms = {
                                   new SqlParameter("@StartDate",DateTime.Parse(dt.Rows[i]["StartDate"].ToString())),
                                   new SqlParameter("@EndDate",DateTime.Parse(dt.Rows[i]["EndDate"].ToString())),
                                   new SqlParameter("@Discount",dt.Rows[i]["Discount"].ToString())
                               };
                        ExecuteScalar("Pro_AgioAddDataInfo", parms, CommandType.StoredProcedure);
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                }
            }
            // Returns true whenever the loop completes. A failure surfaces as an exception instead
            // of false.
            return true;
        }

        /// <summary>
        /// 得到上次上传id（需要上传的销售单）
        /// </summary>
        public static DataTable GetSalesNo(string SalesNo)
        {
            string strSql = "";
            // An empty SalesNo lists every sale with flag 0. Otherwise only flag-0 sales with an
            // id greater than that sale's id are returned. If SalesNo does not exist, the subquery
            // gives NULL and no rows match.
            if (SalesNo.Trim().Length == 0)
            {
                strSql = "select [No] from dbo.Sales where flag =0 ";
                return ExecuteDataTable(strSql);
            }
            else
            {
                strSql = "select [No] from dbo.Sales where flag =0  and  [id]>(select [id] from dbo.Sales where [No] = @SalesNo)";
                SqlParameter[] parms = { new SqlParameter("@SalesNo", SalesNo) };
                return ExecuteDataTable(strSql, parms, CommandType.Text);
            }
        }

        /// <summary>
        /// 当天满足条件的折扣信息
        /// </summary>
        public static DataTable GetDiscountInfo(string time, string cargono)
        {
            string strSql = "";
            // Item is matched as a substring of the cargo number, so an empty cargono matches
            // every non-NULL item. The date window is inclusive at both ends and is compared
            // against the time string as given.
            strSql = "select [Item],Discount from [POS].[dbo].[Discount] where item  like '%' + @cargono + '%' and  [BeginDate]<=@time and @time<=[EndDate] and Flag ='打包销售' order by BeginDate,item";
            SqlParameter[] parms = { new SqlParameter("@cargono", cargono ?? ""), new SqlParameter("@time", time ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到价格折扣
        /// </summary>
        public static DataTable GetDiscountPrice(string time)
        {
            string strSql = "";
            // Uses the same inclusive window, limited to the direct-price flag and sorted by
            // BeginDate.
            strSql = "select  [Item],Discount from [POS].[dbo].[Discount] where [BeginDate]<=@time and @time<=[EndDate] and Flag ='直接售价' order by BeginDate";
            SqlParameter[] parms = { new SqlParameter("@time", time ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到混合销售的内容
        /// </summary>
        public static DataTable GetDiscountRecur(string time)
        {
            string strSql = "";
            // Sorted by Discount ascending, unlike the category lookups further down, which sort
            // descending.
            strSql = "select [Item],Discount from [POS].[dbo].[Discount] where [BeginDate]<=@time and @time<=[EndDate] and Flag ='混合销售'  order by Discount";
            SqlParameter[] parms = { new SqlParameter("@time", time ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到不同的类别和金额打折
        /// </summary>
        public static DataTable Getspecial(string sNo,string dtime)
        {
            // Matches the item exactly, returns every column and applies no flag filter.
            string strSql = "  select * from [POS].[dbo].[Discount] where [Item]= @sNo and [BeginDate]<=@dtime and @dtime<=[EndDate]";
            SqlParameter[] parms = { new SqlParameter("@sNo", sNo ?? ""), new SqlParameter("@dtime", dtime ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 上传考勤打卡数据
        /// </summary>
        /// <param name="UploadNo">上传标识</param>
        /// <returns>返回dataset的数据集</returns>
        public static DataSet GetInvenMainData1(string UploadNo)
        {
            string strSql = "";
            SqlParameter[] parms = null;
            // An empty UploadNo exports every punch row. Otherwise only rows whose OfficeAttTime
            // ID is greater than UploadNo are exported. off_no repeats the AreaNO subquery result
            // on each row, and the left join keeps punches that have no OfficeInfo match.
            if (UploadNo.Trim().Length == 0)
            {
                strSql ="select (select AreaNO from dbo.OfficeMain) as off_no,ErpID as emp_no,a.Name as emp_cname,ReDate as atten_date from dbo.OfficeAttTime as a left join dbo.OfficeInfo as b on a.InfoID=b.ID";
            }
            else
            {
                strSql = "select (select AreaNO from dbo.OfficeMain) as off_no,ErpID as emp_no,a.Name as emp_cname,ReDate as atten_date  from dbo.OfficeAttTime as a left join dbo.OfficeInfo as b on a.InfoID=b.ID where a.ID > @UploadNo";
                parms = new SqlParameter[] { new SqlParameter("@UploadNo", UploadNo) };
            }
            return ExecuteDataSet(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 从日志表获得盘点单主表的最后一个盘点单的id
        /// </summary>
        /// <returns>返回日志表的id</returns>
        public static string GetLastUploadNo1()
        {
            // Same as GetLastUploadNo but reads type 55 entries.
            string strSql = "select  top 1 LastUploadNo from dbo.Syslog  where type=55 order by ID desc ";
            object lastNo = ExecuteScalar(strSql);
            if (lastNo == null)
            {
                return "";
            }
            else
            {
                return lastNo.ToString();
            }
        }

        /// <summary>
        /// 得到退货单缓存列表
        /// </summary>
        public static List<Melrorel.Pos.Data.Model.Stock> GetReturnSales(string SaleNo)
        {
            string strSql = "select * from dbo.SaleDetail where SaleNo=@SaleNo";
            SqlParameter[] parms = { new SqlParameter("@SaleNo", SaleNo ?? "") };
            // Each SaleDetail row becomes a Stock model. Numeric columns are parsed only when
            // their text is non-empty, so NULL columns leave the model's defaults.
            DataTable dt = ExecuteDataTable(strSql, parms, CommandType.Text);
            List<Melrorel.Pos.Data.Model.Stock> allData = new List<Melrorel.Pos.Data.Model.Stock>();
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    Melrorel.Pos.Data.Model.Stock model = new Melrorel.Pos.Data.Model.Stock();
                    if (dr["ID"].ToString() != "")
                    {
                        model.ID = int.Parse(dr["ID"].ToString());
                    }
                    model.CargoNo = dr["CargoNo"].ToString();
                    model.Color = dr["Color"].ToString();
                    model.Size = dr["Size"].ToString();
                    if (dr["Price"].ToString() != "")
                    {
                        model.Price = decimal.Parse(dr["Price"].ToString());
                    }
                    if (dr["Quantity"].ToString() != "")
                    {
                        model.Quantity = int.Parse(dr["Quantity"].ToString());
                    }
                    if (dr["unitPoint"].ToString() != "")
                    {
                        // unitPoint maps to Point and ReceTotal maps to RcvTotal, because the
                        // table and model use different names.
                        model.Point = decimal.Parse(dr["unitPoint"].ToString());
                    }
                    if (dr["Total"].ToString() != "")
                    {
                        model.Total = decimal.Parse(dr["Total"].ToString());
                    }
                    if (dr["ReceTotal"].ToString() != "")
                    {
                        model.RcvTotal = decimal.Parse(dr["ReceTotal"].ToString());
                    }
                    if (dr["Agio"].ToString() != "")
                    {
                        model.Agio = decimal.Parse(dr["Agio"].ToString());
                    }
                    if (dr["totalPoint"].ToString() != "")
                    {
                        model.TotalPoint = decimal.Parse(dr["totalPoint"].ToString());
                    }
                    allData.Add(model);
                }
                return allData;
            }
            else
            {
                // No rows gives null rather than an empty list, so callers must test for null.
                return null;
            }
        }

        /// <summary>
        /// 得到退货物品信息
        /// </summary>
        public static DataTable GetReturnGoodInfo(string ItemNum, string Color, string Size)
        {
            // Builds a one-piece return line straight from stock. Agio and Quantity are fixed at
            // 1, Total and RcvTotal equal Price, and isnull(0,1) is 0, so Point comes back 0 for
            // any non-NULL Price.
            string strSql = " SELECT [Id],CargoNo,Color,Size,Price,1 as Agio ,1 as Quantity,Price*1 as Total,Price*1*1 as RcvTotal ,Price*1*isnull(0,1) as Point FROM stock where CargoNo=@ItemNum and Color=@Color and Size =@Size";
            SqlParameter[] parms = { new SqlParameter("@ItemNum", ItemNum ?? ""), new SqlParameter("@Color", Color ?? ""), new SqlParameter("@Size", Size ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 接货单查询
        /// </summary>
        public static DataTable SelectEntryInfo(string strNo,string strItem,string strColor,string strSize,string strStart,string strEnd,int PageSize, int PageIndex, out int total)
        {
            string NO = null;
            string CargoNo = null;
            string Color = null;
            string Size = null;
            // Empty filters become null and are left out of the procedure call, the same as in
            // SelectSalesInfo.
            if (strNo.Length > 0)
            {
                NO = strNo;
            }
            if (strItem.Length > 0)
            {
                CargoNo = strItem;
            }
            if (strColor.Length > 0)
            {
                Color = strColor;
            }
            if (strSize.Length > 0)
            {
                Size = strSize;
            }
            SqlParameter RetVal = new SqlParameter("@iRowCount", DbType.Int32);
            RetVal.Direction = ParameterDirection.Output;
            SqlParameter[] parms = {
                                   new SqlParameter("@NO",NO),
                                   new SqlParameter("@CargoNo",CargoNo),
                                   new SqlParameter("@Color",Color),
                                   new SqlParameter("@Size",Size ),
                                   new SqlParameter("@StartTime",strStart),
                                   new SqlParameter("@EndTime",strEnd),
                                   new SqlParameter("@PageSize",PageSize),
                                   new SqlParameter("@PageIndex",PageIndex),
                                   RetVal
                               };
            DataTable dt = ExecuteDataTable("Pro_Order_EntryInfo_select", parms, CommandType.StoredProcedure);
            // The total number of matching receipts is read after the procedure has filled the
            // table.
            total = Convert.ToInt32(RetVal.Value);
            return dt;
        }

        /// <summary>
        /// 得到主表信息
        /// </summary>
        public static DataTable GetOrderEntry(string Ch_Id)
        {
            // The header and its lines, fetched by GetOrderEntryDetail, share the Ch_Id key.
            string strSql = "select * from [POS].[dbo].[Order] where Ch_Id=@Ch_Id";
            SqlParameter[] parms = { new SqlParameter("@Ch_Id", Ch_Id ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到接货单明细信息
        /// </summary>
        public static DataTable GetOrderEntryDetail(string Ch_Id)
        {
            string strSql = "SELECT *  FROM [POS].[dbo].[OrderDetail] where Ch_Id=@Ch_Id";
            SqlParameter[] parms = { new SqlParameter("@Ch_Id", Ch_Id ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到当天不超过的最低折扣额
        /// </summary>
        public static decimal GetLowestDiscount()
        {
            decimal disc = 0.0m;
            // Today's date is written into the SQL as yyyy-MM-dd, and the first row whose range
            // covers today is used. The method returns 0 when no row does or the value is NULL.
            string strSql = "SELECT top 1 [LowestDiscount] FROM [POS].[dbo].[DiscountControl] where StartDate<='" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "' and EndDate>='" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "'";
            object lowest = ExecuteScalar(strSql);
            if (lowest != null)
            {
                disc = decimal.Parse(lowest.ToString().Trim());
            }
            return disc;
        }

        /// <summary>
        /// 得到当天的单号
        /// </summary>
        public static string GetSaleSingleNo(string shopNo)
        {
            string strNo = "";
            // The number is the shop code, then yyyyMMdd, then a five-digit sequence one above the
            // count of today's numbers. Shop S01 with three numbers already issued today gets
            // 00004 after the date.
            string currDate = DateTime.Now.ToString("yyyyMMdd");
            int iCount = GetCount(shopNo + currDate) + 1;
            strNo = shopNo + currDate + iCount.ToString("00000");

            // If the built number is already taken, the sequence is raised by one.
            if (Exists(strNo))
            {
                iCount = iCount + 1;
                strNo = shopNo + currDate + iCount.ToString("00000");
            }
            return strNo;
        }

        /// <summary>
        /// 得到当天的次数
        /// </summary>
        public static int GetCount(string no)
        {
            // Counts every Sales_Single row whose NO starts with the prefix, so the row count, not
            // the highest sequence, drives the next number.
            string strSql = "select ID,NO from Sales_Single where NO like @no + '%'";
            SqlParameter[] parms = { new SqlParameter("@no", no ?? "") };
            DataTable dt = ExecuteDataTable(strSql, parms, CommandType.Text);
            return dt.Rows.Count;
        }

        /// <summary>
        /// 判断是否存在
        /// </summary>
        public static bool Exists(string no)
        {
            string strSql = "select ID,NO from Sales_Single where NO = @no";
            SqlParameter[] parms = { new SqlParameter("@no", no ?? "") };
            DataTable dt = ExecuteDataTable(strSql, parms, CommandType.Text);
            if (dt.Rows.Count > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 添加一条打折销售保存为返回true 失败返回false
        /// </summary>
        public static bool InsertSaleSingle(string strno, decimal total, string saller, string remark, decimal rcvmoney, decimal totalmoney)
        {
            bool bln = true;
            try
            {
                // totalmoney fills both @Sumprice and @Totalmoney, and total goes to @Toltal.
                SqlParameter[] parms = {
                                   new SqlParameter("@NO",strno),                               
                                   new SqlParameter("@Toltal",total),
                                   new SqlParameter("@Sumprice",totalmoney),
                                   new SqlParameter("@Saller", saller),
                                   new SqlParameter("@Remark", remark),
                                   new SqlParameter("@Rcvmoney",rcvmoney),
                                   new SqlParameter("@Totalmoney",totalmoney)
                              };

                ExecuteScalar("Pro_Sales_Single_Insert", parms, CommandType.StoredProcedure);
            }
            catch (Exception)
            {
                // Any exception, including a connection failure, becomes false and is not
                // rethrown.
                bln = false;
            }
            return bln;
        }

        /// <summary>
        /// 如果插入成功副表的信息就返回true 失败返回false
        /// </summary>
        public static bool InsertDetailInfo(string SalesNo, DataTable dt)
        {
            bool bln = true;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // A failing row does not stop the loop. Later rows are still tried, and the method
                // returns false if any one failed.
                try
                {
                    // Flag is sent as 0 for every new detail row.
                    SqlParameter[] parms = {
                                   new SqlParameter("@SalesNo",SalesNo),
                                   new SqlParameter("@CargoNo",dt.Rows[i]["CargoNo"].ToString()),
                                   new SqlParameter("@Color",dt.Rows[i]["Color"].ToString()),
                                   new SqlParameter("@Size",dt.Rows[i]["Size"].ToString()),
                                   new SqlParameter("@Quantity",Chill.Framework.Common.Validator.ConvertInteger(dt.Rows[i]["Quantity"])),
                                   new SqlParameter("@Price",Chill.Framework.Common.Validator.ConvertToDecimal(dt.Rows[i]["Price"])),
                                   new SqlParameter("@Agio",Chill.Framework.Common.Validator.ConvertToDecimal(dt.Rows[i]["Agio"])),
                                   new SqlParameter("@Total",Chill.Framework.Common.Validator.ConvertToDecimal(dt.Rows[i]["Total"])),
                                   new SqlParameter("@ReceTotal",Chill.Framework.Common.Validator.ConvertToDecimal(dt.Rows[i]["ReceTotal"])),
                                   new SqlParameter("@Flag","0"),
                                };

                    ExecuteScalar("Pro_Sales_Single_Detail_Insert", parms, CommandType.StoredProcedure);
                }
                catch (Exception)
                {
                    bln = false;
                }
            }
            return bln;
        }

        /// <summary>
        /// 根据条件查询销售数据
        /// </summary>
        /// <returns>返回表的内容</returns>
        public static DataTable SelectSales_Single_Info(string Num, string No, string Col, string Si, string StartTime, string EndTime, int PageSize, int PageIndex, out int total)
        {
            string strnum = null;
            string strno = null;
            string strcolor = null;
            string strsize = null;

            // Follows the same empty-to-null filter rule as SelectSalesInfo but queries the
            // single-sale procedure.
            if (Num.Length > 0)
            {
                strnum = Num;
            }
            if (No.Length > 0)
            {
                strno = No;
            }
            if (Col.Length > 0)
            {
                strcolor = Col;
            }
            if (Si.Length > 0)
            {
                strsize = Si;
            }


            SqlParameter RetVal = new SqlParameter("@iRowCount", DbType.Int32);
            RetVal.Direction = ParameterDirection.Output;
            SqlParameter[] parms = {
                                   
                                   new SqlParameter("@Number",strnum),
                                   new SqlParameter("@ItemNo",strno),
                                   new SqlParameter("@Color",strcolor ),
                                   new SqlParameter("@Size",strsize ),
                                   new SqlParameter("@StartTime",StartTime ),
                                   new SqlParameter("@EndTime",EndTime ),
                                   new SqlParameter("@PageSize",PageSize),
                                   new SqlParameter("@PageIndex",PageIndex),
                                   RetVal
                               };
            DataTable dt = ExecuteDataTable("Pro_Sales_Single_SelectData", parms, CommandType.StoredProcedure);
            // The total number of matching rows is set by the procedure and read after Fill.
            total = Convert.ToInt32(RetVal.Value);
            return dt;
        }

        /// <summary>
        /// 根据单号返回其明细
        /// </summary>
        public static DataTable GetSingle(string SalesNo)
        {
            string strSql = "SELECT * FROM dbo.Sales_Single_Detail where SalesNo= @SalesNo";
            // SalesNo is trimmed before matching, and a null argument throws.
            SqlParameter[] parms = { new SqlParameter("@SalesNo", SalesNo.Trim()) };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 上传状态为1
        /// </summary>
        /// <param name="no">单号</param>
        /// <returns>bool类型数据</returns>
        public static bool UpdateSingle(string no)
        {
            bool updated = false;
            // Sets Flag to 1 for the matching number and returns true only when a row changed.
            string strSql = "update dbo.Sales_Single set Flag='1' where [NO]=@no";
            int i = ExecuteSql(strSql, new SqlParameter("@no", no ?? ""));
            if (i > 0)
            {
                updated = true;
            }
            return updated;
        }

        /// <summary>
        /// 材质上传状态改为1
        /// </summary>
        /// <param name="no">单号</param>
        /// <returns>bool类型数据</returns>
        public static bool UpdateSingle1(string no)
        {
            bool updated = false;
            // Same as UpdateSingle but for the Flag1 column.
            string strSql = "update dbo.Sales_Single set Flag1='1' where [NO]=@no";
            int i = ExecuteSql(strSql, new SqlParameter("@no", no ?? ""));
            if (i > 0)
            {
                updated = true;
            }
            return updated;
        }


        /// <summary>
        /// 得到表中外衣物品的折扣信息
        /// </summary>
        public static DataTable GetSameCategory_Coat(string strDatetime)
        {
            string strSql = "";
            //添加条件 日期
            strSql = "select [Item],Discount from [POS].[dbo].[Discount] where [BeginDate]<=@strDatetime and @strDatetime<=[EndDate] and Flag ='外衣類折扣' order by Discount desc";
            // The four category lookups share this shape and differ only in the Flag literal.
            // Results put the largest Discount first.
            SqlParameter[] parms = { new SqlParameter("@strDatetime", strDatetime ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到表中内衣物品的折扣信息
        /// </summary>
        public static DataTable GetSameCategory_Underwear(string strDatetime)
        {
            string strSql = "";
            //添加条件 日期
            strSql = "select [Item],Discount from [POS].[dbo].[Discount] where [BeginDate]<=@strDatetime and @strDatetime<=[EndDate] and Flag ='內衣類折扣' order by Discount desc";
            SqlParameter[] parms = { new SqlParameter("@strDatetime", strDatetime ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 内衣类的金额价格
        /// </summary>
        public static DataTable GetSameCategory_UnderAmount(string strDatetime)
        {
            string strSql = "";
            //添加条件 日期
            strSql = "select [Item],Discount from [POS].[dbo].[Discount] where [BeginDate]<=@strDatetime and @strDatetime<=[EndDate] and Flag ='內衣類折扣-金額' order by Discount desc";
            SqlParameter[] parms = { new SqlParameter("@strDatetime", strDatetime ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 外衣类的金额价格
        /// </summary>
        public static DataTable GetSameCategory_Amount(string strDatetime)
        {
            string strSql = "";
            //添加条件 日期
            strSql = "select [Item],Discount from [POS].[dbo].[Discount] where [BeginDate]<=@strDatetime and @strDatetime<=[EndDate] and Flag ='外衣類折扣-金額' order by Discount desc";
            SqlParameter[] parms = { new SqlParameter("@strDatetime", strDatetime ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到表中该型号的类别
        /// </summary>
        public static DataTable Getgd(string CargoNo)
        {
            // top 1 returns a single Category even when the cargo number has several stock rows.
            // An empty table means the cargo number is not in Stock.
            string strSql = "select top 1 [Category] from [POS].[dbo].[Stock] where [CargoNo]=@CargoNo";
            SqlParameter[] parms = { new SqlParameter("@CargoNo", CargoNo ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 得到满减信息
        /// </summary>
        public static DataTable GetFullPrice(string rDate)
        {
            // Returns every column of the matching rows, largest Discount first.
            string strSql = "select * from [POS].[dbo].[Discount] where [BeginDate]<=@rDate and @rDate<=[EndDate] and Flag ='满**减**' order by Discount desc";
            SqlParameter[] parms = { new SqlParameter("@rDate", rDate ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 根据微信端的收款账号为参数向CouponHd表和CouponDtl表生成相应数据
        /// </summary>
        /// <param name="Phone">手机号</param>
        /// <param name="Code">密码</param>
        /// <param name="Amount">金额</param>
        public static void InsertDataweixin(string Phone, string Code, decimal Amount)
        {
            // The default validity is today from midnight to midnight, so both bounds are the same
            // text.
            string SDate = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
            string DDate = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
            // Each letter found in Code replaces both bounds with a fixed window. The checks run
            // in this order with no else, so when Code holds several of these letters the last
            // matching check wins.
            if (Code.Contains("P"))
            {
                SDate = "2016-09-13";
                DDate = "2016-09-30";
            }
            if (Code.Contains("L"))
            {
                SDate = "2016-10-1";
                DDate = "2016-11-07";
            }
            if (Code.Contains("J"))
            {
                SDate = "2016-12-01";
                DDate = "2017-01-09";
            }
            if (Code.Contains("M"))
            {
                SDate = "2017-01-10";
                DDate = "2017-02-07";
            }
            if (Code.Contains("N"))
            {
                SDate = "2017-02-08";
                DDate = "2017-03-16";
            }
            if (Code.Contains("B"))
            {
                SDate = "2017-03-17";
                DDate = "2017-04-30";
            }
            if (Code.Contains("V"))
            {
                SDate = "2017-04-22";
                DDate = "2017-05-18";
            }
            if (Code.Contains("C"))
            {
                SDate = "2017-05-19";
                DDate = "2017-06-08";
            }
            if (Code.Contains("X"))
            {
                SDate = "2017-06-09";
                DDate = "2017-07-07";
            }
            if (Code.Contains("Z"))
            {
                SDate = "2017-08-02";
                DDate = "2017-09-30";
            }
            // Values are inserted by column position, so their order must match the CouponHd
            // column order. newid() fills the first column.
            string strSql = "insert into [POS].[dbo].[CouponHd] values (newid(),@Phone,@Code,@Amount,@SDate,@DDate,'')";
            ExecuteSql(strSql, new SqlParameter("@Phone", Phone ?? ""), new SqlParameter("@Code", Code), new SqlParameter("@Amount", Amount), new SqlParameter("@SDate", SDate), new SqlParameter("@DDate", DDate));
            // The header's CouponID is read back by phone and code. Rows[0] throws if nothing
            // matches, and when several headers match the first returned row is used.
            DataTable dt = GetID(Phone, Code);
            string strCouponID = dt.Rows[0]["CouponID"].ToString();
            // The detail code is the fixed digit prefix followed by Code.
            string strDtl = "88888888" + Code;
            // The detail gets a fixed status text and links to the header through @CouponID, so
            // the header insert must come first.
            string strSqlDtl = "insert into [POS].[dbo].[CouponDtl] values(newid(),@Phone,@Dtl,@Amount,'已激活','',@CouponID)";
            ExecuteSql(strSqlDtl, new SqlParameter("@Phone", Phone ?? ""), new SqlParameter("@Dtl", strDtl), new SqlParameter("@Amount", Amount), new SqlParameter("@CouponID", strCouponID));
        }

        /// <summary>
        /// 根据电话和密码去获得表的id
        /// </summary>
        public static DataTable GetID(string strPhone, string code)
        {
            // Returns every CouponID for that phone and PIN pair, or an empty table.
            string strSql = "select [CouponID] from [POS].[dbo].[CouponHd] where  [VipNo]=@Phone and PinNo=@Code";
            SqlParameter[] parms = { new SqlParameter("@Phone", strPhone ?? ""), new SqlParameter("@Code", code ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 判断是不是达到一定金额
        /// </summary>
        public static DataTable GetLoveData(string sNo)
        {
            // A row comes back only when the sale exists and its TotalMoney is above 1000, so an
            // empty table means no.
            string strSql = "select * from [POS].[dbo].[Sales] where [No]=@sNo and [TotalMoney]>1000";
            SqlParameter[] parms = { new SqlParameter("@sNo", sNo ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 获得代金券
        /// </summary>
        /// <param name="Iphone">手机号</param>
        public static DataTable GetIphone(string Iphone)
        {
            // In T-SQL LIKE, * is an ordinary character, so this picks coupons whose PinNo
            // contains an asterisk.
            string strSql ="SELECT * FROM [POS].[dbo].[CouponHd] where [VipNo]=@Iphone and [PinNo] like '%*%'";
            SqlParameter[] parms = { new SqlParameter("@Iphone", Iphone ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 获得代金券
        /// </summary>
        /// <param name="Iphone">手机号</param>
        public static DataTable GetIphone1(string Iphone)
        {

            string DeliveryDate = DateTime.Now.Date.ToString("yyyy-MM-dd");
            // The @ inside the quoted pattern is literal text, not a parameter. The query picks
            // coupons whose PinNo contains @ and whose DeliveryDate equals today's date string.
            string strSql = "SELECT * FROM [POS].[dbo].[CouponHd] where [VipNo]=@Iphone and [DeliveryDate]=@DeliveryDate and [PinNo] like '%@%'";
            SqlParameter[] parms = { new SqlParameter("@Iphone", Iphone ?? ""), new SqlParameter("@DeliveryDate", DeliveryDate) };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 加价购查询
        /// </summary>
        public static DataTable GetInfoData1(string cargo)
        {
            // Matches Item as a substring under the bundle flag with no date window, unlike
            // GetDiscountInfo.
            string strSql = "SELECT * FROM [POS].[dbo].[Discount] WHERE Item like '%' + @cargo + '%'  and flag='打包销售'";
            SqlParameter[] parms = { new SqlParameter("@cargo", cargo ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 判断是不是符合用折扣的条件
        /// </summary>
        public static DataTable getDaijin(string VipNo, string PinNo)
        {
            string strTime = "";
            try
            {
                // Today at midnight. If formatting fails, a message box is shown and the query
                // runs with an empty string.
                strTime = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString() + "时间获取有问题");
            }
            // A coupon qualifies when the phone and PIN match and today lies inclusively between
            // DeliveryDate and ExpiryDate. Only Memo is returned.
            string strSql = "select [Memo] FROM [POS].[dbo].[CouponHd] where PinNo= @PinNo and VipNo= @VipNo and  [DeliveryDate]<=@strTime and @strTime<=[ExpiryDate]";
            SqlParameter[] parms = { new SqlParameter("@PinNo", PinNo.Trim()), new SqlParameter("@VipNo", VipNo.Trim()), new SqlParameter("@strTime", strTime) };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 判断是不是符合用折扣的条件
        /// </summary>
        public static DataTable getDaijin2016(string VipNo, string PinNo)
        {
            string strTime = "";
            try
            {
                strTime = DateTime.Now.Date.ToString("yyyy-MM-dd HH:mm:ss");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString() + "时间获取有问题");
            }
            // Adds an inner join to CouponDtl on VipNo, so a header with no detail row for that
            // phone drops out. distinct collapses the repeats the join creates.
            string strSql = "select distinct [Memo] FROM [POS].[dbo].[CouponHd] inner join [POS].[dbo].[CouponDtl] on [CouponHd].VipNO=[CouponDtl].[VipNo] where [CouponHd].PinNo= @PinNo and [CouponHd].VipNo= @VipNo and  [CouponHd].[DeliveryDate]<=@strTime and @strTime<=[CouponHd].[ExpiryDate]";
            SqlParameter[] parms = { new SqlParameter("@PinNo", PinNo.Trim()), new SqlParameter("@VipNo", VipNo.Trim()), new SqlParameter("@strTime", strTime) };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 将条码图片保存到数据库
        /// </summary>
        public static void UpdateImage(byte[] Image, string strno)
        {
            string strSql = "update [POS].[dbo].[Sales] set Images=@Images where [No]= @No";
            // The byte array is passed unchanged to the Images column of the matching sale, and
            // the affected-row count is not checked.
            SqlParameter img = new SqlParameter("@Images", Image);
            SqlParameter no = new SqlParameter("@No", strno ?? "");
            ExecuteSql(strSql, new SqlParameter[] { img, no });
        }

        /// <summary>
        /// 读取数据库中的图片
        /// </summary>
        public static DataTable GetImageDate(string strno)
        {
            // Returns the Images column for the sale number, or an empty table when the number is
            // unknown.
            string strSql = "select Images from [POS].[dbo].[Sales] where [No]= @No";
            SqlParameter[] parms = { new SqlParameter("@No", strno ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }

        /// <summary>
        /// 插入抽奖的Pin
        /// </summary>
        public static bool InsertLotteryData(string SalesNo, string PinNo)
        {
            bool bln = false;
            string strSql = "";
            strSql = "update [POS].[dbo].[Sales] set PinNo=@PinNo where [No]=@SalesNo";
            try
            {
                // Returns true whenever ExecuteSql does not throw, even if no sale has that
                // number.
                ExecuteSql(strSql, new SqlParameter("@PinNo", PinNo ?? ""), new SqlParameter("@SalesNo", SalesNo ?? ""));
                bln = true;
            }
            catch (Exception)
            {
                bln = false;
            }
            return bln;
        }

        /// <summary>
        /// 更新会员状态，抽过奖后更新
        /// </summary>
        public static void UpdateVIPStatus(string VIPno)
        {
            // Status 1 is the value IsExistVIPStatus later filters on.
            string sql = "update [POS].[dbo].[vipInfo] set [Status]='1' where CardNo=@CardNo";
            try
            {
                ExecuteSql(sql, new SqlParameter("@CardNo", VIPno ?? ""));
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 判断是否存在PINID
        /// </summary>
        public static bool GetPinCode(string code)
        {
            bool found = false;
            DataTable dt = null;
            // Compares the first six characters of PinNo with code, so any sale whose PIN starts
            // with those characters counts as found.
            string strSql = "select * from [POS].[dbo].[Sales] where substring([PinNo],1,6) = @code";
            try
            {
                SqlParameter[] parms = { new SqlParameter("@code", code ?? "") };
                dt = ExecuteDataTable(strSql, parms, CommandType.Text);
                if (dt.Rows.Count > 0)
                {
                    found = true;
                }
            }
            catch (Exception)
            {
                throw;
            }
            return found;
        }

        /// <summary>
        /// 取得Pin码数据
        /// </summary>
        public static DataSet GetDataPin(string _pin)
        {
            // Returns the Lottery rows for an exact PIN match as a DataSet.
            string strSql = "select * from [POS].[dbo].[Lottery] where [PinNo] = @pin";
            try
            {
                SqlParameter[] parms = { new SqlParameter("@pin", _pin ?? "") };
                return ExecuteDataSet(strSql, parms, CommandType.Text);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 判断是否是金卡会员
        /// </summary>
        public static DataTable IsExistVIP(string CardNO)
        {
            // An empty table means the card is unknown or does not have the gold card type.
            string sql = "SELECT * FROM [POS].[dbo].[vipInfo] where [vip_cardtype]='金卡' and CardNo=@CardNo";
            try
            {
                SqlParameter[] parms = { new SqlParameter("@CardNo", CardNO ?? "") };
                return ExecuteDataTable(sql, parms, CommandType.Text);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 判断金卡会员的抽奖状态是否可以进行抽奖
        /// </summary>
        public static DataTable IsExistVIPStatus(string CardNO)
        {
            // Matches only gold cards whose Status is 1, the value UpdateVIPStatus sets.
            string sql = "SELECT * FROM [POS].[dbo].[vipInfo] where [vip_cardtype]='金卡' and [Status]='1' and CardNo=@CardNo";
            try
            {
                SqlParameter[] parms = { new SqlParameter("@CardNo", CardNO ?? "") };
                return ExecuteDataTable(sql, parms, CommandType.Text);
            }
            catch (Exception)
            {
                throw;
            }
        }

        public static DataTable get2015(string no)
        {
            // Today's date is embedded as yyyy-MM-dd text, and the item is passed as a parameter.
            // Every Discount row whose range covers today is returned.
            string strSql = "select Discount from dbo.Discount where Item=@no and  BeginDate<='" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "' and EndDate>='" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "' ";
            SqlParameter[] parms = { new SqlParameter("@no", no ?? "") };
            return ExecuteDataTable(strSql, parms, CommandType.Text);
        }
    }
}
