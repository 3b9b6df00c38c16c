/*
 * Drives the attendance forms the way a person would. Employees are inserted straight into the
 * database, a finger is enrolled on FrmFingerRegist and then placed on FrmFinger or FrmFinger1,
 * and the punches are read back with SQL. The forms' private controls (reader, shift box, info
 * label, camera) are reached by reflection through Field and PlaceFinger. The reader gives one
 * fixed template per finger number, so a finger enrolled as 7 must match 7, while finger 3,
 * enrolled by no test here, must match nothing. The report, stock-count and slip tests call
 * AttendClass's static methods directly and check what was stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Fingerprint attendance (FrmFingerRegist, FrmFinger, the report of AttendClass.SelectAttInfo) and
    /// AttendClass's stock count and discount-slip calls, against the SQL Server stand-in.
    /// </summary>
    [Collection("db")]
    public class AttendanceTests
    {
        // The test runner loads PosClient.exe from a shadow copy, where Mono looks for the matcher
        // (libmatch.so, the dllmap target) beside it: put it there too.
        static AttendanceTests()
        {
            // typeof(FrmFinger).Assembly.Location is the shadow-copy folder. The copy is skipped
            // when the file already exists there, since File.Copy without overwrite would throw.
            string to = Path.Combine(Path.GetDirectoryName(typeof(FrmFinger).Assembly.Location), "libmatch.so");
            if (!File.Exists(to)) File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "libmatch.so"), to);
        }

        static T Field<T>(object form, string name)
        {
            // GetField returns null for a field name it cannot find, so a wrong name fails here
            // with a NullReferenceException rather than with an assertion.
            return (T)form.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void Employee(int id, string userName, string cnName)
        {
            // Each test uses its own ID, UserName and CnName, so counts taken by name are not
            // mixed with the other tests' rows in the shared database.
            AttendClass.ExecuteSql("insert into Employee(ID,UserName,CnName) values(@ID,@UserName,@CnName)",
                new SqlParameter("@ID", id), new SqlParameter("@UserName", userName), new SqlParameter("@CnName", cnName));
        }

        static int Punches(string cnName)
        {
            // Counts every punch under that name, whichever form or shift wrote it.
            return Convert.ToInt32(AttendClass.ExecuteScalar("select count(*) from WorkAttendDetail where CnName=@n",
                new[] { new SqlParameter("@n", cnName) }, CommandType.Text));
        }

        /// <summary>Puts a finger (1-10) on the form's reader stand-in (its test hook PlaceFinger).</summary>
        static void PlaceFinger(Form form, int finger)
        {
            object reader = Field<object>(form, "axZKFPEngX1");
            // Reflection's Invoke does not fill optional parameters, so the quality is passed
            // explicitly as 0. Only quality 0 goes on to a capture or an enrolment step.
            reader.GetType().GetMethod("PlaceFinger").Invoke(reader, new object[] { finger, 0 });
        }

        /// <summary>A person at FrmFinger: picks the punch type, then puts a finger on the reader.</summary>
        static FrmFinger ClockIn(string shift, int finger)
        {
            FrmFinger form = new FrmFinger();
            // The form is shown and the shift chosen before the finger is placed. IndexOf gives -1
            // for a shift not in the list, which leaves the box with no selection.
            form.Show();
            ComboBox banci = Field<ComboBox>(form, "com_Banci");
            banci.SelectedIndex = banci.Items.IndexOf(shift);
            PlaceFinger(form, finger);
            return form;
        }

        [Fact]
        public void AnEnrolledFingerMatchesAndWritesAPunch()
        {
            Employee(9101, "AT9101", "考勤甲");
            using (FrmFingerRegist regist = new FrmFingerRegist())
            {
                regist.Show();
                Assert.Contains(regist.LoadEmployees().Rows.Cast<DataRow>(), r => r["UserName"].ToString() == "AT9101");
                regist.BeginEnroll("AT9101", "考勤甲");
                // Three presses of the same finger match the reader's default EnrollCount of 3. A
                // different finger partway through would end enrolment with a failure.
                for (int i = 0; i < 3; i++) PlaceFinger(regist, 7);
                regist.Close();
            }
            using (FrmFinger form = ClockIn("早班开始", 7))
            {
                // Finger 7 yields the same template as at enrolment, so the form names the
                // employee.
                Assert.Contains("考勤甲", Field<Label>(form, "txt_FingerInfo").Text);
                form.Close();
            }
            DataTable rows = AttendClass.ExecuteDataTable("select d.Class, d.RDate, i.UserName from WorkAttendDetail d inner join WorkAttendInfo i on i.ID=d.WAI_ID where d.CnName='考勤甲'");
            Assert.Single(rows.Rows);
            Assert.Equal("早班开始", rows.Rows[0]["Class"]);
            Assert.Equal("AT9101", rows.Rows[0]["UserName"]);
            // RDate is written at punch time, so it must lie within a few minutes of now.
            Assert.True((DateTime.Now - Convert.ToDateTime(rows.Rows[0]["RDate"])).TotalMinutes < 5);
        }

        [Fact]
        public void EngineVersion10ClocksInOnBothForms()
        {
            Employee(9103, "AT9103", "考勤丙");
            using (FrmFingerRegist regist = new FrmFingerRegist())
            {
                regist.Show();
                regist.BeginEnroll("AT9103", "考勤丙");
                for (int i = 0; i < 3; i++) PlaceFinger(regist, 5);
                regist.Close();
            }
            foreach (Form form in new Form[] { new FrmFinger(), new FrmFinger1() })
                using (form)
                {
                    form.Show();
                    ComboBox banci = Field<ComboBox>(form, "com_Banci");
                    banci.SelectedIndex = banci.Items.IndexOf("早班开始");
                    object reader = Field<object>(form, "axZKFPEngX1");
                    // The reader's default is "9". "10" is set after Show and before the finger is
                    // placed, on each form in turn.
                    reader.GetType().GetProperty("FPEngineVersion").SetValue(reader, "10");
                    if (form is FrmFinger1)
                    {
                        // FrmFinger1 with its camera stopped: the punch is saved without a photo.
                        object camera = Field<object>(form, "videoSourcePlayer1");
                        camera.GetType().GetMethod("SignalToStop").Invoke(camera, null);
                        // WaitForStop after SignalToStop makes the camera fully stopped before the
                        // finger is placed.
                        camera.GetType().GetMethod("WaitForStop").Invoke(camera, null);
                    }
                    PlaceFinger(form, 5);
                    Assert.Contains("考勤丙", Field<Label>(form, "txt_FingerInfo").Text);
                    form.Close();
                }
            // One punch per form, both from the same enrolled finger 5.
            Assert.Equal(2, Punches("考勤丙"));
        }

        [Fact]
        public void AnUnknownFingerWritesNothing()
        {
            // The total over the whole table is compared before and after, so no row may be
            // written for any name.
            int before = Convert.ToInt32(AttendClass.ExecuteScalar("select count(*) from WorkAttendDetail"));
            using (FrmFinger form = ClockIn("晚班结束", 3))
            {
                Assert.Equal("数据库没有登记指纹，请先登记......", Field<Label>(form, "txt_FingerInfo").Text);
                form.Close();
            }
            Assert.Equal(before, Convert.ToInt32(AttendClass.ExecuteScalar("select count(*) from WorkAttendDetail")));
        }

        [Fact]
        public void TheReportGivesLateEarlyAndOvertimeForADayWithPunches()
        {
            Employee(9102, "AT9102", "考勤乙");
            // This call must run before the WorkAttendInfo lookup below, which expects a row for
            // AT9102 by then.
            new AttendClass().GetEmployeeData();
            new Attendtime().Add_AttendTimeData(DataLayerTests.Table("emp_no,att_date,att_shift,att_ontime,att_offtime",
                new object[] { "AT9102", "2015-03-02", "早班", "09:00", "18:00" }, new object[] { "AT9102", "2015-03-04", "早班", "09:00", "18:00" }));
            new Overtime().Add_OverTimeData(DataLayerTests.Table("emp_no,ovt_date,ovt_ontime,ovt_offtime,ovt_reason",
                new object[] { "AT9102", "2015-03-02", "19:00", "21:00", "盘点" }, new object[] { "AT9102", "2015-03-04", "21:00", "24:00", "到货" }));
            int id = Convert.ToInt32(AttendClass.ExecuteScalar("select ID from WorkAttendInfo where UserName='AT9102'"));
            // For 2015-03-02 the shift is 09:00–18:00 and the punches are 09:20 and 17:45, so the
            // employee is 0:20 late and leaves 0:15 early. Overtime is planned 19:00–21:00 and
            // punched 19:10–21:30, and it counts from 19:10 to 21:00, which is 1:50.
            foreach (string[] p in new[] { new[] { "早班开始", "2015-03-02 09:20:00" }, new[] { "早班结束", "2015-03-02 17:45:00" },
                new[] { "加班开始", "2015-03-02 19:10:00" }, new[] { "加班结束", "2015-03-02 21:30:00" },
                new[] { "加班开始", "2015-03-04 21:10:00" }, new[] { "加班结束", "2015-03-04 23:58:00" } })
                AttendClass.ExecuteSql("insert into WorkAttendDetail(WAI_ID,CnName,Class,Reason,RDate) values(@id,'考勤乙',@c,'',@t)",
                    new SqlParameter("@id", id), new SqlParameter("@c", p[0]), new SqlParameter("@t", DateTime.Parse(p[1])));

            // Both date bounds are the same day, so only that day is reported. 2015-03-03 has a
            // shift but no punches and gives no row.
            List<AttendClass> rows = AttendClass.SelectAttInfo(null, "考勤乙", "2015-03-02", "2015-03-02");

            AttendClass day = Assert.Single(rows);
            Assert.Equal("2015-03-02", day.Date);
            Assert.Equal("0:20", day.ChiDao);
            Assert.Equal("0:15", day.ZaoTui);
            Assert.Equal("8:00", day.EffTime);
            Assert.Equal("1:50", day.OverTime);
            Assert.Equal("盘点", day.OverTimeReson);
            Assert.Equal("√", day.ShiDao);
            Assert.Empty(AttendClass.SelectAttInfo(null, "考勤乙", "2015-03-03", "2015-03-03"));
            // Overtime planned to end at midnight, "24:00", counts up to the end of the day.
            Assert.Equal("2:50", Assert.Single(AttendClass.SelectAttInfo(null, "考勤乙", "2015-03-04", "2015-03-04")).OverTime);
        }

        [Fact]
        public void AStockCountIsSavedWithItsTotalsAndFound()
        {
            // The totals expected below are 2 + 3 = 5 pieces and 199 + 30 = 229.
            List<InventoryClass> lines = new List<InventoryClass> {
                new InventoryClass { ItemNum = "PD900", Color = "01", Size = "M", Qty = 2, RetailPrice = 99.5f, RetailAmount = 199f, str_no = "PD90001M" },
                new InventoryClass { ItemNum = "PD901", Color = "02", Size = "L", Qty = 3, RetailPrice = 10f, RetailAmount = 30f, str_no = "PD90102L" } };

            AttendClass.InsertInventData(lines, "盘点员甲", "150302", "2015-03-02 10:00:00", "月末盘点");

            int total;
            // Page size 10, page 1. The count comes back through total and must be the one saved
            // count.
            DataTable found = AttendClass.SelectInventMain("制单人", "盘点员甲", "2015-03-01", "2015-03-02", 10, 1, out total);
            Assert.Equal(1, total);
            DataRow main = found.Rows[0];
            Assert.Equal(5, Convert.ToInt32(main["TotalQty"]));
            Assert.Equal(229m, Convert.ToDecimal(main["TotalAmount"]));
            // The main number begins with the number passed to InsertInventData.
            Assert.StartsWith("150302", main["MainID"].ToString());
            int id = Convert.ToInt32(main["ID"]);
            Assert.Equal(2, AttendClass.GetDetailDataByID(id).Rows.Count);
            Assert.True(AttendClass.UpdateByID(id, "复盘"));
            Assert.Equal("复盘", AttendClass.GetDataByID(id).Rows[0]["Remark"]);
            // A date window after the count's date finds nothing and sets total to 0.
            Assert.Equal(0, AttendClass.SelectInventMain("制单人", "盘点员甲", "2015-03-03", "2015-03-04", 10, 1, out total).Rows.Count);
            Assert.Equal(0, total);
        }

        [Fact]
        public void ADiscountSlipIsNumberedSavedAndMarkedConverted()
        {
            string no = AttendClass.GetSaleSingleNo("AT-");
            // A number is the prefix, today's date and a five-digit sequence. The first AT- slip
            // today is 00001, and once it is saved the next is 00002.
            Assert.Equal("AT-" + DateTime.Now.ToString("yyyyMMdd") + "00001", no);
            Assert.True(AttendClass.InsertSaleSingle(no, 2m, "店员甲", "打折", 180m, 200m));
            Assert.True(AttendClass.InsertDetailInfo(no, DataLayerTests.Table("CargoNo,Color,Size,Quantity,Price,Agio,Total,ReceTotal",
                new object[] { "SS900", "01", "M", "2", "100", "0.9", "200", "180" })));
            Assert.Equal("AT-" + DateTime.Now.ToString("yyyyMMdd") + "00002", AttendClass.GetSaleSingleNo("AT-"));

            int total;
            DataTable found = AttendClass.SelectSales_Single_Info(no, "SS900", "", "", "", "", 10, 1, out total);
            Assert.Equal(1, total);
            Assert.Equal(180m, Convert.ToDecimal(found.Rows[0]["ReceTotal"]));
            Assert.Equal(2, Convert.ToInt32(AttendClass.GetSingle(no).Rows[0]["Quantity"]));
            Assert.True(AttendClass.UpdateSingle(no));
            // UpdateSingle sets Flag to 1 for a known number and returns false for a number that
            // does not exist.
            Assert.Equal("1", AttendClass.ExecuteScalar("select Flag from Sales_Single where [NO]=@no", new[] { new SqlParameter("@no", no) }, CommandType.Text).ToString());
            Assert.False(AttendClass.UpdateSingle("AT-NOSUCH"));
        }
    }
}
