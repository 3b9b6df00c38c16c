/*
 * Tests the client's messages, search conditions and auto update by setting and calling private
 * form members through reflection. Each test then checks the result in the database, in the
 * uploaded Message.xml under the head-office store folder, or on disk. Field and Call are the
 * shared reflection helpers. Save repeats the send form's save without its dialog, and ManagedList
 * returns what the management form's list loads. All tests share the "db" collection, so they run
 * one at a time on one database and find their own rows by distinctive text rather than by
 * counting everything.
 */
using System;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Melrorel.Pos.Data.Model;
using Microsoft.Samples.AppUpdater;
using Xunit;

namespace PosClient.Tests
{
    /// <summary>
    /// Messages (FrmSendMsg, FrmManageMsg), search conditions (GeneralQuery) and the auto update
    /// (FrmAutoUpdate's AppUpdater against the head-office stand-in's update folder).
    /// </summary>
    [Collection("db")]
    public class MessageUpdateTests
    {
        /// <summary>
        /// Looks up a private instance field by name. A wrong name makes GetField return null, so
        /// GetValue throws and a renamed control fails the test loudly.
        /// </summary>
        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        /// <summary>
        /// Finds only non-public instance methods. Event handlers need their sender and EventArgs
        /// passed explicitly, as the frmMessage_Load call shows.
        /// </summary>
        private static void Call(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        /// <summary>
        /// btnSend_Click's save, without its message box.
        /// </summary>
        private static void Save(string receiver, string text)
        {
            // MsgNo is never set here, so a message saved on the shop reads back with a null
            // MsgNo, unlike the ones downloaded from head office.
            Melrorel.Pos.Data.Model.Message message = new Melrorel.Pos.Data.Model.Message();
            message.msgDate = DateTime.Now;
            message.MsgRcv = receiver;
            // The sender is whoever CommonHelper holds as the current user; the first test expects
            // admin123.
            message.MsgSend = CommonHelper.UserName;
            message.Type = 1;
            message.Msg = text;
            message.IsCallBack = 1;
            message.Add();
        }

        private static DataTable ManagedList()
        {
            // The DataTable is returned out of the using block, so callers read it after the form
            // is disposed.
            using (FrmManageMsg manage = new FrmManageMsg(1))
            {
                // LoadList is what binds the grid; the cast below expects it to bind a DataTable.
                Call(manage, "LoadList");
                return (DataTable)((DataGridView)Field(manage, "dgvMsg")).DataSource;
            }
        }

        /// <summary>
        /// Saves and uploads twice. Message.xml must hold each text exactly once, so the second
        /// upload must not send the first message again.
        /// </summary>
        [Fact]
        public void AMessageToAPermittedColleagueIsListedAndEachSaveSendsOnlyTheNewOnes()
        {
            // the receivers come from head office as frmInit loads them
            new MessagePermit().Add(DataLayerTests.Table("emp_no,shp_name,emp_cname,emp_dept",
                new object[] { "MU-E01", "总部", "留言测试甲", "营运部" }), new Label());
            using (FrmSendMsg send = new FrmSendMsg())
            {
                Call(send, "frmMessage_Load", this, EventArgs.Empty);
                ComboBox receivers = (ComboBox)Field(send, "cboReceiver");
                // FindStringExact returns -1 when the permitted name was not loaded into the combo
                // box.
                receivers.SelectedIndex = receivers.FindStringExact("留言测试甲");
                Save(receivers.Text, "MU 明天盘点 A100");
                Call(send, "UploadMessage");
                Save(receivers.Text, "MU 盘点改到后天");
                Call(send, "UploadMessage");
            }
            // Regex.Matches counts occurrences, and neither text has regex metacharacters, so each
            // is matched literally.
            string stored = File.ReadAllText(Path.Combine(DatabaseFixture.HqStore, "upload/BF-286001/Message.xml"));
            Assert.Single(Regex.Matches(stored, "MU 明天盘点 A100"));
            Assert.Single(Regex.Matches(stored, "MU 盘点改到后天"));

            // Indexing [0] throws when the message is not listed, which fails the test.
            DataRow row = ManagedList().Select("Msg = 'MU 明天盘点 A100'")[0];
            Assert.Equal("留言测试甲", row["MsgRcv"]);
            Assert.Equal("admin123", row["MsgSend"]);
            // Compared as text so the check does not depend on the column's numeric type.
            Assert.Equal("1", row["IsCallBack"].ToString());
            Assert.Equal(DBNull.Value, row["MsgNo"]);
        }

        [Fact]
        public void HeadOfficeMessagesAreStoredOnceByTwoDataUpdatesAndListed()
        {
            // the second 数据更新 asks only for messages after the last one stored
            HeadOfficeTests.FirstDownload();
            using (frmInit form = new frmInit())
                Assert.True(form.Start());
            DataTable list = ManagedList();
            // Assert.Single fails on zero rows and on duplicates, so this catches both a missing
            // message and one stored twice.
            Assert.Single(list.Select("Msg = '夏季新品已发货，请注意查收入库单。' and MsgSend = 'HQ001' and MsgNo = '1'"));
            Assert.Single(list.Select("Msg = '请于本月底前完成盘点并上传。' and MsgRcv = 'BF-286001'"));
        }

        [Fact]
        public void SearchConditionJoinsConditionsOfEverySignAndLeavesOutEmptyOnes()
        {
            // SearchCondition is reached by name from the client assembly; passing true lets
            // CreateInstance use a non-public constructor.
            Type type = typeof(FrmMain).Assembly.GetType("PosClient.GeneralQuery.SearchCondition");
            object condition = Activator.CreateInstance(type, true);
            Type sign = typeof(GeneralQuery.SqlSign);
            // Overloads are chosen by exact parameter types. The Color condition below has an
            // empty value, and the test expects it left out.
            type.GetMethod("AddCondition", new[] { typeof(string), typeof(object), sign })
                .Invoke(condition, new object[] { "Price", 100, GeneralQuery.SqlSign.MoreThanOrEqual });
            type.GetMethod("AddCondition", new[] { typeof(string), typeof(object), sign, typeof(bool) })
                .Invoke(condition, new object[] { "Color", "", GeneralQuery.SqlSign.Equal, true });
            MethodInfo bySort = type.GetMethod("AddCondition", new[] { typeof(string), typeof(object), typeof(string), typeof(string), typeof(int) });
            // Per the assertions, like gives a prefix match, include a contains match with quotes
            // doubled, ex a not-like contains match, and <> is kept as written.
            bySort.Invoke(condition, new object[] { "CargoNo", "A1", "like", "and", 1 });
            bySort.Invoke(condition, new object[] { "Name", "O'Neil", "include", "and", 2 });
            bySort.Invoke(condition, new object[] { "Memo", "退", "ex", "and", 3 });
            bySort.Invoke(condition, new object[] { "Size", "M", "<>", "and", 4 });
            string sql = (string)type.GetMethod("BuildConditionSql").Invoke(condition, null);

            // Numbers are quoted as text too, so 100 becomes '100'.
            Assert.Contains("(Price >= '100')", sql);
            Assert.Contains("(CargoNo like 'A1%')", sql);
            Assert.Contains("(Name like '%O''Neil%')", sql);
            Assert.Contains("(Memo not like '%退%')", sql);
            Assert.Contains("(Size <> 'M')", sql);
            Assert.DoesNotContain("Color", sql);
            // Five kept conditions give four separators; a Color clause would make five.
            Assert.Equal(4, sql.Split(new[] { ") and (" }, StringSplitOptions.None).Length - 1);
            Assert.EndsWith(")", sql.Trim());
        }

        [Fact]
        public void AutoUpdateFetchesANewerVersionAndNothingForTheSameOne()
        {
            string update = Path.Combine(DatabaseFixture.HqStore, "update");
            Directory.CreateDirectory(Path.Combine(update, "1.0.1.0"));
            File.WriteAllText(Path.Combine(update, "version.txt"), "1.0.1.0\n");
            File.WriteAllText(Path.Combine(update, "files.txt"), "mu-notes.txt\n");
            File.WriteAllText(Path.Combine(update, "1.0.1.0", "mu-notes.txt"), "新版本说明");
            // A fresh temp folder per run, so files left by an earlier run cannot satisfy the read
            // below.
            string root = Path.Combine(Path.GetTempPath(), "pos-mu-" + Guid.NewGuid().ToString("N"));
            using (FrmAutoUpdate form = new FrmAutoUpdate())
            {
                AppUpdater updater = (AppUpdater)Field(form, "appUpdater1");
                Assert.Equal("http://127.0.0.1:8086/update/", updater.UpdateUrl);
                // Redirects the download into the temp folder.
                updater.InstallRoot = root;
                updater.CurrentVersion = new Version(1, 0, 0, 0);
                Assert.True(updater.CheckForUpdate());
                Assert.Equal("新版本说明", File.ReadAllText(Path.Combine(root, "1.0.1.0", "mu-notes.txt")));

                // The folder is removed first, so the final Directory.Exists check shows that the
                // equal-version check wrote nothing.
                Directory.Delete(root, true);
                updater.CurrentVersion = new Version(1, 0, 1, 0);
                Assert.False(updater.CheckForUpdate());
                Assert.False(Directory.Exists(root));
            }
        }
    }
}
