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
    public class ManagerLogHelperLocal : IManagerLogHelper {
        public bool InsertLog(ManagerLogInfo managerLogInfo) {
            var written = CommonUtil.TryCatch(() => {
                var sqlStr = "insert into ManagerLogInfo(loginname,IPAddress,CreateTime,Remark,IsGD,LoginTime,LogOutTime) values(@loginname,@IPAddress,@CreateTime,@Remark,@IsGD,@LoginTime,@LogOutTime)";
                var parameters = new[] {
                    new SQLiteParameter("@loginname", DbType.String, 50), 
			        new SQLiteParameter("@IPAddress", DbType.String, 100), 
			        new SQLiteParameter("@CreateTime", DbType.DateTime, 20),
			        new SQLiteParameter("@Remark", DbType.String, 300),
			        new SQLiteParameter("@IsGD", DbType.String, 1),
                    new SQLiteParameter("@LoginTime", DbType.DateTime, 20),
                    new SQLiteParameter("@LogOutTime", DbType.DateTime, 20),
                };
                parameters[0].Value = managerLogInfo.LoginName;
                parameters[1].Value = managerLogInfo.IPAddress;
                // CreateTime is the local time of the insert, not a value from the log info. Dates
                // stored in this text format sort as strings in time order, which the "LoginTime
                // desc" ordering relies on.
                parameters[2].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[3].Value = managerLogInfo.Remark;
                // A new row always starts with IsGD "0".
                parameters[4].Value = "0";
                parameters[5].Value = managerLogInfo.LoginTime.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[6].Value = managerLogInfo.LogOutTime;

                DBHelperSQLite.ExecuteSql(sqlStr, parameters);
            });

            return written;
        }
        /// <summary>
        /// 功能描述：更新管理员登出时间
        /// </summary>
        /// <param name="managerLogInfo"></param>     
        public void UpdateLogOutTime(ManagerLogInfo managerLogInfo) {
            CommonUtil.TryCatch(() => {
                // Only the newest row for the login name, the one with the highest ID, gets the
                // logout time, so the matching insert has to come first. With no rows for that
                // name, nothing changes.
                var sqlStr = ("update ManagerLogInfo set LogOutTime=@LogOutTime where LoginName=@LoginName and ID=(select Max(ID) from ManagerLogInfo where LoginName=@LoginName)");
                var parameters = new[] {
			        new SQLiteParameter("@LogOutTime", DbType.DateTime, 20), 
			        new SQLiteParameter("@LoginName", DbType.String, 50), 
                };
                parameters[0].Value = managerLogInfo.LogOutTime.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[1].Value = managerLogInfo.LoginName;
                DBHelperSQLite.ExecuteSql(sqlStr, parameters);
            });
        }


        public DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            // Newest logins first.
            return DBHelperSQLite.GetListByPage("ManagerLogInfo", strWhere,"LoginTime desc", startIndex, pageSize, ref totalCount);
        }

        public DataTable GetList(string strWhere) {
            return DBHelperSQLite.GetList("ManagerLogInfo", strWhere,"LoginTime desc");
        }
    }
}
