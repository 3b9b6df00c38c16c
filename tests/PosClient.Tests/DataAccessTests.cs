/*
 * Exercises the low-level data access directly: SysLog keeps upload numbers per type, Message
 * assigns and reads back ids, and DbHelperSQL runs procedures, transactions and plain statements.
 * All tests share the "db" collection, so rows written by one test stay visible to the others, and
 * counts are narrowed by distinctive keys.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Melrorel.Pos.Data.SQLServerDAL;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// The first-commit data access (DbHelperSQL, SysLog, Message) against the SQL Server stand-in.
    /// </summary>
    [Collection("db")]
    public class DataAccessTests
    {
        [Fact]
        public void SysLogKeepsTheLastUploadNumberOfItsKind()
        {
            // Two rows of type 41 are added for the same user and date, and GetLastUploadNo is
            // expected to give the later value "23". Type 42 has no rows, so it should give an
            // empty string.
            Melrorel.Pos.Data.Model.SysLog log = new Melrorel.Pos.Data.Model.SysLog();
            log.UserId = "admin123"; log.LogInDate = DateTime.Today; log.Type = 41; log.LastUploadNo = "17";
            new Melrorel.Pos.Data.Model.SysLog().Add(log);
            log.LastUploadNo = "23";
            new Melrorel.Pos.Data.Model.SysLog().Add(log);
            Assert.Equal("23", new Melrorel.Pos.Data.Model.SysLog().GetLastUploadNo(41));
            Assert.Equal("", new Melrorel.Pos.Data.Model.SysLog().GetLastUploadNo(42));
        }

        [Fact]
        public void MessageIsSavedWithTheNextIdAndReadBack()
        {
            Melrorel.Pos.Data.Model.Message msg = new Melrorel.Pos.Data.Model.Message();
            // GetMaxId is read before Add, so Add is expected to return that same id, and GetMaxId
            // is expected to be one higher afterwards.
            int next = msg.GetMaxId();
            msg.msgDate = DateTime.Now; msg.MsgSend = "admin123"; msg.MsgRcv = "S0601"; msg.Msg = "盘点提醒"; msg.IsCallBack = 1; msg.Type = 1;
            int id = msg.Add();
            Assert.Equal(next, id);
            Melrorel.Pos.Data.Model.Message back = new Melrorel.Pos.Data.Model.Message().GetModel(id);
            Assert.Equal("盘点提醒", back.Msg);
            Assert.Equal("S0601", back.MsgRcv);
            back.Msg = "盘点提醒(改)";
            new Melrorel.Pos.Data.Model.Message().Update(back);
            // Only Msg changes before Update, so reading Type back as 1 checks that Update keeps
            // the fields it was not given new values for.
            Assert.Equal(1, new Melrorel.Pos.Data.Model.Message().GetModel(id).Type);
            Assert.Equal(next + 1, new Melrorel.Pos.Data.Model.Message().GetMaxId());
        }

        [Fact]
        public void RunProcedureGivesTheReturnValue()
        {
            int rows;
            SqlParameter[] none = { };
            // The out row count is ignored. Inserting a PosType row whose Id equals the returned
            // value should raise the next result by one, for example 5 then 6.
            int before = DbHelperSQL.RunProcedure("UP_PosType_GetMaxId", none, out rows);
            DbHelperSQL.ExecuteSql("insert into PosType(Id, Name, Type) values(@Id, 'T9', 'test')", new SqlParameter("@Id", before));
            Assert.Equal(before + 1, DbHelperSQL.RunProcedure("UP_PosType_GetMaxId", new SqlParameter[] { }, out rows));
        }

        [Fact]
        public void ExecuteSqlTranRollsBackWhenOneStatementFails()
        {
            // The second batch holds a valid insert followed by an insert into a table that does
            // not exist. Rollback should drop TRAN-2 as well, so the count of TRAN- items stays 1.
            ArrayList ok = new ArrayList { "insert into Discount values(newid(),'2026-01-01','2026-01-31','TRAN-1',0.8,'a')" };
            Assert.True(DbHelperSQL.ExecuteSqlTran(ok));
            ArrayList bad = new ArrayList { "insert into Discount values(newid(),'2026-01-01','2026-01-31','TRAN-2',0.8,'a')", "insert into NoSuchTable values(1)" };
            Assert.False(DbHelperSQL.ExecuteSqlTran(bad));
            Assert.Equal(1, Convert.ToInt32(DbHelperSQL.ExecuteScalar("select count(*) from Discount where Item like 'TRAN-%'")));
        }

        [Fact]
        public void ABadStatementReachesTheCallerAsSqlException()
        {
            // ExecuteSql must let the SqlException through, with the table name in its message.
            SqlException e = Assert.Throws<SqlException>(() => DbHelperSQL.ExecuteSql("select Name from NoSuchTable"));
            Assert.Contains("NoSuchTable", e.Message);
        }
    }
}
