using Remote.Base.Utils;
using Remote.CacheData.Info;
using Remote.Comm.Handler;
using Remote.Interface;
using Remote.Model;
using System.Collections.Generic;
using System.Threading;
using System.Data;

namespace Remote.Comm.Log {
    public class OperateRecordHelper {
        private static OperateRecordHelper _OperateRecordHelperInstace;
        private IOperateRecordHelper _Helper = null;

        public OperateRecordHelper() {
            if (ManagerInfo.CurrentManagerInfo.LogFlag=="0")
            _Helper=new OperateRecordHelperServer();
            else if( ManagerInfo.CurrentManagerInfo.LogFlag== "1")
            _Helper = new OperateRecordHelperLocal();
            else _Helper = new OperateRecordHelperServer();
        }

        public static OperateRecordHelper Instance {
            get {
                if (_OperateRecordHelperInstace == null)
                    _OperateRecordHelperInstace = new OperateRecordHelper();
                return _OperateRecordHelperInstace;
            }
        }

        #region log

        /// <summary>
        /// 记录经理对员工执行的业务操作
        /// </summary>
        /// <param name="employee">员工信息</param>
        /// <param name="operateTypeCode">经理操作业务类型Code</param>
        public static void InsertLog(Employee employee,string operateTypeCode) {
            Instance._Helper.InsertLog(employee, operateTypeCode);
        }
        public static void InsertLog(Employee employee, string operateTypeCode,string comments) {
            Instance._Helper.InsertLog(employee, operateTypeCode,comments);
        }

        public static void InsertManagerOpLog(string remark) {
            Instance._Helper.InsertManagerOpLog(remark);
        }
        public static void InsertLogBat(List<Employee> employeeList, string operateTypeCode, string comment) {
            Instance._Helper.InsertLogBat(employeeList, operateTypeCode, comment);
        }
        public static void InsertLogBat(List<Employee> employeeList, string operateTypeCode) {
            if (employeeList == null) return;
            foreach (var employee in employeeList) {
                Instance._Helper.InsertLog(employee, operateTypeCode, GetCommentPrefix(employee, operateTypeCode));
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// 取得经理的操作记录中员工的基本信息前缀部分描述
        /// </summary>
        /// <param name="employee"></param>
        /// <param name="operateTypeCode"></param>
        /// <returns></returns>
        public static string GetCommentPrefix(Employee employee, string operateTypeCode) {
            return string.Format("经理[{0}]对员工[备注:{1},Mac地址:{2},IP地址:{3}]进行了{4}操作。",
                ManagerInfo.CurrentManagerInfo.Name, employee.Remark, employee.MacAddress,
                employee.IPAddress, OperateRecordTypes.GetByKey(operateTypeCode));
        }

        public static string GetCommentPrefix(Employee employee, string operateTypeCode,string aid) {
            return string.Format("经理[{0}]对员工[备注:{1},Mac地址:{2},IP地址:{3}] [{5}] 进行了{4}操作。",
                ManagerInfo.CurrentManagerInfo.Name, employee.Remark, employee.MacAddress,
                employee.IPAddress, OperateRecordTypes.GetByKey(operateTypeCode),aid);
        }

        public static DataTable GetListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            return Instance._Helper.GetListByPage(strWhere, startIndex, pageSize, ref totalCount);
        }
        public static DataTable GetLogListByPage(string strWhere, int startIndex, int pageSize, ref int totalCount) {
            return Instance._Helper.GetLogListByPage(strWhere, startIndex, pageSize, ref totalCount);
        }

        public static DataTable GetLogStat(string strWhere) {
            return Instance._Helper.GetLogStat(strWhere);
        }
        #endregion
    }
}
