using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Remote.CacheData.Info;
using Remote.Comm.Log;
using Remote.Database.SQLite.Helper;
using Remote.Interface;
using Remote.Model;
using Remote.Model.Log;
using Xunit;

namespace Remote.Tests
{
    /// <summary>
    /// Shares the StandIn process of DialogTests; its database is not cleared between tests.
    /// </summary>
    [Collection("StandIn")]
    public class LogTests
    {
        /// <summary>
        /// A random code and MID keep this test's rows apart from those earlier tests left on the
        /// StandIn.
        /// </summary>
        private readonly string managerCode = "M" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly int mid = new Random().Next(1000, 1000000);

        private readonly StandIn server;

        public LogTests(StandIn server)
        {
            this.server = server;
            LocalDb.Reset();
            // Records name operations by Code; their generated comments use the Name seeded here.
            DBHelperSQLite.ExecuteSql("insert into OperateType(Code, Name) values ('Lock', '锁屏'), ('Shutdown', '关机')");
        }

        /// <summary>Logs in a manager with this LogFlag; the helpers' singletons choose their place anew.</summary>
        private void Login(string logFlag)
        {
            ManagerInfo.CurrentManagerInfo = new ManagerInfo { MID = mid, Code = managerCode, Name = "张经理", IPAddress = "192.0.2.1", LogFlag = logFlag };
            foreach (var type in new[] { typeof(ManagerLogHelper), typeof(OperateRecordHelper) })
                type.GetFields(BindingFlags.NonPublic | BindingFlags.Static).Single().SetValue(null, null);
        }

