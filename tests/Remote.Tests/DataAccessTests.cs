using System.Linq;
using Remote.Database.SQLite.Helper;
using Remote.Manager.SQLiteDAL;
using Remote.Model;
using Remote.SQLiteDAL.Employee;
using Xunit;

namespace Remote.Tests
{
    public class DataAccessTests
    {
        /// <summary>
        /// Each fact starts from the file LocalDb removes, so no test sees rows left by another or
        /// depends on run order.
        /// </summary>
        public DataAccessTests()
        {
            LocalDb.Reset();
        }

        /// <summary>
        /// Every tag and detail column gets its own value, so a column swapped or dropped between
        /// write and read fails the asserts below.
        /// </summary>
        private static EmployeeEx Rule(int eid, string remark)
        {
            return new EmployeeEx
            {
                EID = eid, Remark = remark, HardDriveTag = "1", HardDriveDetail = "WD-01", DiskTag = "0", DiskDetail = "C:",
                NetCardTag = "1", NetCardDetail = "eth0", MainBoardTag = "1", MainBoardDetail = "MB", SoundCardTag = "0",
                SoundCardDetail = "HDA", VedioCardTag = "1", VedioCardDetail = "cam", DisplayCardTag = "0", DisplayCardDetail = "GPU",
                SharedFolderTag = "1", SharedFolderDetail = @"\\share", PatchsTag = "0", PatchsDetail = "KB1", ProcessBlackList = "game.exe"
            };
        }

        [Fact]
        public void EmployeeRulesAreAddedReadListedAndDeleted()
        {
            var dal = new EmployeeExDal();
            Assert.True(dal.Add(Rule(7, "first")));
            Assert.True(dal.Add(Rule(8, "other")));

            // GetModel and QueryEmpInfo look up by EID given as a string, not by the row ID.
            var stored = dal.GetModel("7");
            Assert.Equal(7, stored.EID);
            Assert.Equal("first", stored.Remark);
            Assert.Equal("WD-01", stored.HardDriveDetail);
            Assert.Equal(@"\\share", stored.SharedFolderDetail);
            Assert.Equal("game.exe", stored.ProcessBlackList);
            Assert.Equal("cam", stored.VedioCardDetail);
            Assert.True(stored.ID > 0);
            Assert.Equal(System.DateTime.Today, stored.CreateTime.Date);

            Assert.True(dal.QueryEmpInfo("7"));
            // SQLite integers come back as long; the sort keeps the check independent of row
            // order.
            Assert.Equal(new[] { 7L, 8L }, dal.QueryEmps().Rows.Cast<System.Data.DataRow>().Select(r => (long)r["eid"]).OrderBy(e => e));
            // QueryEmps takes its filter with the "where" keyword included.
            Assert.Equal(new[] { 8L }, dal.QueryEmps("where eid > 7").Rows.Cast<System.Data.DataRow>().Select(r => (long)r["eid"]));

            // Delete takes the row ID that GetModel returned, not the EID.
            Assert.True(dal.Delete(stored.ID.ToString()));
            Assert.False(dal.QueryEmpInfo("7"));
            Assert.Null(dal.GetModel("7"));
        }

        [Fact]
        public void AddOfAKnownEmployeeUpdatesAndUpdateOfAnUnknownOneAdds()
        {
            var dal = new EmployeeExDal();
            // Update of an unknown EID inserts, and Add of a known one overwrites, so each
            // employee keeps at most one row.
            Assert.True(dal.Update(Rule(3, "added by update")));
            Assert.Equal("added by update", dal.GetModel("3").Remark);

            Assert.True(dal.Add(Rule(3, "updated by add")));
            Assert.Equal(1, dal.QueryEmps().Rows.Count);
            Assert.Equal("updated by add", dal.GetModel("3").Remark);

            // Null models and unknown ids give false instead of throwing.
            Assert.False(dal.Add(null));
            Assert.False(dal.Update(null));
            Assert.False(dal.QueryEmpInfo("99"));
            Assert.False(dal.Delete("99"));
        }

