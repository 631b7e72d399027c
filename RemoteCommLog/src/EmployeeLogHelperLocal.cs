using System;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using Remote.Base.Helper;
using Remote.Base.Utils;
using Remote.CacheData.Info;
using Remote.Comm.Handler;
using Remote.Database.SQLite.Helper;
using Remote.Interface;
using Remote.Model;
using Remote.Model.Log;

namespace Remote.Comm.Log {
    public class EmployeeLogHelperLocal : IEmployeeLogHelper {
        public void InsertLog(EmployeeLogInfo employeeLogInfo) {
            CommonUtil.TryCatch(() => {
                var sqlStr = "insert into EmployeeLogInfo(mid,eid,IPAddress,LoginTime,IsGD) values(@mid,@eid,@IPAddress,@LoginTime,@IsGD)";
                var parameters = new[] {
                    new SQLiteParameter("@mid", DbType.Int32,8),
                    new SQLiteParameter("@eid", DbType.Int32,8),
                    new SQLiteParameter("@IPAddress", DbType.String, 100),
                    new SQLiteParameter("@LoginTime", DbType.DateTime, 20),
                    new SQLiteParameter("@IsGD", DbType.String, 1),
                };
                parameters[0].Value = ManagerInfo.CurrentManagerInfo.MID;
                parameters[1].Value = employeeLogInfo.EID;
                parameters[2].Value = employeeLogInfo.IPAddress;
                parameters[3].Value = employeeLogInfo.LoginTime.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[4].Value = "0";

                DBHelperSQLite.ExecuteSql(sqlStr, parameters);
            });
        }
        public void UpdateLogOutTime(EmployeeLogInfo employeeLogInfo) {
            CommonUtil.TryCatch(() => {
                var sqlStr = ("update EmployeeLogInfo set LogOutTime=@LogOutTime where eid=@eid and ID=(select Max(ID) from EmployeeLogInfo where eid=@eid)");
                var parameters = new[] {
                    new SQLiteParameter("@LogOutTime", DbType.DateTime, 20), 
			        new SQLiteParameter("@eid", DbType.Int32, 8), 
                };
                parameters[0].Value = employeeLogInfo.LogOutTime.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[1].Value = employeeLogInfo.EID;
                DBHelperSQLite.ExecuteSql(sqlStr, parameters);
            });
        }

        public DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            return DBHelperSQLite.GetListByPage("EmployeeLogInfo", strWhere,"LoginTime desc", startIndex, pageSize, ref totalCount);
        }

        public DataTable GetList(string strWhere) {
            return DBHelperSQLite.GetList("EmployeeLogInfo", strWhere, "LoginTime desc");
        }
    }
}