        private static string[] Column(DataTable table, string name)
        {
            return table.Rows.Cast<DataRow>().Select(r => r[name].ToString()).ToArray();
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EmployeeOnlineRecordsAreWrittenClosedAndPaged(bool local)
        {
            Login("0");
            // Local runs on the SQLite file; otherwise this is the helper EmployeeLogHelper chose
            // under LogFlag "0".
            IEmployeeLogHelper helper = local ? (IEmployeeLogHelper)new EmployeeLogHelperLocal() : EmployeeLogHelper.Instance._Helper;
            int eid = new Random().Next(1000, 1000000);
            var start = new DateTime(2026, 3, 1, 8, 0, 0);
            for (int i = 0; i < 3; i++)
                helper.InsertLog(new EmployeeLogInfo { EID = eid, IPAddress = "192.0.2." + i, LoginTime = start.AddHours(i) });
            helper.UpdateLogOutTime(new EmployeeLogInfo { EID = eid, LogOutTime = start.AddHours(5) });

            int total = 0;
            // total is set to every match, not just the rows on the page.
            var page = helper.GetListByPage("EID=" + eid, 2, 2, ref total);
            Assert.Equal(3, total);
            Assert.Equal(new[] { "192.0.2.1", "192.0.2.0" }, Column(page, "IPAddress"));

            // GetList gives the newest login first.
            var all = helper.GetList("EID=" + eid);
            Assert.Equal(new[] { "192.0.2.2", "192.0.2.1", "192.0.2.0" }, Column(all, "IPAddress"));
            // Only the employee's last record is closed.
            Assert.Equal(new[] { true, false, false }, all.Rows.Cast<DataRow>().Select(r => r["LogOutTime"].Equals(start.AddHours(5))));
        }

        [Theory]
        [InlineData("1")]
        [InlineData("0")]
        public void ManagerLoginsGoWhereLogFlagSays(string logFlag)
        {
            Login(logFlag);
            var login = new DateTime(2026, 3, 2, 9, 0, 0);
            // The same calls serve both flags; only LogFlag decides which store gets the record.
            Assert.True(ManagerLogHelper.InsertLog(new ManagerLogInfo { LoginName = managerCode, IPAddress = "192.0.2.1", Remark = "登录", LoginTime = login }));
            ManagerLogHelper.UpdateLogOutTime(new ManagerLogInfo { LoginName = managerCode, LogOutTime = login.AddHours(8) });

            string where = "LoginName='" + managerCode + "'";
            int total = 0;
            var page = ManagerLogHelper.GetListByPage(where, 1, 10, ref total);
            Assert.Equal(1, total);
            Assert.Equal(login.AddHours(8), Convert.ToDateTime(page.Rows[0]["LogOutTime"]));
            Assert.Equal(new[] { "登录" }, Column(ManagerLogHelper.GetList(where), "Remark"));

            // LogFlag "1" means the local file; the overloads with a bool read the named store
            // whatever the flag, so the other store must hold nothing.
            bool local = logFlag == "1";
            Assert.Equal(1, ManagerLogHelper.GetList(where, local).Rows.Count);
            Assert.Equal(0, ManagerLogHelper.GetList(where, !local).Rows.Count);
            Assert.Equal(1, ManagerLogHelper.GetListByPage(where, 1, 10, ref total, local).Rows.Count);
        }

        private static List<Employee> Employees()
        {
            return new List<Employee>
            {
                new Employee { EID = 21, Code = "E21", Remark = "前台", MacAddress = "00-11-22-33-44-21", IPAddress = "192.0.2.21" },
                new Employee { EID = 22, Code = "E22", Remark = "财务", MacAddress = "00-11-22-33-44-22", IPAddress = "192.0.2.22" }
            };
        }

        /// <summary>
        /// Writes eight records: two single locks, two batches of two shutdowns, one shutdown in
        /// another manager's name, and one manager note.
        /// </summary>
        private void RecordOperations()
        {
            var employees = Employees();
            OperateRecordHelper.InsertLog(employees[0], "Lock");
            OperateRecordHelper.InsertLog(employees[1], "Lock", "自定义说明");
            OperateRecordHelper.InsertLogBat(employees, "Shutdown", "批量关机");
            OperateRecordHelper.InsertLogBat(employees, "Shutdown");
            EmployeeLogHelper.InsertLog(employees[0], "Shutdown", "王经理");
            OperateRecordHelper.InsertManagerOpLog("修改了设置");
        }

        [Fact]
        public void OperationRecordsAreKeptLocallyWithTheOperationsNames()
        {
            Login("1");
            RecordOperations();
            int total = 0;
            var rows = OperateRecordHelper.GetListByPage("MID=" + mid, 1, 20, ref total);
            Assert.Equal(8, total);
            var comments = Column(rows, "Comment");
            Assert.Contains("经理[张经理]对员工[备注:前台,Mac地址:00-11-22-33-44-21,IP地址:192.0.2.21]进行了锁屏操作。", comments);
            Assert.Contains("经理[张经理]对员工[备注:财务,Mac地址:00-11-22-33-44-22,IP地址:192.0.2.22]进行了关机操作。", comments);
            Assert.Contains("经理[王经理]对员工[备注:前台,Mac地址:00-11-22-33-44-21,IP地址:192.0.2.21]进行了关机操作。", comments);
            // A comment given to a batch replaces the generated sentence and is stored once per
            // employee.
            Assert.Equal(2, comments.Count(c => c == "批量关机"));
            Assert.Contains("修改了设置", comments);
            Assert.Equal(new[] { "21", "22" }, rows.Rows.Cast<DataRow>().Where(r => (string)r["Comment"] == "批量关机").Select(r => r["EID"].ToString()).OrderBy(e => e));
            Assert.Equal(2, OperateRecordHelper.GetListByPage("MID=" + mid, 7, 20, ref total).Rows.Count);
        }

        [Fact]
        public void OperationRecordsReachTheServerWithTheBatchsEmployees()
        {
            Login("0");
            RecordOperations();
            EmployeeLogHelper.InsertManagerOpLog(managerCode, "修改了分组");
            int total = 0;
            var rows = OperateRecordHelper.GetListByPage("ManagerCode='" + managerCode + "'", 1, 20, ref total);
            Assert.Equal(8, total);
            // A manager-only note carries an empty EmployeeCode.
            Assert.Equal(new[] { "" }, rows.Rows.Cast<DataRow>().Where(r => (string)r["Comment"] == "修改了分组").Select(r => r["EmployeeCode"].ToString()));
            var batch = rows.Rows.Cast<DataRow>().Where(r => (string)r["Comment"] == "批量关机").ToList();
            Assert.Equal(new[] { "E21", "E22" }, batch.Select(r => (string)r["EmployeeCode"]).OrderBy(c => c));
            Assert.Contains("经理[张经理]对员工[备注:财务,Mac地址:00-11-22-33-44-22,IP地址:192.0.2.22]进行了关机操作。", Column(rows, "Comment"));

            // Manager notes are also stored in the StandIn's ManagerOperateLog table.
            var opLog = StandIn.Table("select Remark, IPAddress from ManagerOperateLog where mid=" + mid);
            Assert.Equal("修改了设置", opLog.Rows[0]["Remark"]);
        }

        [Fact]
        public void MonitoringLogsArePagedAndCountedOnTheServerOnly()
        {
            string code = "E" + mid;
            // The records are put straight into the StandIn's database.
            StandIn.Table("insert into LogRecord (EmployeeCode, LogType, Content, LogTime) values "
                + "('" + code + "', 'Web', 'a', '2026-03-01 08:00:00'), ('" + code + "', 'Web', 'b', '2026-03-01 09:00:00'), "
                + "('" + code + "', 'App', 'c', '2026-03-01 10:00:00')");
            Login("0");
            int total = 0;
            string where = "EmployeeCode='" + code + "'";
            // Newest first: page 1 of size 2 holds c and b, page 2 holds only a.
            Assert.Equal(new[] { "c", "b" }, Column(OperateRecordHelper.GetLogListByPage(where, 1, 2, ref total), "Content"));
            Assert.Equal(3, total);
            Assert.Equal(new[] { "a" }, Column(OperateRecordHelper.GetLogListByPage(where, 2, 2, ref total), "Content"));

            var stat = OperateRecordHelper.GetLogStat(where);
            Assert.Equal(new[] { "App:1", "Web:2" }, stat.Rows.Cast<DataRow>().Select(r => r["LogType"] + ":" + r["Total"]));

            Login("1");
            // With LogFlag "1" both calls throw, since these logs are read from the server only.
            Assert.Throws<Exception>(() => OperateRecordHelper.GetLogListByPage(where, 1, 2, ref total));
            Assert.Throws<Exception>(() => OperateRecordHelper.GetLogStat(where));
        }

        [Fact]
        public void AnUnreachableServerGivesFalseAndNull()
        {
            Login("0");
            // With the server down, inserts give false, queries give null and leave total
            // untouched, and nothing throws.
            server.Stop();
            try
            {
                Assert.False(ManagerLogHelper.InsertLog(new ManagerLogInfo { LoginName = managerCode, LoginTime = DateTime.Now }));
                int total = 5;
                Assert.Null(ManagerLogHelper.GetListByPage("", 1, 10, ref total));
                Assert.Equal(5, total);
                Assert.Null(OperateRecordHelper.GetLogStat(""));
            }
            finally
            {
                // Restarted in finally so the shared StandIn keeps serving the tests after this
                // one.
                server.Start();
            }
        }
    }
}