        [Fact]
        public void OperationTypesAreListedAllOrFiltered()
        {
            // After Reset the OperateType table is empty, so the test seeds it.
            DBHelperSQLite.ExecuteSql("insert into OperateType(Code, Name) values ('Lock', '锁屏'), ('Shutdown', '关机')");
            var dal = new OperateTypeDal();
            // Here an empty filter lists every row, and a non-empty one is a bare condition
            // without "where".
            Assert.Equal(2, dal.GetList("").Rows.Count);
            var row = dal.GetList("Code='Shutdown'").Rows.Cast<System.Data.DataRow>().Single();
            Assert.Equal("关机", row["Name"]);
        }

        /// <summary>
        /// Each video and image field gets a different number so a mixed-up column shows on
        /// read-back; only ImgSecond varies, to tell a replaced row from the first.
        /// </summary>
        private static EmployeeMonitorModel Monitor(int employeeId, int groupId, int imgSecond)
        {
            var model = new EmployeeMonitorModel
            {
                EmployeeId = employeeId, ManagerId = 2, GroupId = groupId, Position = "前台", IP = "192.0.2.7", OS = "Windows 10",
                UserName = "zhang", MonitorWeekDays = "1,2,3,4,5"
            };
            model.VideoModel.HasLoopVideo = true;
            model.VideoModel.VideoInDiskDays = 7;
            model.VideoModel.VideoHourFrom = 8;
            model.VideoModel.VideoHourEnd = 18;
            model.VideoModel.VideoMinuteFrom = 30;
            model.VideoModel.VideoMinuteEnd = 45;
            model.VideoModel.VideoMinute = 10;
            model.VideoModel.VideoType = 2;
            model.VideoModel.AudioType = 1;
            model.ImgModel.HasLoopImg = true;
            model.ImgModel.ImgInDiskDays = 3;
            model.ImgModel.ImgSecond = imgSecond;
            return model;
        }

        [Fact]
        public void MonitorSettingsAreStoredReplacedListedAndDeleted()
        {
            // A second call for the same EmployeeId replaces the row: Get reads ImgSecond 30 and
            // GetList counts 3 rows, not 4.
            Assert.True(EmployeeMonitorDal.AddOrUpdate(Monitor(11, 1, 60)));
            Assert.True(EmployeeMonitorDal.AddOrUpdate(Monitor(11, 1, 30)));
            Assert.True(EmployeeMonitorDal.AddOrUpdateList(new[] { Monitor(12, 2, 5), Monitor(13, 2, 5) }));

            var got = EmployeeMonitorDal.Get(11);
            Assert.Equal(30, got.ImgModel.ImgSecond);
            Assert.True(got.ImgModel.HasLoopImg);
            Assert.Equal(3, got.ImgModel.ImgInDiskDays);
            Assert.True(got.VideoModel.HasLoopVideo);
            // HasVideoAlways is never set, so it must read back false and not take the value of
            // HasLoopVideo.
            Assert.False(got.VideoModel.HasVideoAlways);
            Assert.Equal(new[] { 7, 8, 18, 30, 45, 10, 2, 1 }, new[] { got.VideoModel.VideoInDiskDays, got.VideoModel.VideoHourFrom,
                got.VideoModel.VideoHourEnd, got.VideoModel.VideoMinuteFrom, got.VideoModel.VideoMinuteEnd, got.VideoModel.VideoMinute,
                got.VideoModel.VideoType, got.VideoModel.AudioType });
            Assert.Equal(new object[] { 2, 1, "前台", "192.0.2.7", "Windows 10", "zhang", "1,2,3,4,5" },
                new object[] { got.ManagerId, got.GroupId, got.Position, got.IP, got.OS, got.UserName, got.MonitorWeekDays });

            Assert.Equal(3, EmployeeMonitorDal.GetList("").Count);
            // Unlike OperateTypeDal, this filter carries its own "where" and may end in "order
            // by".
            Assert.Equal(new[] { 12, 13 }, EmployeeMonitorDal.GetList(" where GroupId = 2 order by EmployeeId").Select(m => m.EmployeeId));

            Assert.True(EmployeeMonitorDal.Delete(11));
            Assert.Null(EmployeeMonitorDal.Get(11));
        }
    }
}
