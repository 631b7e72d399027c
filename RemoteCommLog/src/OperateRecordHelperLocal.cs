using System;
using System.Data;
using System.Data.SQLite;
using Remote.Base.Helper;
using Remote.Base.Utils;
using Remote.CacheData.Info;
using Remote.Comm.Handler;
using Remote.Database.SQLite.Helper;
using Remote.Interface;
using Remote.Model;
using Remote.Model.Log;

namespace Remote.Comm.Log {
    public class OperateRecordHelperLocal : IOperateRecordHelper {
        /// <summary>
        /// 记录经理对员工执行的业务操作
        /// </summary>
        /// <param name="employee">员工信息</param>
        /// <param name="operateTypeCode">经理操作业务类型Code</param>
        public void InsertLog(Employee employee, String operateTypeCode, string comments) {
            CommonUtil.TryCatch(() => {
                var sqlStr = "insert into OperateRecord(EID,MID,OperateTypeCode,Comment,OperateTime,IsGD) values(@EID,@MID,@OperateTypeCode,@Comment,@OperateTime,@IsGD)";
                var parameters = new[] {
                    new SQLiteParameter("@EID", DbType.Int32,4),
			        new SQLiteParameter("@MID", DbType.Int32,4),
			        new SQLiteParameter("@OperateTypeCode", DbType.String, 50),
			        new SQLiteParameter("@Comment", DbType.String,1000),
			        new SQLiteParameter("@OperateTime", DbType.DateTime, 20),
			        new SQLiteParameter("@IsGD", DbType.String, 1),
                };
                parameters[0].Value = employee.EID;
                parameters[1].Value = ManagerInfo.CurrentManagerInfo.MID;
                parameters[2].Value = operateTypeCode;
                parameters[3].Value = comments;
                parameters[4].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[5].Value = "0";

                DBHelperSQLite.ExecuteSql(sqlStr, parameters);
            });
        }

        public void InsertLogBat(System.Collections.Generic.List<Employee> employeeList, string operateTypeCode, string comment) {
            if (employeeList == null) return;
            foreach (var employee in employeeList) {
                InsertLog(employee, operateTypeCode, comment);
                System.Threading.Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 记录经理对员工执行的业务操作
        /// </summary>
        /// <param name="employee">员工信息</param>
        /// <param name="operateTypeCode">经理操作业务类型Code</param>
        public void InsertLog(Employee employee, string operateTypeCode) {
            var comment = OperateRecordHelper.GetCommentPrefix(employee, operateTypeCode);
            InsertLog(employee,operateTypeCode,comment);
        }

        public void InsertManagerOpLog(String remark) {
            CommonUtil.TryCatch(() => {
                var sqlStr = "insert into OperateRecord(MID,Comment,OperateTime,IsGD) values(@MID,@Comment,@OperateTime,@IsGD)";
                var parameters = new[] {
			        new SQLiteParameter("@MID", DbType.Int32,4),
			        new SQLiteParameter("@Comment", DbType.String,1000),
			        new SQLiteParameter("@OperateTime", DbType.DateTime, 20),
			        new SQLiteParameter("@IsGD", DbType.String, 1),
                };
                parameters[0].Value = ManagerInfo.CurrentManagerInfo.MID;
                parameters[1].Value = remark;
                parameters[2].Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                parameters[3].Value = "0";

                DBHelperSQLite.ExecuteSql(sqlStr, parameters);
            });
        }

        
        public DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            return DBHelperSQLite.GetListByPage("OperateRecord", strWhere, "OperateTime desc", startIndex, pageSize, ref totalCount);
        }
        public DataTable GetLogListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            throw new Exception("不支持从本地SqlLit取监控日志数据");
        }

        public DataTable GetLogStat(string strWhere) {
            throw new Exception("不支持从本地SqlLit取监控日志数据");
        }
    }
}
